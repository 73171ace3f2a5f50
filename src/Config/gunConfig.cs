/*
 * Lazily builds one shared table of 44 character rows keyed "1" to "44" and serves them through
 * getCell by string or integer key, returning null for keys outside that range. Each row carries
 * display names, an art resource name, a work cycle time, earning, price and share-bonus amounts,
 * an unlock level, a diamond cost, a merge value and a bonus level. Money amounts are stored as a
 * float mantissa plus an int unit counting steps of 1000, so code that compares or adds them must
 * first combine the two.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief 枪的数据表
 
 */   
	public class gunConfig
	{
		private static gunConfig _inst;
		public	Dictionary<string,gunCell> AllData;

		public readonly int RowNum = 44;


		
		
		private gunConfig()
		{
			
		}
		
		public static gunConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new gunConfig();
			_inst.InitData();
			return _inst;
		}
		
		public gunCell getCell(string key)
		{
			gunCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public gunCell getCell(int key)
		{
			gunCell cell = null;
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, gunCell>();
			// Amounts stay raw in unit 0 while below a million, then switch straight to unit 2;
			// unit 1 appears in no column. For example, row "7" has price 443300 with unit 0, and
			// row "8" has price 1.374 with unit 2, which is 1.374 × 1000² = 1,374,000.
			AllData.Add("1",new gunCell("乞丐","乞丐","gun1",5.98f,4.31f,0,100f,0,1.07f,1,1,1,1000f,0,2,0,-1));
			AllData.Add("2",new gunCell("流浪汉","流浪汉","gun20",7.8f,9.074f,0,1500f,0,1.175f,1,2,2,1000f,0,2,0,-1));
			AllData.Add("3",new gunCell("包身工","包身工","gun3",9.1f,19.104f,0,4800f,0,1.175f,1,2,3,1000f,0,2,0,-1));
			AllData.Add("4",new gunCell("长工","长工","gun9",9.88f,40.219f,0,14880f,0,1.175f,1,3,4,1000f,0,2,0,-1));
			AllData.Add("5",new gunCell("佃户","佃户","gun18",11.96f,84.672f,0,46130f,0,1.175f,1,3,5,1000f,0,2,0,-1));
			AllData.Add("6",new gunCell("店小二","店小二","gun4",8.58f,178.256f,0,143000f,0,1.175f,2,4,6,2000f,0,2,0,-1));
			AllData.Add("7",new gunCell("雇农","雇农","gun5",10.66f,375.276f,0,443300f,0,1.175f,3,4,7,5000f,0,2,0,3));
			AllData.Add("8",new gunCell("屠夫","屠夫","gun11",12.48f,790.054f,0,1.374f,2,1.175f,4,5,8,15000f,0,2,0,4));
			AllData.Add("9",new gunCell("兵卒","兵卒","gun8",13f,1663.271f,0,4.398f,2,1.175f,5,5,9,44000f,0,2,0,5));
			AllData.Add("10",new gunCell("渔夫","渔夫","gun2",13.78f,3501.624f,0,14.512f,2,1.175f,6,6,10,136000f,0,2,0,6));
			AllData.Add("11",new gunCell("猎户","猎户","gun17",14.56f,7371.84f,0,49.34f,2,1.175f,7,6,11,421000f,0,2,0,7));
			AllData.Add("12",new gunCell("富农","富农","gun14",10.66f,15519.664f,0,172.691f,2,1.175f,8,8,12,1.306f,2,2,0,8));
			AllData.Add("13",new gunCell("武卒","武卒","gun12",12.74f,32672.977f,0,621.689f,2,1.175f,9,10,13,4.178f,2,2,0,9));
			AllData.Add("14",new gunCell("掌柜","掌柜","gun7",9.88f,68785.21f,0,2.238f,3,1.175f,10,15,14,13.786f,2,2,0,9));
			AllData.Add("15",new gunCell("商人","商人","gun10",13.26f,144810.97f,0,6.714f,3,1.175f,11,20,15,41.939f,2,2,0,10));
			AllData.Add("16",new gunCell("捕快","捕快","gun16",15.6f,304865.22f,0,18.8f,3,1.175f,12,25,16,146.788f,2,2,0,11));
			AllData.Add("17",new gunCell("财主","财主","gun13",14.3f,641821.5f,0,52.64f,3,1.175f,13,35,17,528.436f,2,2,0,12));
			// Rows 18, 19, 21, 29, 30 and 35 hold different strings in NoUse and name, and rows 18
			// and 19 hold the same two strings in reverse order, so the two fields cannot stand in
			// for each other.
			AllData.Add("18",new gunCell("富商","伍长","gun19",12.48f,1.351f,2,157.919f,3,1.175f,14,45,18,1.902f,3,2,0,13));
			AllData.Add("19",new gunCell("伍长","富商","gun15",9.1f,2.845f,2,489.549f,3,1.175f,15,60,19,5.036f,3,2,0,14));
			AllData.Add("20",new gunCell("衙内","衙内","gun6",11.7f,5.989f,2,1.567f,4,1.175f,16,80,20,14.1f,3,2,0,15));
			AllData.Add("21",new gunCell("捕头","行商","gun21",16.12f,12.608f,2,5.17f,4,1.175f,17,100,25,39.48f,3,3,0,15));
			AllData.Add("22",new gunCell("百夫长","百夫长","gun22",10.4f,26.543f,2,17.577f,4,1.175f,18,130,26,118.439f,3,3,0,16));
			AllData.Add("23",new gunCell("千夫长","千夫长","gun23",16.9f,55.88f,2,59.761f,4,1.175f,19,160,27,318.207f,3,3,0,17));
			AllData.Add("24",new gunCell("步军副尉","步军副尉","gun24",9.1f,117.641f,2,179.283f,4,1.175f,20,200,28,1.018f,4,3,0,18));
			AllData.Add("25",new gunCell("防守尉","防守尉","gun25",14.3f,247.665f,2,573.705f,4,1.175f,21,250,29,3.36f,4,4,0,19));
			AllData.Add("26",new gunCell("师爷","师爷","gun26",18.2f,521.401f,2,1.434f,5,1.175f,22,300,30,11.425f,4,4,0,20));
			AllData.Add("27",new gunCell("知县","知县","gun27",8.84f,1.098f,3,3.012f,5,1.175f,23,400,31,38.845f,4,4,0,21));
			AllData.Add("28",new gunCell("知府","知府","gun28",13f,2.311f,3,7.53f,5,1.175f,24,500,32,89.641f,4,4,0,22));
			AllData.Add("29",new gunCell("巡抚","骁骑参领","gun29",10.4f,4.865f,3,16.566f,5,1.175f,25,620,33,286.853f,4,4,0,23));
			AllData.Add("30",new gunCell("骁骑参领","巡抚","gun30",19.76f,10.242f,3,43.071f,5,1.175f,26,750,34,717.132f,4,4,0,24));
			AllData.Add("31",new gunCell("副将","副将","gun31",15.08f,21.563f,3,133.52f,5,1.175f,27,800,35,1.506f,5,4,0,25));
			AllData.Add("32",new gunCell("将军","将军","gun32",20.8f,45.395f,3,347.152f,5,1.175f,28,850,36,3.388f,5,4,0,26));
			AllData.Add("33",new gunCell("总督","总督","gun33",8.84f,95.569f,3,763.734f,5,1.175f,29,900,37,7.455f,5,4,0,27));
			AllData.Add("34",new gunCell("尚书","尚书","gun34",15.08f,201.198f,3,1.527f,6,1.175f,30,950,38,19.382f,5,4,0,28));
			AllData.Add("35",new gunCell("大学士","内阁大学士","gun35",12.74f,423.574f,3,3.819f,6,1.175f,31,1000,39,60.084f,5,4,0,29));
			AllData.Add("36",new gunCell("宰相","宰相","gun36",22.1f,891.735f,3,8.401f,6,1.175f,32,1050,40,138.861f,5,4,0,30));
			AllData.Add("37",new gunCell("侯爷","侯爷","gun37",9.88f,1.877f,4,21.843f,6,1.175f,33,1100,41,305.493f,5,4,0,31));
			AllData.Add("38",new gunCell("伯爷","伯爷","gun38",12.22f,3.952f,4,67.713f,6,1.175f,34,1150,42,610.987f,5,4,0,32));
			AllData.Add("39",new gunCell("公爵","公爵","gun39",15.34f,8.321f,4,135.425f,6,1.175f,35,1200,43,1.337f,6,4,0,33));
			AllData.Add("40",new gunCell("亲王","亲王","gun40",10.5f,17.517f,4,446.903f,6,1.175f,36,1250,44,2.94f,6,4,0,34));
			// Resource names do not follow the key in rows 2 to 20, and rows 41 to 44 reuse gun37
			// to gun40 from rows 37 to 40, so the art name cannot be derived from the key.
			AllData.Add("41",new gunCell("皇子","皇子","gun37",11.8f,36.873f,4,1.474f,7,1.175f,37,1300,45,6.468f,6,4,0,35));
			AllData.Add("42",new gunCell("太子","太子","gun38",16.8f,77.618f,4,4.866f,7,1.175f,38,1350,46,14.229f,6,4,0,36));
			AllData.Add("43",new gunCell("皇上","皇上","gun39",17.5f,163.386f,4,16.06f,7,1.175f,39,1400,47,31.305f,6,4,0,37));
			AllData.Add("44",new gunCell("太上皇","太上皇","gun40",20.6f,343.928f,4,52.999f,7,1.175f,40,1450,48,68.871f,6,4,0,38));
		}
	}
	
	public class gunCell
	{
		public readonly string NoUse;//角色等级

		public readonly string name;//角色名字

		public readonly string resource;//挖矿工具资源名字

		public readonly float circletime;//挖矿周期时间

		public readonly float earning;//挖矿时间内可收益钱值 （具体钱值算法）

		public readonly int earningunit;//挖矿收益单位（1K/1M/1B…以递增1000的单位）

		public readonly float price;//挖矿工具购买价格（根据策划推测价算出）

		public readonly int priceunit;//挖矿工具价格单位（ 1K/1M/1B…以递增1000的单位）

		/// <summary>
		/// The value is 1.07 in row 1 and 1.175 in every other row.
		/// </summary>
		public readonly float priceplus;//购买价格基数

		/// <summary>
		/// The value is 1 for rows 1 to 5, then rises by one per row, from 2 at row 6 to 40 at row
		/// 44.
		/// </summary>
		public readonly int locklv;//挖矿工具等级限制（购买前需等级达到才可购买）

		public readonly int diamondprice;//升级消耗钻石数

		/// <summary>
		/// Equals the row key for rows 1 to 20, then jumps to 25 at row 21 and rises by one per row
		/// to 48 at row 44.
		/// </summary>
		public readonly int merge_exp;//融合经验值(低品质到高品质必定成功，其他的根据等级差值比对方式决定成功比例如果N方式和N-2的角色响应的融合成功比例是30%，那么反过来就是70%，低等高区间0%到100%)

		public readonly float sharebonus;//分享收益（具体钱值算法）

		public readonly int sharebonusunit;//分享收益单位（1K/1M/1B…以递增1000的单位）

		/// <summary>
		/// Stored as an int, unlike sharebonus. The data holds only 2, 3 or 4 here, and
		/// sharebonusunit02 is 0 in every row.
		/// </summary>
		public readonly int sharebonus02;//分享收益（具体钱值算法）

		public readonly int sharebonusunit02;//分享收益单位（1K/1M/1B…以递增1000的单位）

		/// <summary>
		/// A value of -1 in rows 1 to 6 marks no bonus level. From row 7 the value rises by one per
		/// row, except that rows 13 and 14 share 9 and rows 20 and 21 share 15.
		/// </summary>
		public readonly int bonusfish_level;//杀死某某级的鱼获得赠送枪


		/// <summary>
		/// All 17 arguments are positional, and many neighbours share a type, such as the run of
		/// ints from locklv to merge_exp. A shifted value therefore still compiles and lands in the
		/// wrong field.
		/// </summary>
		public gunCell(string NoUse,string name,string resource,float circletime,float earning,int earningunit,float price,int priceunit,float priceplus,int locklv,int diamondprice,int merge_exp,float sharebonus,int sharebonusunit,int sharebonus02,int sharebonusunit02,int bonusfish_level)
		{
			this.NoUse = NoUse;
			this.name = name;
			this.resource = resource;
			this.circletime = circletime;
			this.earning = earning;
			this.earningunit = earningunit;
			this.price = price;
			this.priceunit = priceunit;
			this.priceplus = priceplus;
			this.locklv = locklv;
			this.diamondprice = diamondprice;
			this.merge_exp = merge_exp;
			this.sharebonus = sharebonus;
			this.sharebonusunit = sharebonusunit;
			this.sharebonus02 = sharebonus02;
			this.sharebonusunit02 = sharebonusunit02;
			this.bonusfish_level = bonusfish_level;
		}
	}
}
