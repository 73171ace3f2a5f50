/*
 * Builds a sorted view of every collect row, giving each a state from the player's unlocked guns
 * and active collects, and sums bonus values of the active ones by bonus type. The list is cached
 * in a static field and rebuilt by UpdateCollectList.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Config;
public class CollectMgr
{
	public static List<CollectData> m_CollectDataList = new List<CollectData>();

	public static List<CollectData> CollectDataList
	{
		get
		{
			// Rebuilds only when empty, so a list filled earlier is not refreshed here after
			// player data changes.
			if (m_CollectDataList.Count == 0)
			{
				UpdateCollectList();
			}
			return m_CollectDataList;
		}
	}

	public static float GetCollectAddBuffValue(int type)
	{
		List<int> activeCollects = Global.gPlayerData.ActiveCollects;
		float total = 0f;
		for (int i = 0; i < activeCollects.Count; i++)
		{
			collectCell cell = collectConfig.getInstace().getCell(activeCollects[i]);
			if (cell.bonus_type == type)
			{
				// An id listed twice in ActiveCollects adds its bonus twice.
				total += cell.bonus_value;
			}
		}
		return total;
	}

	public static int GetActiveNum()
	{
		int activeNum = 0;
		// Rebuilds first so the count reflects current player data.
		UpdateCollectList();
		for (int i = 0; i < m_CollectDataList.Count; i++)
		{
			// Counts rows whose needed guns are all unlocked but which are absent from
			// ActiveCollects.
			if (m_CollectDataList[i].state == 3)
			{
				activeNum++;
			}
		}
		return activeNum;
	}

	public static void UpdateCollectList()
	{
		m_CollectDataList.Clear();
		List<int> activeCollects = Global.gPlayerData.ActiveCollects;
		int rowNum = collectConfig.getInstace().RowNum;
		int iMaxLockedGunId = Global.gPlayerData.iMaxLockedGunId;
		for (int i = 1; i <= rowNum; i++)
		{
			collectCell cell = collectConfig.getInstace().getCell(i);
			CollectData collectData = new CollectData();
			// State 2 means locked, 1 means unlocked and active, 3 means unlocked but not yet
			// active.
			int state = 2;
			List<int> needGunIds = CSUtils.Str2IntList(cell.needFish, ',');
			int unlockedNum = 0;
			for (int j = 0; j < needGunIds.Count; j++)
			{
				gunCell cell2 = gunConfig.getInstace().getCell(needGunIds[j]);
				// A gun counts as unlocked when its id is at or below iMaxLockedGunId.
				if (needGunIds[j] <= iMaxLockedGunId)
				{
					unlockedNum++;
				}
			}
			// An empty needFish list gives 0 == 0, so that row counts as fully unlocked.
			if (unlockedNum == needGunIds.Count)
			{
				bool isActive = false;
				for (int k = 0; k < activeCollects.Count; k++)
				{
					if (activeCollects[k] == i)
					{
						isActive = true;
					}
				}
				if (isActive)
				{
					state = 1;
				}
				else
				{
					state = 3;
				}
			}
			collectData.InitData(i, cell, state);
			m_CollectDataList.Add(collectData);
		}
		m_CollectDataList.Sort(new Comparison<CollectData>(comparer));
	}

	private static int comparer(CollectData x, CollectData y)
	{
		if (y.state == x.state)
		{
			return x.id - y.id;
		}
		// Higher state first (3, then 2, then 1), with ties in ascending id.
		return y.state - x.state;
	}
}
