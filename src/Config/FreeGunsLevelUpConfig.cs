/*
 * Lazily builds one shared table of six level-up rows keyed "0" to "5", each pairing a chance
 * value with a level increment, and serves them by string or integer key through getCell, which
 * returns null for absent keys. The instance and its data are created together on the first
 * getInstace call.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 免费角色升级百分比增加
 
 */   
	public class FreeGunsLevelUpConfig
	{
		private static FreeGunsLevelUpConfig _inst;
		public	Dictionary<string,FreeGunsLevelUpCell> AllData;

		public readonly int RowNum = 6;


		
		
		private FreeGunsLevelUpConfig()
		{
			
		}
		
		public static FreeGunsLevelUpConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new FreeGunsLevelUpConfig();
			_inst.InitData();
			return _inst;
		}
		
		public FreeGunsLevelUpCell getCell(string key)
		{
			FreeGunsLevelUpCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public FreeGunsLevelUpCell getCell(int key)
		{
			FreeGunsLevelUpCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, FreeGunsLevelUpCell>();
			// Chance steps up in pairs: 1500 for keys 0 and 1, 3500 for 2 and 3, 7000 for 4 and 5,
			// while plus_level runs 1, 2, 2, 2, 3, 4.
			AllData.Add("0",new FreeGunsLevelUpCell(1500,1));
			AllData.Add("1",new FreeGunsLevelUpCell(1500,2));
			AllData.Add("2",new FreeGunsLevelUpCell(3500,2));
			AllData.Add("3",new FreeGunsLevelUpCell(3500,2));
			AllData.Add("4",new FreeGunsLevelUpCell(7000,3));
			AllData.Add("5",new FreeGunsLevelUpCell(7000,4));
		}
	}
	
	public class FreeGunsLevelUpCell
	{
		public readonly int freelevelup_chance;//免费升级获得角色升级该等级角色数量的机率

		public readonly int plus_level;//角色等级增加多少


		public FreeGunsLevelUpCell(int freelevelup_chance,int plus_level)
		{
			this.freelevelup_chance = freelevelup_chance;
			this.plus_level = plus_level;
		}
	}
}
