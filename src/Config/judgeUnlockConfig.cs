/*
 * Lazily built singleton mapping unlock rows keyed "100" to "102" to a required cleared level and
 * a case ID. getInstace builds it once through InitData, and getCell returns a row, or null for an
 * unknown key.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 断案解锁表
 
 */   
	public class judgeUnlockConfig
	{
		private static judgeUnlockConfig _inst;
		public	Dictionary<string,judgeUnlockCell> AllData;

		public readonly int RowNum = 3;


		
		
		private judgeUnlockConfig()
		{
			
		}
		
		public static judgeUnlockConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new judgeUnlockConfig();
			_inst.InitData();
			return _inst;
		}
		
		public judgeUnlockCell getCell(string key)
		{
			judgeUnlockCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public judgeUnlockCell getCell(int key)
		{
			judgeUnlockCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, judgeUnlockCell>();
			// Each row's caseId equals its own key, so row "101" points at case 101, the same keys
			// judgeTypeConfig uses for its rows.
			AllData.Add("100",new judgeUnlockCell(10,100));
			AllData.Add("101",new judgeUnlockCell(20,101));
			AllData.Add("102",new judgeUnlockCell(30,102));
		}
	}
	
	public class judgeUnlockCell
	{
		public readonly int level;//通关关卡

		public readonly int caseId;//案件ID


		public judgeUnlockCell(int level,int caseId)
		{
			this.level = level;
			this.caseId = caseId;
		}
	}
}
