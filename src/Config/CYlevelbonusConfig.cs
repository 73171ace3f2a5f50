/*
 * Holds a fixed table of 60 rows, keyed by the strings "1" to "60", built in code the first time
 * getInstace is called and then served from that same instance. Each row is an immutable
 * CYlevelbonusCell of three integers. Callers fetch rows through getCell by string or int key, and
 * a missing key gives null rather than an exception. getInstace is the only path that runs
 * InitData, so AllData is filled before any caller can reach getCell.
 */
using System.Collections.Generic;

namespace Config
{
    public class CYlevelbonusConfig
    {
        /// <summary>
        /// Shared instance: null until the first getInstace call, then never replaced.
        /// </summary>
        static CYlevelbonusConfig _inst;
        /// <summary>
        /// Equals the number of rows InitData adds (60); it is a literal, not computed from
        /// AllData, so it has to be edited by hand along with the rows.
        /// </summary>
        public readonly int RowNum = 60;
        public Dictionary<string,CYlevelbonusCell> AllData;
        
        /// <summary>
        /// Private, so getInstace is the only way to get an instance.
        /// </summary>
        CYlevelbonusConfig()
        {
        }
        
        /// <summary>
        /// The first call creates and fills the table, and every later call returns the cached
        /// object without rebuilding it.
        /// </summary>
        public static CYlevelbonusConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new CYlevelbonusConfig();
            _inst.InitData();
            return _inst;
        }
        
        public CYlevelbonusCell getCell(string key)
        {
            CYlevelbonusCell getData = null;
            // TryGetValue leaves getData null when the key is absent, so "61" or "01" yields null.
            // The match is exact and case-sensitive, and a null key makes TryGetValue throw
            // ArgumentNullException.
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public CYlevelbonusCell getCell(int key)
        {
            CYlevelbonusCell getData = null;
            // The int becomes its decimal string first, so getCell(20) looks up "20" and returns
            // the row with man_level 11 and money_mount 10, while 0 or 61 return null.
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            // In every row max_man_level equals the key. man_level rises by one every three rows
            // through key 12, stays 5 for keys 13 and 14, then equals key − 9 up to 51 at key 60.
            // money_mount equals the key up to 10 and stays 10 afterwards. Add throws on a
            // repeated key, so each key string may appear only once.
            AllData = new Dictionary<string,CYlevelbonusCell>();
			AllData.Add("1",new CYlevelbonusCell(1,1,1));
			AllData.Add("2",new CYlevelbonusCell(2,1,2));
			AllData.Add("3",new CYlevelbonusCell(3,1,3));
			AllData.Add("4",new CYlevelbonusCell(4,2,4));
			AllData.Add("5",new CYlevelbonusCell(5,2,5));
			AllData.Add("6",new CYlevelbonusCell(6,2,6));
			AllData.Add("7",new CYlevelbonusCell(7,3,7));
			AllData.Add("8",new CYlevelbonusCell(8,3,8));
			AllData.Add("9",new CYlevelbonusCell(9,3,9));
			AllData.Add("10",new CYlevelbonusCell(10,4,10));
			AllData.Add("11",new CYlevelbonusCell(11,4,10));
			AllData.Add("12",new CYlevelbonusCell(12,4,10));
			AllData.Add("13",new CYlevelbonusCell(13,5,10));
			AllData.Add("14",new CYlevelbonusCell(14,5,10));
			AllData.Add("15",new CYlevelbonusCell(15,6,10));
			AllData.Add("16",new CYlevelbonusCell(16,7,10));
			AllData.Add("17",new CYlevelbonusCell(17,8,10));
			AllData.Add("18",new CYlevelbonusCell(18,9,10));
			AllData.Add("19",new CYlevelbonusCell(19,10,10));
			AllData.Add("20",new CYlevelbonusCell(20,11,10));
			AllData.Add("21",new CYlevelbonusCell(21,12,10));
			AllData.Add("22",new CYlevelbonusCell(22,13,10));
			AllData.Add("23",new CYlevelbonusCell(23,14,10));
			AllData.Add("24",new CYlevelbonusCell(24,15,10));
			AllData.Add("25",new CYlevelbonusCell(25,16,10));
			AllData.Add("26",new CYlevelbonusCell(26,17,10));
			AllData.Add("27",new CYlevelbonusCell(27,18,10));
			AllData.Add("28",new CYlevelbonusCell(28,19,10));
			AllData.Add("29",new CYlevelbonusCell(29,20,10));
			AllData.Add("30",new CYlevelbonusCell(30,21,10));
			AllData.Add("31",new CYlevelbonusCell(31,22,10));
			AllData.Add("32",new CYlevelbonusCell(32,23,10));
			AllData.Add("33",new CYlevelbonusCell(33,24,10));
			AllData.Add("34",new CYlevelbonusCell(34,25,10));
			AllData.Add("35",new CYlevelbonusCell(35,26,10));
			AllData.Add("36",new CYlevelbonusCell(36,27,10));
			AllData.Add("37",new CYlevelbonusCell(37,28,10));
			AllData.Add("38",new CYlevelbonusCell(38,29,10));
			AllData.Add("39",new CYlevelbonusCell(39,30,10));
			AllData.Add("40",new CYlevelbonusCell(40,31,10));
			AllData.Add("41",new CYlevelbonusCell(41,32,10));
			AllData.Add("42",new CYlevelbonusCell(42,33,10));
			AllData.Add("43",new CYlevelbonusCell(43,34,10));
			AllData.Add("44",new CYlevelbonusCell(44,35,10));
			AllData.Add("45",new CYlevelbonusCell(45,36,10));
			AllData.Add("46",new CYlevelbonusCell(46,37,10));
			AllData.Add("47",new CYlevelbonusCell(47,38,10));
			AllData.Add("48",new CYlevelbonusCell(48,39,10));
			AllData.Add("49",new CYlevelbonusCell(49,40,10));
			AllData.Add("50",new CYlevelbonusCell(50,41,10));
			AllData.Add("51",new CYlevelbonusCell(51,42,10));
			AllData.Add("52",new CYlevelbonusCell(52,43,10));
			AllData.Add("53",new CYlevelbonusCell(53,44,10));
			AllData.Add("54",new CYlevelbonusCell(54,45,10));
			AllData.Add("55",new CYlevelbonusCell(55,46,10));
			AllData.Add("56",new CYlevelbonusCell(56,47,10));
			AllData.Add("57",new CYlevelbonusCell(57,48,10));
			AllData.Add("58",new CYlevelbonusCell(58,49,10));
			AllData.Add("59",new CYlevelbonusCell(59,50,10));
			AllData.Add("60",new CYlevelbonusCell(60,51,10));
        }
	}
	
     /// <summary>
     /// Immutable row: the readonly fields are set only in the constructor, so a cell returned by
     /// getCell never changes afterwards.
     /// </summary>
     public class CYlevelbonusCell
    {
		public readonly int max_man_level;//n个ManLevel中最大等级的战士（如拥有前三种武器时为3）
		public readonly int man_level;//	最大等级士兵等级
		public readonly int money_mount;//	金币数量

		/// <summary>
		/// The parameter order matches the column order used in InitData; all three are int, so
		/// swapped arguments still compile.
		/// </summary>
		public CYlevelbonusCell(int max_man_level, int man_level, int money_mount){
			this.max_man_level = max_man_level;
			this.man_level = man_level;
			this.money_mount = money_mount;
		}
    }
}
