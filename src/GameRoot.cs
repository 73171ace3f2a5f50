/*
 * Acts as the persistent game controller that creates the single GameRoot, loads or creates player
 * data, and keeps both alive across scene loads. Awake prepares the data before Global.Init reads
 * it, and Start then picks the first screen. Each frame it runs deferred actions and counts down
 * the player's timed buffs, firing a UI event when a buff ends. Losing focus, pausing or quitting
 * saves the data. Resuming pushes the offline gun earnings to the UI. Purchase callbacks add
 * diamonds from the shop's table.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using UnityEngine.UI;
using Logger;

public class GameRoot : MonoBehaviour
{
    public PlayerData gPlayerData;
    public bool isUsedData;

    private bool isPause;
    private bool isFocus;

    /// <summary>
    /// Holds the single instance. It is set by the first Awake, or created on demand by Inst, which
    /// adds a new GameObject with this component.
    /// </summary>
    private static GameRoot _Inst;
    public  static GameRoot Inst
    {
        get
        {
            if (_Inst == null)
            {
                GameObject gObj = new GameObject("GameRoot");
                _Inst = gObj.AddComponent<GameRoot>();
            }
            return _Inst;
        }
    }

    private GameObject _rootObject;
    public GameObject RootObject
    {
        get { return _rootObject; }
    }
    
    /// <summary>
    /// Global.Init reads Inst.gPlayerData, so gPlayerData must be assigned before that call, or
    /// Global would keep a null reference.
    /// </summary>
    void Awake()
    {
        if (_Inst == null)
        {
            _Inst = this;
        }
        _rootObject = this.gameObject;
        string playerData = PlayerPrefs.GetString("PlayerData");
        // When isUsedData is false, saved data is ignored and a fresh PlayerData is built every
        // launch, logging the first-enter event each time.
        if (isUsedData && !string.IsNullOrEmpty(playerData))
        {
            gPlayerData = JsonUtility.FromJson<PlayerData>(playerData);
        }
        else
        {
            ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.first_enter_game);
            gPlayerData = new PlayerData();
        }
        ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.enter_game);
        gPlayerData.InitData();

        LogWarp.Log("GameRoot iPlayerLv " + gPlayerData.iPlayerLv);
        LogWarp.Log("GameRoot iMaxLockedGunId " + gPlayerData.iMaxLockedGunId);
        
        _rootObject.AddComponent<TimerMgr>();

        isPause = false;
        isFocus = false;

        Global.Init();

        DontDestroyOnLoad(this.gameObject);
    }
   
    void Start()
    {
        // Only gameScene picks a screen here. New players skip the main menu and go straight into
        // their unlocked stage.
        string curScene = SceneMgr.Inst.CurAcitveSceneName;
        if ("gameScene" == curScene)
        {
            if (Global.gPlayerData.isNewPlayer())
            {
                GameEvents.uiEvent.StartGame(Global.gPlayerData.iUnlockStage);
                return;
            }
            PageMgr.ShowPage<UIMainMenu>();
        }
    }

    private void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }
    
    void Update()
    {
        // The field is cleared before the action runs, so an action that schedules another one
        // keeps it for the next frame instead of having it wiped.
        if (GameEvents.common.NextFrameExecute != null)
        {
            Action action = GameEvents.common.NextFrameExecute;
            GameEvents.common.NextFrameExecute = null;
            action();
        }

        // Each timer counts down in seconds and is clamped to zero once it crosses it, so its
        // event fires exactly once. Example: 0.5 left and a 0.7 frame gives -0.2, which is reset
        // to 0, and the next frame fails the > 0 check.
        if (gPlayerData.iOwnSpeedBuffTime > 0)
        {
            gPlayerData.iOwnSpeedBuffTime -= Time.deltaTime;
            if (gPlayerData.iOwnSpeedBuffTime <= 0f)
            {
                gPlayerData.iOwnSpeedBuffTime = 0;
                GameEvents.uiEvent.RefreshSpeedTime?.Invoke();
            }
        }

        if (gPlayerData.iOwnSpeedBuffTime5 > 0)
        {
            gPlayerData.iOwnSpeedBuffTime5 -= Time.deltaTime;
            if (gPlayerData.iOwnSpeedBuffTime5 <= 0f)
            {
                gPlayerData.iOwnSpeedBuffTime5 = 0;
                GameEvents.uiEvent.RefreshSpeedTime();
                GameEvents.uiEvent.GlodRinEffect.Invoke(false);
            }
        }
        
        GameEvents.common.UpdateEvent?.Invoke(Time.deltaTime);

        // This countdown only reaches zero and raises no event, so readers must poll the value.
        if (gPlayerData.fFreeGetGunTime > 0)
        {
            gPlayerData.fFreeGetGunTime -= Time.deltaTime;
            if (gPlayerData.fFreeGetGunTime <= 0f)
            {
                gPlayerData.fFreeGetGunTime = 0;
            }
        }

        if (gPlayerData.UFOBonusTime > 0)
        {
            gPlayerData.UFOBonusTime -= Time.deltaTime;
            if (gPlayerData.UFOBonusTime <= 0f)
            {
                gPlayerData.UFOBonusTime = 0f;
                GameEvents.uiEvent.UFOBonusTime?.Invoke();
            }
        }
        if (gPlayerData.ShowUFOBonusTime > 0)
        {
            gPlayerData.ShowUFOBonusTime -= Time.deltaTime;
            if (gPlayerData.ShowUFOBonusTime <= 0f)
            {
                gPlayerData.ShowUFOBonusTime = 0f;
                GameEvents.uiEvent.ShowUFOBonusTime?.Invoke();
            }
        }
    }

    void LateUpdate()
    {
        if (GameEvents.common.LateUpdateExecute != null)
        {
            Action action = GameEvents.common.LateUpdateExecute;
            GameEvents.common.LateUpdateExecute = null;
            action();
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// The parameter hides the isFocus field, so this handler never updates the field.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus == true)
        {
            GameEvents.uiEvent.GetAllGunEarnings?.Invoke(PowerUpMgr.getEarningMoneyData());
        }
        else
        {
            gPlayerData.SaveData();
        }
    }
   
    void OnApplicationPause(bool isPause)
    {
        // Resuming clears the guard so the next pause or quit can run RegistNotification again.
        if (isPause == false)
        {
            GameEvents.uiEvent.GetAllGunEarnings?.Invoke(PowerUpMgr.getEarningMoneyData());
            isRegisted = false;
        }
        else
        {
            gPlayerData.SaveData();
            RegistNotification();
        }
    }

    void OnApplicationQuit()
    {
        gPlayerData.SaveData();
        RegistNotification();
    }

    /// <summary>
    /// Guards RegistNotification so that a pause followed by a quit only does the work once per
    /// background period.
    /// </summary>
    bool isRegisted = false;
    void RegistNotification()
    {
        if (isRegisted)
            return;
        isRegisted = true;
        DateTime now = DateTime.Now;
        DateTime tomorrow = now.AddDays(1.0);
        DateTime eightOClock = ((now.Hour < 8) ? new DateTime(now.Year, now.Month, now.Day, 8, 0, 0) : new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 8, 0, 0));
        DateTime nineOClock = ((now.Hour >= 9 || UISignIn.IsSameDay()) ? new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 9, 0, 0) : new DateTime(now.Year, now.Month, now.Day, 9, 0, 0));
    }

    void GetProduct(Dictionary<PayItemType, Product> ShopItems)
    {
        UIDiamondShopMgr.GetInstance().shopDic = ShopItems;
    }

    /// <summary>
    /// The UIMask page is closed whether or not the purchase succeeded, so a failed or cancelled
    /// purchase also unblocks the UI.
    /// </summary>
    private void BuyResult(PayItemType eType, Product product, bool buySuccess)
    {
        if (buySuccess)
        {
            switch (eType)
            {
                case PayItemType.Invail:
                    break;
                case PayItemType.Coin30:
                case PayItemType.Coin180:
                case PayItemType.Coin420:
                case PayItemType.Coin960:
                case PayItemType.Coin2250:
                case PayItemType.Coin5700:
                    // The diamond amount is not on the product. It is looked up from the shop
                    // manager by pack type.
                    gPlayerData.ChangeDiamond(UIDiamondShopMgr.GetInstance().GetDiamondByType(eType));
                    SoundMgr.Inst.PlaySound("ui_get_reward");
                    break;
                case PayItemType.GameVip:
                    break;
            }
            Debug.Log("[内购成功]：" + product.hasReceipt + "   " + product.receipt);
        }
        PageMgr.ClosePage<UIMask>();
    }

    /// <summary>
    /// Credits diamonds for the restored pack type through the same shop lookup, without the type
    /// switch BuyResult uses.
    /// </summary>
    private void Restore(PayItemType eType, Product product)
    {
        gPlayerData.ChangeDiamond(UIDiamondShopMgr.GetInstance().GetDiamondByType(eType));
    }
}
