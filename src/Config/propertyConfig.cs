/*
 * Valuables table built once as a singleton: the first getInstace call runs InitData, which adds
 * seven item names keyed "1" to "7". Later calls reuse that instance, and getCell returns the row
 * for a string or int key, or null when none matches.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 财物表
 
 */   
	public class propertyConfig
	{
		private static propertyConfig _inst;
		public	Dictionary<string,propertyCell> AllData;

		public readonly int RowNum = 7;


		
		
		private propertyConfig()
		{
			
		}
		
		public static propertyConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new propertyConfig();
			_inst.InitData();
			return _inst;
		}
		
		public propertyCell getCell(string key)
		{
			propertyCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public propertyCell getCell(int key)
		{
			propertyCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, propertyCell>();
			AllData.Add("1",new propertyCell("玉佩"));
			AllData.Add("2",new propertyCell("钱袋"));
			AllData.Add("3",new propertyCell("发簪"));
			AllData.Add("4",new propertyCell("铜镜"));
			AllData.Add("5",new propertyCell("字画"));
			AllData.Add("6",new propertyCell("花瓶"));
			AllData.Add("7",new propertyCell("折扇"));
		}
	}
	
	/// <summary>
	/// Holds only an item name, set in the constructor and read-only afterwards.
	/// </summary>
	public class propertyCell
	{
		public readonly string name;//名字


		public propertyCell(string name)
		{
			this.name = name;
		}
	}
}
