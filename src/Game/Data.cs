/*
 * Serializable records for cell words, stage progress and idiom positions, plus AutoFocusItem,
 * which is a plain record.
 */
using System;
using System.Collections.Generic;

namespace Game{

	[Serializable]
	public class WordData{
		public int x;
		public int y;
		public int state;//0 未选择 1 已经选择
		public string word;
		/// <summary>
		/// AnswerAreaCtrl treats a null or empty value as not yet filled.
		/// </summary>
		public string fillWord;
	}

	[Serializable]
	public class StageData{
		public List<string> completeIdiom;//完成的成语
		public int idiomNum;//完成成语数量
		public int stageIndex;//关卡序号
		public List<WordData> wordArr;
	}



	[Serializable]
	public class StageIdiomItem{
		public String idiom;
		public List<UnityEngine.Vector2> posArr;
	}

	public class AutoFocusItem{
		public WordData word;
		public int count;
		public int index;
		public int indexInGrid;
	}

}
