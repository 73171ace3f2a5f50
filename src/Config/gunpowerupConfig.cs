/*
 * Lazily builds one shared table of seven upgrade kinds keyed "1" to "7" and serves them through
 * getCell, which returns null for other keys. Each row names the upgrade and its image id. It also
 * gives a per-step amount, a level cap, a base cost, a cost multiplier, an unlock level and a
 * format string for its description.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 老板升级配置表
 
 */   
	public class gunpowerupConfig
	{
		private static gunpowerupConfig _inst;
		public	Dictionary<string,gunpowerupCell> AllData;

		public readonly int RowNum = 7;


		
		
		private gunpowerupConfig()
		{
			
		}
		
		public static gunpowerupConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new gunpowerupConfig();
			_inst.InitData();
			return _inst;
		}
		
		public gunpowerupCell getCell(string key)
		{
			gunpowerupCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public gunpowerupCell getCell(int key)
		{
			gunpowerupCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			// desc contains a {0} placeholder for string.Format. powermount is 0.001 per step,
			// matching the ‰ in the text; the sign is negative in row "3", whose interval shrinks.
			AllData = new Dictionary<string, gunpowerupCell>();
			// Each key equals the row's powerid, so getCell(cell.powerid) returns the same row.
			// All seven rows share levellimit 200, powerupmoneytime 2.4 and unlocklevel 1. Only
			// the base cost varies: 1500 for row 2, 2000 for row 3 and 1000 elsewhere.
			AllData.Add("1",new gunpowerupCell("购买价格折扣","powerup_price",1,0.001f,200,1000,2.4f,1,"购买枪的价格减少{0}‰"));
			AllData.Add("2",new gunpowerupCell("枪收益增幅","powerup_money",2,0.001f,200,1500,2.4f,1,"枪的收益增加{0}‰"));
			AllData.Add("3",new gunpowerupCell("生成枪支频率","powerup_drop",3,-0.001f,200,2000,2.4f,1,"生成枪间隔减少{0}‰"));
			AllData.Add("4",new gunpowerupCell("枪攻击速","powerup_speed",4,0.001f,200,1000,2.4f,1,"枪攻击速度提高{0}‰"));
			AllData.Add("5",new gunpowerupCell("枪攻击伤害","powerup_damage",5,0.001f,200,1000,2.4f,1,"枪攻击伤害增加{0}‰"));
			AllData.Add("6",new gunpowerupCell("离线收益","powerup_offline",6,0.001f,200,1000,2.4f,1,"离线收益增加{0}‰"));
			AllData.Add("7",new gunpowerupCell("加速时长","powerup_speedup",7,0.001f,200,1000,2.4f,1,"每次加速时长增加{0}‰"));
		}
	}
	
	public class gunpowerupCell
	{
		public readonly string name;//升级类型

		public readonly string imgid;//图片ID

		public readonly int powerid;//升级ID

		public readonly float powermount;//升级数量

		public readonly int levellimit;//升级上限

		public readonly int powerupmoney;//升级花费

		public readonly float powerupmoneytime;//花费倍率

		public readonly int unlocklevel;//解锁房间等级

		public readonly string desc;//描述


		/// <summary>
		/// Arguments are positional. desc must keep its {0} slot, or string.Format drops the number
		/// from the text without error.
		/// </summary>
		public gunpowerupCell(string name,string imgid,int powerid,float powermount,int levellimit,int powerupmoney,float powerupmoneytime,int unlocklevel,string desc)
		{
			this.name = name;
			this.imgid = imgid;
			this.powerid = powerid;
			this.powermount = powermount;
			this.levellimit = levellimit;
			this.powerupmoney = powerupmoney;
			this.powerupmoneytime = powerupmoneytime;
			this.unlocklevel = unlocklevel;
			this.desc = desc;
		}
	}
}
