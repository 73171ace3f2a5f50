/*
 * Marriage trigger table built once as a singleton. InitData adds three rows keyed "100" to "102"
 * with levels 5, 15 and 25, and getCell returns a row by key or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 结婚触发表
 
 */   
	public class marryConfig
	{
		private static marryConfig _inst;
		public	Dictionary<string,marryCell> AllData;

		public readonly int RowNum = 3;


		
		
		private marryConfig()
		{
			
		}
		
		public static marryConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new marryConfig();
			_inst.InitData();
			return _inst;
		}
		
		public marryCell getCell(string key)
		{
			marryCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public marryCell getCell(int key)
		{
			marryCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, marryCell>();
			AllData.Add("100",new marryCell(5));
			AllData.Add("101",new marryCell(15));
			AllData.Add("102",new marryCell(25));
		}
	}
	
	public class marryCell
	{
		/// <summary>
		/// Rows are added in rising level order, but Dictionary does not promise that enumeration
		/// order, so code that needs them sorted must sort by level itself.
		/// </summary>
		public readonly int level;//通关关卡


		public marryCell(int level)
		{
			this.level = level;
		}
	}
}
