/*
 * Turns gun and power-up config rows plus the player's saved progress into shop prices, earnings,
 * unlock tiers and random rewards. Most results are MoneyData values that getMoneydata builds from
 * a config float and a unit count. getShopLockgunid anchors the shop logic: unlock tiers, the
 * best-value search and the free level-up gap are all measured from that gun id. Free level-ups
 * and free drop levels are random rolls whose odds come from config rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PowerUpMgr
{
	public enum PowerUpEnum
	{
		PowerUp01,
		PowerUp02,
		PowerUp03,
		PowerUp04,
		PowerUp05,
		PowerUp06,
		PowerUp07
	}

	public static int getShopLockgunid()
	{
		return Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId).locklv;
	}

	/// <summary>
	/// Returns a tier measured from the lock-level gun: 0 at or below it, 1 for up to two ids past
	/// it, 2 for up to four past it, and 3 beyond that. For example, with lock id 10, gun 12 gives
	/// 1 and gun 15 gives 3.
	/// </summary>
	public static int isShopUnLock(int gunid)
	{
		int Lockgunid = getShopLockgunid();
		if (gunid <= Lockgunid)
		{
			return 0;
		}
		if (gunid <= Lockgunid + 2)
		{
			return 1;
		}
		if (gunid <= Lockgunid + 4)
		{
			return 2;
		}
		return 3;
	}

	public static MoneyData getShopPirce(int gunId)
    {
        Config.gunCell item = Config.gunConfig.getInstace().getCell(gunId);
        MoneyData basePrice = getMoneydata(item.price, item.priceunit);
        // buyGunsNum is indexed by gunId - 1. The price grows geometrically with each purchase, so
        // priceplus 1.1 after two purchases gives a factor of 1.21.
        float factor = UnityEngine.Mathf.Pow(item.priceplus, Global.gPlayerData.buyGunsNum[gunId - 1]);
        return basePrice * factor;
	}

	public static MoneyData getGunEarings(int gunid)
	{
		Config.gunCell item = Config.gunConfig.getInstace().getCell(gunid);
		return getMoneydata(item.earning, item.earningunit);
	}

	/// <summary>
	/// Shifts n groups of three fraction digits of f into the integer part by string editing. Extra
	/// fraction digits are dropped and missing ones are padded with zeros, and the string is then
	/// converted to MoneyData on return. For example, f = 1.5 and n = 2 keep "1" and "5", then
	/// append five zeros to give "1500000".
	/// </summary>
	public static MoneyData getMoneydata(float f, int n)
	{
		char[] carray = f.ToString().ToCharArray();
		StringBuilder stringBuilder = new StringBuilder();
		int fractionDigits = n * 3;
		bool afterPoint = false;
		for (int i = 0; i < carray.Length; i++)
		{
			if (carray[i] == '.')
			{
				afterPoint = true;
			}
			else if (afterPoint && fractionDigits > 0)
			{
				stringBuilder.Append(carray[i]);
				fractionDigits--;
			}
			else if (!afterPoint)
			{
				stringBuilder.Append(carray[i]);
			}
		}
		for (; fractionDigits > 0; fractionDigits--)
		{
			stringBuilder.Append(0);
		}
		return stringBuilder.ToString();
	}

	private static string getPowString(float a, int n)
	{
		if (n == 0)
		{
			return Mathf.FloorToInt(a).ToString();
		}
		// Scales a to whole thousandths and multiplies n copies together, then cuts 3 * n digits
		// off the string. For example, a = 1.5 and n = 2 give 1500 * 1500 = 2250000, which becomes
		// "2".
		MoneyData baseValue = Mathf.FloorToInt(a * 1000f);
		MoneyData power = Mathf.FloorToInt(a * 1000f);
		for (int i = 1; i < n; i++)
		{
			power *= baseValue;
		}
		string text = power.ToString();
		return text.Substring(0, text.Length - 3 * n);
	}

	public static MoneyData getEarningMoneyData()
	{
		List<int> curItemGunId = Global.gPlayerData.curItemGunId;
		MoneyData moneyData = 0;
		int count = curItemGunId.Count;
		for (int i = 0; i < count; i++)
		{
			// Gun ids of zero or less are skipped and add no earnings.
			if (curItemGunId[i] > 0)
			{
				moneyData += getGunEarings(curItemGunId[i]);
			}
		}
		return moneyData;
	}

	public static string getEarnings(List<GunItem> list)
	{
		MoneyData moneyData = 0;
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			if (list[i].GunId > 0)
			{
				moneyData += getGunEarings(list[i].GunId);
			}
		}
		// The two speed-up flags add rather than multiply: the earnings are scaled by 2 with one
		// flag, 5 with the other, and 7 with both. With neither flag the sum is left unscaled.
		int speedMultiple = 0;
		if (Global.gPlayerData.isSpeedUpTime)
		{
			speedMultiple += 2;
		}
		if (Global.gPlayerData.isSpeedUpTime5)
		{
			speedMultiple += 5;
		}
		if (speedMultiple > 0)
		{
			moneyData *= speedMultiple;
		}
		return moneyData.getShowLabel();
	}

	public static int getMostCostEffectiveFish()
	{
		// Checks the lock-level gun and up to four ids below it, never going below 1, for the
		// lowest price-to-earnings ratio. Only a strictly smaller ratio replaces the pick, so ties
		// keep the lower id. If no ratio falls under 9999999, the first id in the range is
		// returned.
		int lockId = getShopLockgunid();
		int firstId = Mathf.Max(lockId - 4, 1);
		int result = firstId;
		MoneyData minRatio = 9999999;
		for (int i = firstId; i <= lockId; i++)
		{
			MoneyData shopPirce = getShopPirce(i);
			MoneyData gunEarings = getGunEarings(i);
			MoneyData ratio = shopPirce / gunEarings;
			Debug.Log("商店：" + shopPirce.ToString() + "收益：" + gunEarings.ToString() + "性价比：" + ratio.ToString());
			if (ratio < minRatio)
			{
				minRatio = ratio;
				result = i;
			}
		}
		return result;
	}

	public static float GetPowerUpBuff(PowerUpEnum type)
	{
		// Config rows are numbered from 1 while PowerUpNum is indexed from 0, so PowerUp01 reads
		// row 1 and slot 0. The buff is that row's powermount times the owned count.
		int gunpowerupCellid = (int)(type + 1);
		int out_num = Global.gPlayerData.PowerUpNum[(int)type];
		return Config.gunpowerupConfig.getInstace().getCell(gunpowerupCellid).powermount * out_num;
	}

	public static int GetPowerUpDotNum()
	{
		int num = 0;
		int rowNum = Config.gunpowerupConfig.getInstace().RowNum;
		MoneyData nOwnMoney = Global.gPlayerData.nOwnMoney;
		for (int i = 1; i <= rowNum; i++)
		{
			Config.gunpowerupCell cell = Config.gunpowerupConfig.getInstace().getCell(i);
			int out_num = Global.gPlayerData.PowerUpNum[i - 1];
			// The next cost is powerupmoney times powerupmoneytime raised to the owned count. For
			// example, a cost of 100, a factor of 2 and 3 owned need 800 before the row counts.
			float p = Mathf.Pow(cell.powerupmoneytime, out_num);
            MoneyData moneyData = cell.powerupmoney;
            moneyData *= p;
			if (nOwnMoney >= moneyData)
			{
				num++;
			}
		}
		return num;
	}

	public static void CheckNeedShowBuyGunFreeLevelUp(GunItem item)
	{
		if (Global.gPlayerData.iMaxLockedGunId < 7)
		{
			return;
		}
		long lastFreeUpgrade = Global.gPlayerData.LastFreeUpgrade;
		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. A zero timestamp
		// skips the cooldown.
		long elapsedSeconds = (DateTime.Now.Ticks - lastFreeUpgrade) / 10000000;
		if (lastFreeUpgrade > 0 && elapsedSeconds < Config.globalConfig.getInstace().FreeUpGradeGunTime)
		{
			return;
		}
		// The chance row is keyed by how far this gun lies below the lock-level gun. A gap with no
		// row gives null, and then no offer is made.
		int levelGap = getShopLockgunid() - item.GunId;
		Config.FreeGunsLevelUpCell cell = Config.FreeGunsLevelUpConfig.getInstace().getCell(levelGap);
		if (cell == null)
		{
			return;
		}
		// freelevelup_chance is out of 10,000, so 2500 means a 25% chance. The page receives the
		// extra levels and then the gun item, and the cooldown restarts only when the page is
		// shown.
		if (UnityEngine.Random.Range(0, 10000) < cell.freelevelup_chance)
		{
			List<object> list = new List<object>();
			list.Add(cell.plus_level);
			list.Add(item);
			Global.gPlayerData.LastFreeUpgrade = DateTime.Now.Ticks;
			PageMgr.ShowPage<UIGunLevelUp>(list);
		}
	}

	public static int GetFreeDropGunLevel()
	{
		Config.freeGunsCell cell = Config.freeGunsConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
		List<int> rand_Level = new List<int>();
		List<int> rand_Weight = new List<int>();
		rand_Level.Add(cell.random_level_01);
		rand_Level.Add(cell.random_level_02);
		rand_Level.Add(cell.random_level_03);
		rand_Level.Add(cell.random_level_04);
		rand_Level.Add(cell.random_level_05);
		rand_Weight.Add(cell.random_weight_01);
		rand_Weight.Add(cell.random_weight_02);
		rand_Weight.Add(cell.random_weight_03);
		rand_Weight.Add(cell.random_weight_04);
		rand_Weight.Add(cell.random_weight_05);
		// Non-positive weights are left out of both the total and the walk, so they are never
		// picked. For example, weights 50, 0, 30, 20, 0 give a sum of 100, and a roll of 60 passes
		// 50 and stops at index 2. If every weight is non-positive, Next(0, 0) returns 0, nothing
		// matches, and the first level is returned.
		int sum = 0;
		for (int i = 0; i < rand_Weight.Count; i++)
		{
			if (rand_Weight[i] > 0)
			{
				sum += rand_Weight[i];
			}
		}
		int randNum = new System.Random().Next(0, sum);
		Debug.Log("randomNum=" + randNum);
		int beginWeight = 0;
		int resultIndex = 0;
		for (int i = 0; i < rand_Weight.Count; i++)
		{
			if (rand_Weight[i] > 0)
			{
				beginWeight += rand_Weight[i];
				if (randNum < beginWeight)
				{
					resultIndex = i;
					break;
				}
			}
		}

		int result_level = rand_Level[resultIndex];

		rand_Level = null;
		rand_Weight = null;
		cell = null;
		return result_level;
	}
}
