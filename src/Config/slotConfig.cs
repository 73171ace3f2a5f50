/*
 * Slot-machine reward table built once as a singleton. InitData adds four rows keyed "100" to
 * "103", and getCell returns a row by key or null.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 拉霸奖励表
 
 */   
	public class slotConfig
	{
		private static slotConfig _inst;
		public	Dictionary<string,slotCell> AllData;

		public readonly int RowNum = 4;


		
		
		private slotConfig()
		{
			
		}
		
		public static slotConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new slotConfig();
			_inst.InitData();
			return _inst;
		}
		
		public slotCell getCell(string key)
		{
			slotCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public slotCell getCell(int key)
		{
			slotCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, slotCell>();
			AllData.Add("100",new slotCell(1,2,30,1,10));
			AllData.Add("101",new slotCell(1,5,15,2,10));
			AllData.Add("102",new slotCell(2,1,25,3,11));
			// Row "103" carries type -1, the empty-reward value in the type note, with zero count
			// and zero icons.
			AllData.Add("103",new slotCell(-1,0,30,0,0));
		}
	}
	
	public class slotCell
	{
		public readonly int type;//奖励类型（-1为空）

		public readonly int num;//奖励数量

		/// <summary>
		/// The weights sum to 100 across the four rows (30+15+25+30), so a draw proportional to
		/// weight would give row "101" 15% of the time.
		/// </summary>
		public readonly int weight;//权重

		public readonly int slotImg;//拉霸图标

		public readonly int bonusImg;//奖励图标


		public slotCell(int type,int num,int weight,int slotImg,int bonusImg)
		{
			this.type = type;
			this.num = num;
			this.weight = weight;
			this.slotImg = slotImg;
			this.bonusImg = bonusImg;
		}
	}
}
