/*
 * Keeps the spin allowance on a daily clock. UpdateNextResetTime schedules the next 08:00 local
 * reset when none is pending. RefreshTime refills spins to three and clears the schedule once that
 * moment has passed, but only when spins are below three.
 */
using System;
using Config;
using UnityEngine;

public class SpinMgr
{
    public const int maxLuckDrawNum = 3;
    public const int RESETHOUR = 8;

    public static void RefreshTime()
	{
		long now = DateTime.Now.Ticks;
		long nextSpinResetTime = Global.gPlayerData.NextSpinResetTime;
		if (nextSpinResetTime != 0L && Global.gPlayerData.SpinRewardNum < maxLuckDrawNum && now >= nextSpinResetTime)
		{
			Global.gPlayerData.SpinRewardNum = maxLuckDrawNum;
			Global.gPlayerData.NextSpinResetTime = 0L;
			GameEvents.uiEvent.RefreshSpinDot.Invoke();
		}
		if (Global.gPlayerData.iOwnSpeedBuffTime5 > 0f)
		{
			GameEvents.uiEvent.GlodRinEffect.Invoke(true);
		}
	}

	public static void UpdateNextResetTime()
	{
		if (Global.gPlayerData.NextSpinResetTime == 0L)
		{
			DateTime dateTime = DateTime.Now;
			// At or after 8:00 the reset moves to the next day, so a call at 9:30 targets 08:00
			// tomorrow.
			if (dateTime.Hour >= RESETHOUR)
			{
				dateTime = dateTime.AddDays(1.0);
			}
			DateTime resetTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, RESETHOUR, 0, 0);
			Global.gPlayerData.NextSpinResetTime = resetTime.Ticks;
		}
	}
}
