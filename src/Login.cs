/*
 * Startup behaviour that sends loading analytics events, initialises third-party services, opens
 * the loading page and keeps its object alive across scene loads.
 */
using UnityEngine;
public class Login : MonoBehaviour
{
	private void Start()
	{
		// An empty or missing saved "PlayerData" string marks a first launch, which sends an extra
		// event before the regular one.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerData")))
		{
			ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.first_start_loading);
		}
		ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.start_loading);
		InitThridPart();
		PageMgr.ShowPage<UILoading>();
		Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
	}

	private void InitThridPart()
	{
		// ThirdPartAds is initialised only on the iPhone player.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			 ThirdPartAds.Init(base.transform);
		}
		ThirdPartEventTool.Init(base.transform);
		ThirdPartTTAds.Init(base.transform);
		TalkingDataGA.Init();
	}
}
