/*
 * Currency unit table built lazily as a singleton: InitData adds 21 suffixes keyed "0" to "20".
 * getCell returns the row for a string key or an int's decimal text, or null when absent, as
 * getCell(21) does.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 货币单位表
 
 */   
	public class unitsConfig
	{
		private static unitsConfig _inst;
		public	Dictionary<string,unitsCell> AllData;

		public readonly int RowNum = 21;


		
		
		private unitsConfig()
		{
			
		}
		
		public static unitsConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new unitsConfig();
			_inst.InitData();
			return _inst;
		}
		
		public unitsCell getCell(string key)
		{
			unitsCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public unitsCell getCell(int key)
		{
			unitsCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, unitsCell>();
			AllData.Add("0",new unitsCell(""));
			// Each key step stands for one more factor of 1000, so row "3" with "B" scales by
			// 1000^3, and 2,500,000,000 would read as 2.5B.
			AllData.Add("1",new unitsCell("K"));
			AllData.Add("2",new unitsCell("M"));
			AllData.Add("3",new unitsCell("B"));
			AllData.Add("4",new unitsCell("T"));
			AllData.Add("5",new unitsCell("Qa"));
			AllData.Add("6",new unitsCell("Qi"));
			AllData.Add("7",new unitsCell("Sx"));
			AllData.Add("8",new unitsCell("Sp"));
			AllData.Add("9",new unitsCell("Oc"));
			AllData.Add("10",new unitsCell("No"));
			AllData.Add("11",new unitsCell("Dc"));
			AllData.Add("12",new unitsCell("Ud"));
			AllData.Add("13",new unitsCell("Dd"));
			AllData.Add("14",new unitsCell("Td"));
			AllData.Add("15",new unitsCell("Qad"));
			AllData.Add("16",new unitsCell("Qid"));
			AllData.Add("17",new unitsCell("Sxd"));
			AllData.Add("18",new unitsCell("Spd"));
			AllData.Add("19",new unitsCell("Ocd"));
			AllData.Add("20",new unitsCell("Nod"));
		}
	}
	
	public class unitsCell
	{
		/// <summary>
		/// Keys run without gaps from 0 to 20, so any power n in that range finds a row.
		/// </summary>
		public readonly string unit;//单位（以递增1000的单位）


		public unitsCell(string unit)
		{
			this.unit = unit;
		}
	}
}
