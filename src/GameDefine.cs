/*
 * Holds tunable game constants as static fields. It also derives the UFO bonus duration from the
 * player's highest unlocked gun.
 */
using UnityEngine;
public class GameDefine
{
	public static int Merge_MaxCol = 4;

	public static int Merge_MaxRow = 3;

	/// <summary>
	/// Stored separately from Merge_MaxCol and Merge_MaxRow, so it must be kept equal to their
	/// product by hand.
	/// </summary>
	public static int Merge_Total_Num = 12;

	public static bool DisplayPlayerLvUp = false;

	public static bool EnableDiamondShop = false;

	public static int MaxEnergyValue = 10;

	public static int AddEnergyOnce = 4;

	public static int IntervalTime = 900;

	public static int SlotCost = 1;

	public static int SlotActItemNum = 30;

	public static int SlotActionTime = 5;

	public static float UnitAnimateInterval = 0.1f;

	public static int MoveCellSpeed = 3000;

	public static int ShowUFOBounsTime = 30;

	private static float UFOBonusTime = 60f;

	private static float UFOBonusTimeMultiple = 1.05f;

	public static int UFODiamond = 3;

	public static float GetUFOBonusTime
	{
		get
		{
			Config.gunCell cell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
			if (cell == null)
			{
				// Falls back to the last gun row when the player's gun id has no row.
				cell = Config.gunConfig.getInstace().getCell(Config.gunConfig.getInstace().RowNum);
			}
			// Grows 5% per lock level: locklv 3 gives 60 × 1.05² = 66.15 seconds.
			return UFOBonusTime * Mathf.Pow(UFOBonusTimeMultiple, cell.locklv - 1);
		}
	}
}
