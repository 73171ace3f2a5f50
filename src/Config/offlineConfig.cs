/*
 * Offline earnings table built once as a singleton. InitData adds three time bands in minutes
 * (0–60, 60–240 and 240–480) with percentages 50, 30 and 10, and getCell returns a band by key or
 * null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 离线收益表
 
 */   
	public class offlineConfig
	{
		private static offlineConfig _inst;
		public	Dictionary<string,offlineCell> AllData;

		public readonly int RowNum = 3;


		
		
		private offlineConfig()
		{
			
		}
		
		public static offlineConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new offlineConfig();
			_inst.InitData();
			return _inst;
		}
		
		public offlineCell getCell(string key)
		{
			offlineCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public offlineCell getCell(int key)
		{
			offlineCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, offlineCell>();
			AllData.Add("1",new offlineCell(0f,60f,50f));
			AllData.Add("2",new offlineCell(60f,240f,30f));
			AllData.Add("3",new offlineCell(240f,480f,10f));
		}
	}
	
	public class offlineCell
	{
		/// <summary>
		/// Adjacent bands share their edge: 60 is both the max of row 1 and the min of row 2, so a
		/// caller choosing a band must decide which side owns the edge; no band reaches past 480.
		/// </summary>
		public readonly float min_time;//起始时间（分钟）

		public readonly float max_time;//结束时间（分钟）

		public readonly float revenue_multiple;//收益百分比


		public offlineCell(float min_time,float max_time,float revenue_multiple)
		{
			this.min_time = min_time;
			this.max_time = max_time;
			this.revenue_multiple = revenue_multiple;
		}
	}
}
