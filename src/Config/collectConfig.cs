/*
 * Builds a fixed table of 9 rows, keyed "1" to "9", filled once by the first getInstace call and
 * looked up through getCell by string or int, with null for a missing key. Each row's name string
 * ends in the same digit as its key. needFish holds three comma-separated ids as a single string.
 */
using System.Collections.Generic;

namespace Config
{
    public class collectConfig
    {
        static collectConfig _inst;
        public readonly int RowNum = 9;
        public Dictionary<string,collectCell> AllData;
        
        collectConfig()
        {
        }
        
        public static collectConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new collectConfig();
            _inst.InitData();
            return _inst;
        }
        
        public collectCell getCell(string key)
        {
            collectCell getData = null;
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public collectCell getCell(int key)
        {
            collectCell getData = null;
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            // bonus_type and bonus_value move together in every row: type 1 rows carry 0.01 and
            // type 2 rows carry 0.025. Changing one column without the other breaks that pairing.
            AllData = new Dictionary<string,collectCell>();
			AllData.Add("1",new collectCell("collet_title1",1,0.01f,"1,2,3","Rookie"));
			AllData.Add("2",new collectCell("collet_title2",1,0.01f,"4,5,6","With full force"));
			AllData.Add("3",new collectCell("collet_title3",1,0.01f,"7,12,17","Charge"));
			AllData.Add("4",new collectCell("collet_title4",2,0.025f,"9,10,11","Strong impact"));
			AllData.Add("5",new collectCell("collet_title5",2,0.025f,"13,14,15","No flicker"));
			AllData.Add("6",new collectCell("collet_title6",1,0.01f,"20,21,22","Raptor squad"));
			AllData.Add("7",new collectCell("collet_title7",2,0.025f,"29,30,31","Heavy armed"));
			AllData.Add("8",new collectCell("collet_title8",1,0.01f,"32,33,34","Gunshot rain"));
			AllData.Add("9",new collectCell("collet_title9",2,0.025f,"35,36,37","Gun god"));
        }
	}
	
     public class collectCell
    {
		public readonly string name;//	勋章名称
		public readonly int bonus_type;//bonus类型
		public readonly float bonus_value;//	bonus数值
		/// <summary>
		/// Kept as text such as "7,12,17"; nothing in this class splits it into numbers.
		/// </summary>
		public readonly string needFish;//	所需鱼
		public readonly string name_en;//	英文名字

		public collectCell(string name, int bonus_type, float bonus_value, string needFish, string name_en){
			this.name = name;
			this.bonus_type = bonus_type;
			this.bonus_value = bonus_value;
			this.needFish = needFish;
			this.name_en = name_en;
		}
    }
}
