/*
 * Builds a fixed table of 10 rows, keyed "100" to "109", on the first getInstace call and returns
 * rows through getCell by string or int, with null for a missing key. Each row's img string is the
 * two digits of key − 99, so key "105" carries "06". The type and gentle columns take only the
 * values 1 or 2.
 */
using System.Collections.Generic;

namespace Config
{
    public class childConfig
    {
        static childConfig _inst;
        public readonly int RowNum = 10;
        public Dictionary<string,childCell> AllData;
        
        childConfig()
        {
        }
        
        public static childConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new childConfig();
            _inst.InitData();
            return _inst;
        }
        
        public childCell getCell(string key)
        {
            childCell getData = null;
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public childCell getCell(int key)
        {
            childCell getData = null;
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            // Keys and img strings move in step, so getCell(109) returns the row with img "10",
            // while getCell(10) finds nothing and returns null.
            AllData = new Dictionary<string,childCell>();
			AllData.Add("100",new childCell("01","聪聪",2,2));
			AllData.Add("101",new childCell("02","二狗",1,1));
			AllData.Add("102",new childCell("03","三顺子",1,1));
			AllData.Add("103",new childCell("04","小明",1,1));
			AllData.Add("104",new childCell("05","乐乐",2,1));
			AllData.Add("105",new childCell("06","小杰",1,2));
			AllData.Add("106",new childCell("07","格林",2,2));
			AllData.Add("107",new childCell("08","小美",1,2));
			AllData.Add("108",new childCell("09","豆豆",1,1));
			AllData.Add("109",new childCell("10","狗剩",1,2));
        }
	}
	
     public class childCell
    {
		public readonly string img;//	资源前缀
		public readonly string name;//	名字
		public readonly int type;//	类型
		public readonly int gentle;//	温柔

		public childCell(string img, string name, int type, int gentle){
			this.img = img;
			this.name = name;
			this.type = type;
			this.gentle = gentle;
		}
    }
}
