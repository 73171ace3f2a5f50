/*
 * Builds a singleton player-level table on the first getInstace call; its only row, key "1", gives
 * 12 for max_plane and zero for both rewards. getCell returns a row by string key or by an int's
 * decimal text, or null when the key is absent.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 玩家等级表
 
 */   
	public class UserLevelDataConfig
	{
		private static UserLevelDataConfig _inst;
		public	Dictionary<string,UserLevelDataCell> AllData;

		public readonly int RowNum = 1;


		
		
		private UserLevelDataConfig()
		{
			
		}
		
		public static UserLevelDataConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new UserLevelDataConfig();
			_inst.InitData();
			return _inst;
		}
		
		public UserLevelDataCell getCell(string key)
		{
			UserLevelDataCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public UserLevelDataCell getCell(int key)
		{
			UserLevelDataCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, UserLevelDataCell>();
			AllData.Add("1",new UserLevelDataCell(12,0f,0,0));
		}
	}
	
	public class UserLevelDataCell
	{
		public readonly int max_plane;//合成区格子数

		public readonly float level_up_reward;//升级奖励金币

		/// <summary>
		/// Scales level_up_reward in steps of 1000; unitsConfig keys its suffixes by the same kind
		/// of index, for example row "2" holds "M".
		/// </summary>
		public readonly int level_up_reward_units;//升级奖励金币单位（1K/1M/1B…以递增1000的单位）

		public readonly int reward_diamond;//升级奖励钻石


		public UserLevelDataCell(int max_plane,float level_up_reward,int level_up_reward_units,int reward_diamond)
		{
			this.max_plane = max_plane;
			this.level_up_reward = level_up_reward;
			this.level_up_reward_units = level_up_reward_units;
			this.reward_diamond = reward_diamond;
		}
	}
}
