/*
 * Builds a fixed table of 17 equipment rows, keyed "1" to "17", on the first getInstace call and
 * serves it from one shared instance. Each key string equals the row's equip_id, and getCell looks
 * rows up by string or int, returning null for a missing key. Rows fall into two equip_type
 * groups, 1 and 2, and within each group equip_level and equip_value rise together.
 */
using System.Collections.Generic;

namespace Config
{
    public class EquipmentInfoConfig
    {
        static EquipmentInfoConfig _inst;
        /// <summary>
        /// Kept equal by hand to the number of Add calls in InitData (17).
        /// </summary>
        public readonly int RowNum = 17;
        public Dictionary<string,EquipmentInfoCell> AllData;
        
        EquipmentInfoConfig()
        {
        }
        
        public static EquipmentInfoConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new EquipmentInfoConfig();
            _inst.InitData();
            return _inst;
        }
        
        public EquipmentInfoCell getCell(string key)
        {
            EquipmentInfoCell getData = null;
            // A missing key leaves getData null; the lookup is an exact string match, so "017"
            // does not find row 17.
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public EquipmentInfoCell getCell(int key)
        {
            EquipmentInfoCell getData = null;
            // getCell(9) looks up "9" and returns the type 2, level 1 row, whose equip_value is
            // 0.05.
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            // Type 1 holds ids 1 to 8 at levels 1 to 8 plus id 17 at level 9, and type 2 holds ids
            // 9 to 16 at levels 1 to 8, so level alone does not identify a row. equip_price is not
            // ordered on its own: it restarts at a smaller figure where equip_price_unit changes,
            // as from id 4 (110000.0, unit 0) to id 5 (13.0, unit 2).
            AllData = new Dictionary<string,EquipmentInfoCell>();
			AllData.Add("1",new EquipmentInfoCell(1,"Profit(lv.1)","Profit_desc",1,0.05f,1.0f,0,1));
			AllData.Add("2",new EquipmentInfoCell(2,"Profit(lv.2)","Profit_desc",1,0.1f,50.0f,0,2));
			AllData.Add("3",new EquipmentInfoCell(3,"Profit(lv.3)","Profit_desc",1,0.2f,550.0f,0,3));
			AllData.Add("4",new EquipmentInfoCell(4,"Profit(lv.4)","Profit_desc",1,0.4f,110000.0f,0,4));
			AllData.Add("5",new EquipmentInfoCell(5,"Profit(lv.5)","Profit_desc",1,0.7f,13.0f,2,5));
			AllData.Add("6",new EquipmentInfoCell(6,"Profit(lv.6)","Profit_desc",1,1.1f,1.3f,3,6));
			AllData.Add("7",new EquipmentInfoCell(7,"Profit(lv.7)","Profit_desc",1,1.6f,18.0f,3,7));
			AllData.Add("8",new EquipmentInfoCell(8,"Profit(lv.8)","Profit_desc",1,2.25f,220.0f,3,8));
			AllData.Add("9",new EquipmentInfoCell(9,"Discount(lv.1)","Discount_desc",2,0.05f,8.0f,0,1));
			AllData.Add("10",new EquipmentInfoCell(10,"Discount(lv.2)","Discount_desc",2,0.15f,5000.0f,0,2));
			AllData.Add("11",new EquipmentInfoCell(11,"Discount(lv.3)","Discount_desc",2,0.25f,1.0f,2,3));
			AllData.Add("12",new EquipmentInfoCell(12,"Discount(lv.4)","Discount_desc",2,0.35f,85.0f,2,4));
			AllData.Add("13",new EquipmentInfoCell(13,"Discount(lv.5)","Discount_desc",2,0.5f,28.0f,3,5));
			AllData.Add("14",new EquipmentInfoCell(14,"Discount(lv.6)","Discount_desc",2,0.55f,451.793f,3,6));
			AllData.Add("15",new EquipmentInfoCell(15,"Discount(lv.7)","Discount_desc",2,0.6f,18.025f,4,7));
			AllData.Add("16",new EquipmentInfoCell(16,"Discount(lv.8)","Discount_desc",2,0.65f,183.296f,4,8));
			AllData.Add("17",new EquipmentInfoCell(17,"Profit(lv.9)","Profit_desc",1,5.0f,29.073f,4,9));
        }
	}
	
     /// <summary>
     /// Immutable row whose fields are set once by its constructor.
     /// </summary>
     public class EquipmentInfoCell
    {
		public readonly int equip_id;//	武器ID
		public readonly string equip_name;//	武器名称
		public readonly string equip_desc;//	武器描述
		public readonly int equip_type;//	武器类型
		public readonly float equip_value;//	武器加成效果
		public readonly float equip_price;//	购买武器价格数值
		public readonly int equip_price_unit;//	购买武器价格单位
		public readonly int equip_level;//	武器等级

		/// <summary>
		/// The parameters follow the column order in InitData; the two strings, and likewise the
		/// two floats, can be swapped without a compile error.
		/// </summary>
		public EquipmentInfoCell(int equip_id, string equip_name, string equip_desc, int equip_type, float equip_value, float equip_price, int equip_price_unit, int equip_level){
			this.equip_id = equip_id;
			this.equip_name = equip_name;
			this.equip_desc = equip_desc;
			this.equip_type = equip_type;
			this.equip_value = equip_value;
			this.equip_price = equip_price;
			this.equip_price_unit = equip_price_unit;
			this.equip_level = equip_level;
		}
    }
}
