/*
 * Child-question table built lazily as a singleton. InitData adds two questions keyed "100" and
 * "101", each with exactly three answers, and getCell returns a question by key or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 生子问题表
 
 */   
	public class questionConfig
	{
		private static questionConfig _inst;
		public	Dictionary<string,questionCell> AllData;

		public readonly int RowNum = 2;


		
		
		private questionConfig()
		{
			
		}
		
		public static questionConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new questionConfig();
			_inst.InitData();
			return _inst;
		}
		
		public questionCell getCell(string key)
		{
			questionCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public questionCell getCell(int key)
		{
			questionCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, questionCell>();
			// Keys begin at 100, so getCell(1) returns null.
			AllData.Add("100",new questionCell("夫人想要个什么样的孩子？","乖巧的女儿","聪明的儿子","强壮的儿子"));
			AllData.Add("101",new questionCell("孩子长大后做什么？","绣花","读书","习武"));
		}
	}
	
	/// <summary>
	/// A row has exactly three answer fields rather than a list, so a question with more choices
	/// needs another field and another constructor parameter.
	/// </summary>
	public class questionCell
	{
		public readonly string text;//问题

		public readonly string answer01;//答案1

		public readonly string answer02;//答案2

		public readonly string answer03;//答案3


		public questionCell(string text,string answer01,string answer02,string answer03)
		{
			this.text = text;
			this.answer01 = answer01;
			this.answer02 = answer02;
			this.answer03 = answer03;
		}
	}
}
