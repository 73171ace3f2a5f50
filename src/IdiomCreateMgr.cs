/*
 * Drives stage flow. StartGame registers the next-stage handler, then either refreshes an existing
 * game page or opens a new one.
 */
using UnityEngine;
public class IdiomCreateMgr
{
	public void Update(float deltaTime)
	{
	}

	public void StartGame()
	{
		GameEvents.common.NextStage = delegate
		{
			NextStage();
		};
		ReStartGame();
	}

	private void NextStage()
	{
		// Records the unlocked stage as passed before the level-clear page is shown.
		Global.gPlayerData.iPassStage = Global.gPlayerData.iUnlockStage;
		PageMgr.ShowPage<UILevelClear>();
	}

	private void ReStartGame()
	{
		ReStartStage();
	}

	private void ReStartStage()
	{
		UIGameLayer page = PageMgr.GetPage<UIGameLayer>();
		// Reuses an open page by resetting its stage text and cells.
		if (page != null)
		{
			page.SetStageText();
			GameEvents.uiEvent.initGameCells();
		}
		else
		{
			PageMgr.ShowPage<UIGameLayer>();
		}
	}
}
