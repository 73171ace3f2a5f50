/*
 * Two-language text table built lazily as a singleton. InitData adds nine rows, each holding a
 * Chinese and an English string, keyed either by an ASCII id or by the Chinese text itself.
 * getCell returns a row, or null for an unknown key.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 多语言表
 
 */   
	public class languageConfig
	{
		private static languageConfig _inst;
		public	Dictionary<string,languageCell> AllData;

		public readonly int RowNum = 9;


		
		
		private languageConfig()
		{
			
		}
		
		public static languageConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new languageConfig();
			_inst.InitData();
			return _inst;
		}
		
		public languageCell getCell(string key)
		{
			languageCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public languageCell getCell(int key)
		{
			languageCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, languageCell>();
			AllData.Add("dayIndex",new languageCell("第{0}天","Day {0}"));
			// Used as a composite format string: formatting 12.5 gives "Profit +12.5%" and 12
			// gives "Profit +12%", since 0.## shows at most two decimals and drops trailing zeros;
			// the % sits outside the braces and is literal.
			AllData.Add("Profit_desc",new languageCell("收益提高{0:0.##}%","Profit +{0:0.##}%"));
			AllData.Add("Discount_desc",new languageCell("价格降低{0:0.##}%","Price -{0:0.##}%"));
			AllData.Add("shoptitle",new languageCell("商店","Shop"));
			AllData.Add("Need_More_Damage",new languageCell("伤害不足","Need more damage"));
			AllData.Add("Out_Of_Ammo",new languageCell("弹药耗尽","Out of ammo"));
			// From here on the key is the Chinese text itself, so looking up "领取" returns the row
			// whose Chinese field equals its key.
			AllData.Add("领取",new languageCell("领取","Claim"));
			AllData.Add("已签到",new languageCell("已签到","Signed in"));
			AllData.Add("已领取",new languageCell("已领取","Claimed"));
		}
	}
	
	public class languageCell
	{
		public readonly string Chinese;//中文

		public readonly string English;//英文


		public languageCell(string Chinese,string English)
		{
			this.Chinese = Chinese;
			this.English = English;
		}
	}
}
