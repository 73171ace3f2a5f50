/*
 * Official rank table built lazily as a singleton. InitData adds five ranks keyed "1" to "5", each
 * with a name, a resource number and the level it requires, and getCell returns a rank or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 官职表
 
 */   
	public class positionConfig
	{
		private static positionConfig _inst;
		public	Dictionary<string,positionCell> AllData;

		public readonly int RowNum = 5;


		
		
		private positionConfig()
		{
			
		}
		
		public static positionConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new positionConfig();
			_inst.InitData();
			return _inst;
		}
		
		public positionCell getCell(string key)
		{
			positionCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public positionCell getCell(int key)
		{
			positionCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, positionCell>();
			AllData.Add("1",new positionCell("平民",1,0));
			AllData.Add("2",new positionCell("秀才",2,5));
			AllData.Add("3",new positionCell("举人",3,10));
			AllData.Add("4",new positionCell("进士",4,20));
			AllData.Add("5",new positionCell("知县",5,30));
		}
	}
	
	public class positionCell
	{
		public readonly string positionname;//官职名称

		public readonly int resource;//资源

		/// <summary>
		/// The level requirements rise with the key (0, 5, 10, 20, 30), so a level of 12 meets the
		/// requirements of rows 1 to 3 but not row 4.
		/// </summary>
		public readonly int level;//需求关卡


		public positionCell(string positionname,int resource,int level)
		{
			this.positionname = positionname;
			this.resource = resource;
			this.level = level;
		}
	}
}
