/*
 * Manages the tray of word tiles under this object. Awake wires its handlers into
 * GameEvents.uiEvent and creates _wordList. initAnswerCells destroys old tiles and builds new ones
 * from either fixed guide words or a shuffled copy of the current stage's words. It then hides one
 * tile for each word already filled in. restoreAnswerCellWithCell empties a CellUnit and returns
 * its word to the first matching tile, optionally through a move animation, and _isMoving rejects
 * further requests until that animation's callback runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game{
	//词语区
	public class AnswerAreaCtrl : MonoBehaviour  
	{
		/// <summary>
		/// Inst adds the component to GameRoot.Inst.RootObject if none exists, and OnDestroy clears
		/// it so the next access adds a new one.
		/// </summary>
		private static AnswerAreaCtrl _inst;
		public  static AnswerAreaCtrl Inst{
		     get{
				if(_inst == null){
					_inst = GameRoot.Inst.RootObject.AddComponent<AnswerAreaCtrl>();
			    }
				return _inst;
		     }
		}

		//--------- 属性 --------------
		bool _isMoving = false;
		/// <summary>
		/// Tiles are kept in creation order, and every lookup below takes the first match in this
		/// order.
		/// </summary>
		private List<AnswerCellUnit> _wordList;
		
		//--------- 事件响应 -------------
		void Awake(){
			if (_inst == null) {
				_inst = this;
			}
			// These are single delegate fields, so any later instance's Awake overwrites them.
			GameEvents.uiEvent.initAnswerCells = initAnswerCells;
			GameEvents.uiEvent.restoreAnswerCell = restoreAnswerCell;
			GameEvents.uiEvent.restoreAnswerCellWithCell = restoreAnswerCellWithCell;
			GameEvents.uiEvent.doFakeClickItem = doFakeClickItem;
			GameEvents.uiEvent.resetAnswerCells = resetAnswerCells;

			_wordList = new List<AnswerCellUnit>();


		}
		void OnDestroy(){
			_inst = null;
		}
		void Update(){

		}

		//打乱词语
		private List<T> RandomSort<T>(List<T> list)
		{
			var random = new System.Random();
			var newList = new List<T>();
			foreach (var item in list)
			{
				// Inserting each item at a random index from 0 to Count shuffles it; for [A,B,C],
				// A goes in, B lands before or after it, and C lands at any of three places.
				newList.Insert(random.Next(newList.Count + 1), item);
			}
			return newList;
		} 

		/// <summary>
		/// Guide step 1 uses three fixed blank words with their x and y instead of stage data.
		/// </summary>
		List<WordData> getFirstGuideAnswerCells(){
			List<WordData> wordArr = new List<WordData>();
			WordData data1 = new WordData(),data2 = new WordData(),data3 = new WordData();
			data1.state = (int)CellState.Blank;
			data1.word = "海";
			data1.x = 3;
			data1.y = 2;
			data1.fillWord = null;

			data2.state = (int)CellState.Blank;
			data2.word = "山";
			data2.x = 3;
			data2.y = 4;
			data2.fillWord = null;

			data3.state = (int)CellState.Blank;
			data3.word = "水";
			data3.x = 5;
			data3.y = 4;
			data3.fillWord = null;

			wordArr.Add(data1);
			wordArr.Add(data2);
			wordArr.Add(data3);
			return wordArr;
		}

		public void clearAnswerCells(){
			ClearCurCells();
		}

		public void resetAnswerCells(){
			
			_wordList.ForEach(item=>{
				item.reset();
			});
		}

		List<string> initAllBaseCells(){
			List<WordData> wordArr = null;
			if (Global.gPlayerData.getIsGuideSetp(1)) {
				wordArr = getFirstGuideAnswerCells();

			} else {
				//取当前关卡数据
				StageData stageData = GameEvents.uiEvent.copyCurStageData();
				// Copies the stage's word list before shuffling it.
				wordArr = stageData.wordArr.GetRange (0, stageData.wordArr.Count);
				//取数组的拷贝
				wordArr = RandomSort<WordData>(wordArr);
			}



			//实例化所有预制物体
			List<string> filledLst = new List<string> ();
			for (int ii = 0; ii < wordArr.Count; ii++) {
				WordData data = wordArr [ii];
				//选中的
				if (data.state == (int)CellState.Correct) {
					// Words already marked Correct get no tile.
					continue;
				}
				AnswerCellUnit unit = ResourceMgr.CreateAnswerWordCell();
				unit.Init (data );
				unit.transform.SetParent (this.transform);
				unit.transform.localScale = Vector3.one;
				_wordList.Add (unit);
				if (data.state != (int)CellState.Blank) {
					// Non-blank entries report their fillWord so initAnswerCells can hide one tile
					// for each of them.
					filledLst.Add (data.fillWord);
				}

			}
			return filledLst;
		}

		void initAnswerCells(int stageId){
			// Clears first, otherwise the new tiles would be added after the old ones.
			ClearCurCells();

			List<string> filledLst  = initAllBaseCells();

			//隐藏已经添进格子里的词语
			for (int ii = 0; ii < filledLst.Count; ii++) {
				string filledWord = filledLst [ii];
				// Only the first still-visible tile with the same word is hidden per filled entry,
				// so duplicate words hide one tile each.
				for (int jj = 0; jj < _wordList.Count; jj++) {
					AnswerCellUnit unit = _wordList [jj];
					if (unit.getData().word == filledWord && unit.gameObject.activeSelf) {
						unit.setVisible (false);
						break;
					}
				}
			}
		}


		void destoryAllCells(){
			List<Transform> trsList = new List<Transform>();
			foreach (Transform item in transform)
			{
				trsList.Add (item);
				Debug.Log(item.gameObject.name);
			}
			// Children are gathered before any is destroyed, so the transform is not changed while
			// it is being enumerated.
			for (int ii = 0; ii < trsList.Count; ii++) {
				Destroy (trsList [ii].gameObject);
			}
		}

		public void ClearCurCells(){
			_wordList.Clear ();
			destoryAllCells ();

		}

		public void restoreAnswerCell(string word){
			for (int ii = 0; ii < _wordList.Count; ii++) {
				AnswerCellUnit unit = _wordList [ii];
				// Stops at the first tile whose checkRestore returns true, so each call restores
				// at most one tile.
				if (unit.checkRestore (word)) {
					break;
				}
			}
		}

		//选择位置
		public void restoreAnswerCellWithCell(CellUnit cell  ,Action<bool> cb,bool showAction = true)
		{
			if (_isMoving) {
				// While an animation is still playing, the request is refused and the cell is left
				// unchanged.
				cb (false);
				return;
			}
			AnswerCellUnit tarAnswerCell = null;

			String word = cell.getText().text;
			for (int ii = 0; ii < _wordList.Count; ii++) {
				AnswerCellUnit item = _wordList [ii];
				if (item.equalWithWord (word)) {
					tarAnswerCell = item;
					break;
				}
			}
			//已经选中的
			if (null == tarAnswerCell) {
				// With no matching tile, cb gets false and the cell keeps its text.
				cb (false);
				return;
			}

			//设置为空
			cell.setEmptyText ();

			//有动画效果则播放移动动画，否则直接恢复
			if (showAction) {
				GameEvents.uiEvent.PlayCellMoveAni (cell.gameObject,tarAnswerCell.gameObject,word,()=>{
					tarAnswerCell.checkRestore (word);
					cb (true);
					_isMoving = false;
				});
				// Set after the animation starts; its completion callback clears it after calling
				// cb.
				_isMoving = true;
			} else {
				tarAnswerCell.checkRestore (word);
				cb (true);

			}
		}

		public void doFakeClickItem(String word){
			for (int ii = 0; ii < _wordList.Count; ii++) {
				AnswerCellUnit unit = _wordList [ii];
				WordData data = unit.getData();
				if (data.word == word) {
					// Only the first tile with this word and a null or empty fillWord is clicked.
					if (data.fillWord == "" || data.fillWord == null) {
						unit.doClickFunc ();
						break;
					}
				}
			}
		}
	}
}
