/*
 * Lazily builds one shared table of two free-bonus entries keyed "0" and "1", each with a type,
 * amount, weight, icon name and description. getInstace creates the single instance and fills
 * AllData on its first call, and later calls return the same object. Both getCell overloads return
 * null for a key that is not in the table.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 开奖后随机的奖励
 
 */   
	public class FreeBonusConfig
	{
		private static FreeBonusConfig _inst;
		public	Dictionary<string,FreeBonusCell> AllData;

		/// <summary>
		/// Set by hand to match the two rows InitData adds; it is not derived from AllData.
		/// </summary>
		public readonly int RowNum = 2;


		
		
		private FreeBonusConfig()
		{
			
		}
		
		public static FreeBonusConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new FreeBonusConfig();
			_inst.InitData();
			return _inst;
		}
		
		public FreeBonusCell getCell(string key)
		{
			FreeBonusCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public FreeBonusCell getCell(int key)
		{
			FreeBonusCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, FreeBonusCell>();
			AllData.Add("0",new FreeBonusCell(1,60,10,"spin_speedup","60秒内收益翻五倍"));
			AllData.Add("1",new FreeBonusCell(2,4,10,"spin_freeegun","立刻获得4名角色"));
		}
	}
	
	public class FreeBonusCell
	{
		public readonly int type;//类型

		public readonly int num;//数满值

		public readonly int weight;//权重

		public readonly string iconname;//图标名字

		public readonly string desc;//描述


		public FreeBonusCell(int type,int num,int weight,string iconname,string desc)
		{
			this.type = type;
			this.num = num;
			this.weight = weight;
			this.iconname = iconname;
			this.desc = desc;
		}
	}
}
