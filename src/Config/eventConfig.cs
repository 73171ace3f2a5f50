/*
 * Builds a fixed table of 4 event rows, keyed "100" to "103", on the first getInstace call and
 * serves them through getCell by string or int, with null for a missing key. Each row is 12
 * strings followed by 2 ints: display texts plus three option and result pairs. Rows "101" and
 * "102" share their first three strings and their text but differ in role02 and in their options.
 * role01 is empty in every row except "103".
 */
using System.Collections.Generic;

namespace Config
{
    public class eventConfig
    {
        static eventConfig _inst;
        public readonly int RowNum = 4;
        public Dictionary<string,eventCell> AllData;
        
        eventConfig()
        {
        }
        
        public static eventConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new eventConfig();
            _inst.InitData();
            return _inst;
        }
        
        public eventCell getCell(string key)
        {
            eventCell getData = null;
            AllData.TryGetValue(key, out getData);
            return getData;
        } 

        public eventCell getCell(int key)
        {
            eventCell getData = null;
            AllData.TryGetValue(key.ToString(), out getData);
            return getData;                   
        }
        
        void InitData()
        {
            // type is 2 and num is 1 in all four rows.
            AllData = new Dictionary<string,eventCell>();
			AllData.Add("100",new eventCell("城墙","守城","一位士兵好像找你有些事情……","","士兵A","大人！属下憋得内急，能否替我守一会儿城！","速去速回！我来替你","大人真是一位好上司！","你要让我守多久？几小时、几分钟、几秒？","大、大人不必了，我好了……","混账，做好你自己的职责！","这位士兵终于还是没憋住……",2,1));
			AllData.Add("101",new eventCell("河边","偷窥","咦？河边好像有人在洗澡？","","女性轮廓A","……","不看","大人真是圣贤君子也！","就看一下","一位超级大丑女！你感觉反胃","悄悄喵一眼","呕，是个肌肉男",2,1));
			AllData.Add("102",new eventCell("河边","偷窥","咦？河边好像有人在洗澡？","","女性轮廓B","……","就看一下","哇！清水出芙蓉","不看","该出手时就出手呀！","算了吧","你错过了你今生唯一的好事",2,1));
			AllData.Add("103",new eventCell("村里","非礼？","街上好像出现了纠纷？","丑男","美女","呀！大人，他、他非礼我！","给我拿下！","真青天也！","肯定是你穿的太漂亮","这样说会没有女朋友的！","泼皮你敢！还不负起责任迎娶这位小姐！","大人您害人不浅呀",2,1));
        }
	}
	
     public class eventCell
    {
		public readonly string img;//	图片名
		public readonly string name;//	人物名
		public readonly string title;//	事件
		public readonly string role01;//	角色1称呼
		public readonly string role02;//	角色2称呼
		public readonly string text;//	事件文字
		public readonly string option01;//	选项1
		public readonly string end1;//	选项1结果
		public readonly string option02;//	选项2
		public readonly string end2;//	选项2结果
		public readonly string option03;//	选项3
		public readonly string end3;//	选项3结果
		public readonly int type;//	事件类型
		public readonly int num;//	数量

		/// <summary>
		/// Fourteen positional parameters, twelve of them strings, with each optionNN followed by
		/// its endN. A value shifted by one slot still compiles, so new rows must keep exactly this
		/// order.
		/// </summary>
		public eventCell(string img, string name, string title, string role01, string role02, string text, string option01, string end1, string option02, string end2, string option03, string end3, int type, int num){
			this.img = img;
			this.name = name;
			this.title = title;
			this.role01 = role01;
			this.role02 = role02;
			this.text = text;
			this.option01 = option01;
			this.end1 = end1;
			this.option02 = option02;
			this.end2 = end2;
			this.option03 = option03;
			this.end3 = end3;
			this.type = type;
			this.num = num;
		}
    }
}
