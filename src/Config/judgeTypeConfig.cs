/*
 * Case-type table built lazily as a singleton: the first getInstace call constructs it and runs
 * InitData, which adds three rows keyed "100" to "102". getCell looks up a row by string key or by
 * an int's decimal text and returns null when the key is absent.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 案件类型表
 
 */   
	public class judgeTypeConfig
	{
		private static judgeTypeConfig _inst;
		public	Dictionary<string,judgeTypeCell> AllData;

		public readonly int RowNum = 3;


		
		
		private judgeTypeConfig()
		{
			
		}
		
		public static judgeTypeConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new judgeTypeConfig();
			_inst.InitData();
			return _inst;
		}
		
		public judgeTypeCell getCell(string key)
		{
			judgeTypeCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public judgeTypeCell getCell(int key)
		{
			judgeTypeCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, judgeTypeCell>();
			AllData.Add("100",new judgeTypeCell(1,"大人，这孩子不是我的！","张三,李四","王五,赵六","孩子是亲生的","各打五十大板","孩子不是亲生的"));
			// The %1s and %2s markers stay in dialog as literal text; nothing in this class
			// replaces them.
			AllData.Add("101",new judgeTypeCell(2,"大人，%1s偷了我家的%2s！","张三,李四","王五,赵六","证据确凿，物归原主","各打五十大板","证据不符，无罪释放"));
			AllData.Add("102",new judgeTypeCell(3,"大人，%1s偷了我的%2s！","张三,李四","王五,赵六","证据确凿，物归原主","各打五十大板","证据不符，无罪释放"));
		}
	}
	
	public class judgeTypeCell
	{
		public readonly int type;//案件类型（1认亲 2牲畜 3失窃）

		public readonly string dialog;//对白

		/// <summary>
		/// man01 and man02 each hold comma-separated names in one string, so two names come as a
		/// single value that must be split on ','.
		/// </summary>
		public readonly string man01;//原告

		public readonly string man02;//被告

		public readonly string option01;//选项1

		public readonly string option02;//选项2

		public readonly string option03;//选项3


		public judgeTypeCell(int type,string dialog,string man01,string man02,string option01,string option02,string option03)
		{
			this.type = type;
			this.dialog = dialog;
			this.man01 = man01;
			this.man02 = man02;
			this.option01 = option01;
			this.option02 = option02;
			this.option03 = option03;
		}
	}
}
