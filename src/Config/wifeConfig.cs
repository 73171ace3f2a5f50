/*
 * Wife table built once as a singleton. InitData adds four rows keyed "100" to "103", each with a
 * two-digit resource name, a display name and a type, and getCell returns a row or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 妻子表
 
 */   
	public class wifeConfig
	{
		private static wifeConfig _inst;
		public	Dictionary<string,wifeCell> AllData;

		public readonly int RowNum = 4;


		
		
		private wifeConfig()
		{
			
		}
		
		public static wifeConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new wifeConfig();
			_inst.InitData();
			return _inst;
		}
		
		public wifeCell getCell(string key)
		{
			wifeCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public wifeCell getCell(int key)
		{
			wifeCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, wifeCell>();
			AllData.Add("100",new wifeCell("01","翠花",1));
			AllData.Add("101",new wifeCell("02","如花",1));
			AllData.Add("102",new wifeCell("03","小倩",2));
			AllData.Add("103",new wifeCell("04","婉儿",2));
		}
	}
	
	public class wifeCell
	{
		/// <summary>
		/// img is a string, so leading zeros such as "01" are kept.
		/// </summary>
		public readonly string img;//资源名

		public readonly string name;//名字

		/// <summary>
		/// Rows "100" and "101" have type 1 and rows "102" and "103" have type 2, ugly and
		/// beautiful by the note.
		/// </summary>
		public readonly int type;//类型（1丑 2美）


		public wifeCell(string img,string name,int type)
		{
			this.img = img;
			this.name = name;
			this.type = type;
		}
	}
}
