/*
 * Lazily built singleton table of four livestock names keyed "1" to "4". The first getInstace call
 * runs InitData, and getCell looks up by string or by an int's decimal text, returning null for a
 * missing key.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 牲畜表
 
 */   
	public class livestockConfig
	{
		private static livestockConfig _inst;
		public	Dictionary<string,livestockCell> AllData;

		public readonly int RowNum = 4;


		
		
		private livestockConfig()
		{
			
		}
		
		public static livestockConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new livestockConfig();
			_inst.InitData();
			return _inst;
		}
		
		public livestockCell getCell(string key)
		{
			livestockCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public livestockCell getCell(int key)
		{
			livestockCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, livestockCell>();
			// Keys start at 1, so getCell(0) returns null.
			AllData.Add("1",new livestockCell("牛"));
			AllData.Add("2",new livestockCell("羊"));
			AllData.Add("3",new livestockCell("猪"));
			AllData.Add("4",new livestockCell("马"));
		}
	}
	
	/// <summary>
	/// A row holds only a name, fixed at construction.
	/// </summary>
	public class livestockCell
	{
		public readonly string name;//名字


		public livestockCell(string name)
		{
			this.name = name;
		}
	}
}
