/*
 * Lazily builds one shared table of 44 rows keyed "1" to "44", each describing a weighted draw of
 * up to five character levels, and serves rows through getCell by string or integer key.
 * getInstace creates the instance and runs InitData once. Keys here start at 1, so getCell returns
 * null for 0 as well as for anything above 44. The cells cannot change after construction, but
 * AllData is a public, writable dictionary, so the set of rows itself can still be altered by
 * callers.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 免费角色随机
 
 */   
	public class freeGunsConfig
	{
		private static freeGunsConfig _inst;
		public	Dictionary<string,freeGunsCell> AllData;

		/// <summary>
		/// Equals the number of Add calls in InitData, but it is a separate constant and is not
		/// computed from them.
		/// </summary>
		public readonly int RowNum = 44;


		
		
		private freeGunsConfig()
		{
			
		}
		
		public static freeGunsConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new freeGunsConfig();
			_inst.InitData();
			return _inst;
		}
		
		public freeGunsCell getCell(string key)
		{
			freeGunsCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		/// <summary>
		/// Converts the key with ToString, so getCell(5) and getCell("5") reach the same row, while
		/// a string key such as "05" matches nothing.
		/// </summary>
		public freeGunsCell getCell(int key)
		{
			freeGunsCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			// Every row fills slot 1 with weight 100 and leaves slots 3 to 5 at -1, which marks an
			// empty slot in both level and weight. Slot 2 is either empty or exactly one level
			// above slot 1 with weight 30. Read as relative weights, row "4" would give level 1 in
			// 100 of 130 draws and level 2 in 30 of 130.
			AllData = new Dictionary<string, freeGunsCell>();
			AllData.Add("1",new freeGunsCell(1,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("2",new freeGunsCell(1,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("3",new freeGunsCell(1,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("4",new freeGunsCell(1,100,2,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("5",new freeGunsCell(1,100,2,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("6",new freeGunsCell(2,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("7",new freeGunsCell(2,100,3,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("8",new freeGunsCell(3,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("9",new freeGunsCell(3,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("10",new freeGunsCell(3,100,4,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("11",new freeGunsCell(4,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("12",new freeGunsCell(4,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("13",new freeGunsCell(4,100,5,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("14",new freeGunsCell(5,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("15",new freeGunsCell(5,100,6,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("16",new freeGunsCell(6,100,7,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("17",new freeGunsCell(7,100,8,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("18",new freeGunsCell(8,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("19",new freeGunsCell(8,100,9,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("20",new freeGunsCell(9,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("21",new freeGunsCell(9,100,10,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("22",new freeGunsCell(10,100,11,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("23",new freeGunsCell(11,100,12,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("24",new freeGunsCell(12,100,13,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("25",new freeGunsCell(13,100,-1,-1,-1,-1,-1,-1,-1,-1));
			AllData.Add("26",new freeGunsCell(13,100,14,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("27",new freeGunsCell(14,100,15,30,-1,-1,-1,-1,-1,-1));
			// Rows 27 and 28 carry identical values, so both keys produce the same draw.
			AllData.Add("28",new freeGunsCell(14,100,15,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("29",new freeGunsCell(15,100,16,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("30",new freeGunsCell(16,100,17,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("31",new freeGunsCell(17,100,18,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("32",new freeGunsCell(18,100,19,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("33",new freeGunsCell(19,100,20,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("34",new freeGunsCell(20,100,21,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("35",new freeGunsCell(21,100,22,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("36",new freeGunsCell(22,100,23,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("37",new freeGunsCell(23,100,24,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("38",new freeGunsCell(24,100,25,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("39",new freeGunsCell(25,100,26,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("40",new freeGunsCell(26,100,27,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("41",new freeGunsCell(27,100,28,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("42",new freeGunsCell(28,100,29,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("43",new freeGunsCell(29,100,30,30,-1,-1,-1,-1,-1,-1));
			AllData.Add("44",new freeGunsCell(30,100,31,30,-1,-1,-1,-1,-1,-1));
		}
	}
	
	public class freeGunsCell
	{
		/// <summary>
		/// Fields come in level/weight pairs numbered 01 to 05; in every row here a -1 level goes
		/// with a -1 weight.
		/// </summary>
		public readonly int random_level_01;//角色等级1

		public readonly int random_weight_01;//权重1

		public readonly int random_level_02;//角色等级2

		public readonly int random_weight_02;//权重2

		public readonly int random_level_03;//角色等级3

		public readonly int random_weight_03;//权重3

		public readonly int random_level_04;//角色等级4

		public readonly int random_weight_04;//权重4

		public readonly int random_level_05;//角色等级5

		public readonly int random_weight_05;//权重5


		/// <summary>
		/// Arguments are positional and alternate level, weight; because both are int, swapping an
		/// adjacent pair still compiles.
		/// </summary>
		public freeGunsCell(int random_level_01,int random_weight_01,int random_level_02,int random_weight_02,int random_level_03,int random_weight_03,int random_level_04,int random_weight_04,int random_level_05,int random_weight_05)
		{
			this.random_level_01 = random_level_01;
			this.random_weight_01 = random_weight_01;
			this.random_level_02 = random_level_02;
			this.random_weight_02 = random_weight_02;
			this.random_level_03 = random_level_03;
			this.random_weight_03 = random_weight_03;
			this.random_level_04 = random_level_04;
			this.random_weight_04 = random_weight_04;
			this.random_level_05 = random_level_05;
			this.random_weight_05 = random_weight_05;
		}
	}
}
