/*
 * Task table built lazily as a singleton: getInstace constructs it once and runs InitData, which
 * adds four rows keyed by their own task_id. getCell returns the row for a string key or an int's
 * decimal text, or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 任务表
 
 */   
	public class missionsConfig
	{
		private static missionsConfig _inst;
		public	Dictionary<string,missionsCell> AllData;

		public readonly int RowNum = 4;


		
		
		private missionsConfig()
		{
			
		}
		
		public static missionsConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new missionsConfig();
			_inst.InitData();
			return _inst;
		}
		
		public missionsCell getCell(string key)
		{
			missionsCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public missionsCell getCell(int key)
		{
			missionsCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, missionsCell>();
			// complete_condition is one string of the form ID|count, so "5|1" must be split on '|'
			// into 5 and 1 before use; by the type note, rows 1 and 2 are daily tasks and rows 3
			// and 4 are achievements.
			AllData.Add("1",new missionsCell(1,1,1,1,"0|3"));
			AllData.Add("2",new missionsCell(2,1,3,1,"3|5"));
			AllData.Add("3",new missionsCell(3,2,4,1,"5|1"));
			AllData.Add("4",new missionsCell(4,2,4,5,"10|1"));
		}
	}
	
	public class missionsCell
	{
		public readonly int task_id;//任务ID

		public readonly int task_type;//任务类型（1每日 2成就）

		public readonly int task_subtype;//任务子类型

		public readonly int accept_level;//接取等级

		public readonly string complete_condition;//完成条件（ID|数量）


		public missionsCell(int task_id,int task_type,int task_subtype,int accept_level,string complete_condition)
		{
			this.task_id = task_id;
			this.task_type = task_type;
			this.task_subtype = task_subtype;
			this.accept_level = accept_level;
			this.complete_condition = complete_condition;
		}
	}
}
