/*
 * Lazily builds one shared table of 23 house rows keyed "1" to "23", each holding a name and three
 * integers. It serves them through getCell by string or integer key and returns null for other
 * keys. The single instance and its data are created together on the first getInstace call.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 房屋资源表
 
 */   
	public class houseConfig
	{
		private static houseConfig _inst;
		public	Dictionary<string,houseCell> AllData;

		public readonly int RowNum = 23;


		
		
		private houseConfig()
		{
			
		}
		
		public static houseConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new houseConfig();
			_inst.InitData();
			return _inst;
		}
		
		public houseCell getCell(string key)
		{
			houseCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public houseCell getCell(int key)
		{
			houseCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			// In every row, resource equals the key. level runs 0, 6, 23, 60, then rises by 60 per
			// row from 120 at row 5 to 1200 at row 23. cost is 0 at row 1, then starts at 1 and
			// rises by 2 to 17 at row 10, by 3 to 50 at row 21, then by 5 to 60. Row 1 is the only
			// row with 0 in both level and cost.
			AllData = new Dictionary<string, houseCell>();
			AllData.Add("1",new houseCell("破瓦房",1,0,0));
			AllData.Add("2",new houseCell("瓦房",2,6,1));
			AllData.Add("3",new houseCell("青砖瓦房",3,23,3));
			AllData.Add("4",new houseCell("小脊瓦房",4,60,5));
			AllData.Add("5",new houseCell("大脊瓦房",5,120,7));
			AllData.Add("6",new houseCell("四脊瓦房",6,180,9));
			AllData.Add("7",new houseCell("檀木青瓦",7,240,11));
			AllData.Add("8",new houseCell("双层瓦房",8,300,13));
			AllData.Add("9",new houseCell("雕梁瓦房",9,360,15));
			AllData.Add("10",new houseCell("琉璃瓦房",10,420,17));
			AllData.Add("11",new houseCell("鎏金瓦房",11,480,20));
			AllData.Add("12",new houseCell("太学府",12,540,23));
			AllData.Add("13",new houseCell("应天府",13,600,26));
			AllData.Add("14",new houseCell("顺天府",14,660,29));
			AllData.Add("15",new houseCell("内务府",15,720,32));
			AllData.Add("16",new houseCell("宗人府",16,780,35));
			AllData.Add("17",new houseCell("侯爵府",17,840,38));
			AllData.Add("18",new houseCell("公爵府",18,900,41));
			AllData.Add("19",new houseCell("相府",19,960,44));
			AllData.Add("20",new houseCell("咸阳宫",20,1020,47));
			AllData.Add("21",new houseCell("长乐宫",21,1080,50));
			AllData.Add("22",new houseCell("紫禁城",22,1140,55));
			AllData.Add("23",new houseCell("凌霄宝殿",23,1200,60));
		}
	}
	
	/// <summary>
	/// Arguments are positional and three of them are int, so values placed in the wrong order
	/// compile without complaint.
	/// </summary>
	public class houseCell
	{
		public readonly string housename;//位置名称

		public readonly int resource;//需求等级

		public readonly int level;//房金额倍率

		public readonly int cost;//修建费用倍率


		public houseCell(string housename,int resource,int level,int cost)
		{
			this.housename = housename;
			this.resource = resource;
			this.level = level;
			this.cost = cost;
		}
	}
}
