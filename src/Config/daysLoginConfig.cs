/*
 * Builds a fixed table of 7 rows, keyed "1" to "7", once, on the first getInstace call, and
 * returns rows through getCell by string or int, with null for a missing key. In every row day
 * equals the key and type is 2, so only reward varies: 10, 20, 10, 10, 15, 10 and 20 for keys 1 to
 * 7.
 */
using System.Collections.Generic;

namespace Config
{
    public class daysLoginConfig
    {
        static daysLoginConfig _inst;
        public readonly int RowNum = 7;
        public Dictionary<string,daysLoginCell> AllData;
        
        daysLoginConfig()
        {
        }
        
        public static daysLoginConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new daysLoginConfig();
            _inst.InitData();
            return _inst;
        }
        
        public daysLoginCell getCell(string key)
        {
            daysLoginCell getData = null;
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public daysLoginCell getCell(int key)
        {
            daysLoginCell getData = null;
            // getCell(8) looks up "8" and returns null, since the table stops at key 7.
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            AllData = new Dictionary<string,daysLoginCell>();
			AllData.Add("1",new daysLoginCell(1,2,10));
			AllData.Add("2",new daysLoginCell(2,2,20));
			AllData.Add("3",new daysLoginCell(3,2,10));
			AllData.Add("4",new daysLoginCell(4,2,10));
			AllData.Add("5",new daysLoginCell(5,2,15));
			AllData.Add("6",new daysLoginCell(6,2,10));
			AllData.Add("7",new daysLoginCell(7,2,20));
        }
	}
	
     public class daysLoginCell
    {
		public readonly int day;//	天数（已废弃）
		public readonly int type;//	奖励类型
		public readonly int reward;//	奖励数量

		public daysLoginCell(int day, int type, int reward){
			this.day = day;
			this.type = type;
			this.reward = reward;
		}
    }
}
