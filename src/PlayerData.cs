/*
 * Holds the persistent player state: currencies, gun slots, missions, collections, stamina
 * (physical), guide progress, and wife and child records. SaveData serializes it to JSON under the
 * PlayerPrefs key "PlayerData". Methods that change diamonds, money or stamina then raise
 * GameEvents.uiEvent callbacks so the UI shows the new values. Stamina regenerates one point per
 * GameDefine.IntervalTime seconds counted from lastRecoverTime, a clock that setPhysicalNum,
 * reducePhysical and physicalUpdate all share. Wife and child records are created on the first add
 * and after that only counted, with one timestamp stored per add.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One wife or child record: its id, how many times it was added, and the CSUtils.GetTimestamp
/// value of each add.
/// </summary>
[Serializable]
public class WifeChildInfo
{
    public int id;
    public int count;
    public List<long> addTimes;
}
[Serializable]
public class PlayerData
{
    public float iOwnSpeedBuffTime;
    public float iOwnSpeedBuffTime5;
    public float fFreeGetGunTime;
    public int FreeGetCoinNum;
    public int FreeGetCoinTime;
    public int SpinRewardNum;
    public long NextSpinResetTime;
    public long LastFreeUpgrade;
    public float ShowUFOBonusTime;
    public float UFOBonusTime;
    public int iUFOFreeGuns;
    public int iPlayerExp;
    public int iPassStage;
    /// <summary>
    /// Time in seconds of the last stamina regeneration step; while it is 0, setPhysicalNum and
    /// physicalUpdate add nothing.
    /// </summary>
    public int lastRecoverTime;
    public int slotMoney;
    public int slotNum;
    public int judgeLevel;
    public int triggerMarryId;
    public int triggerBirthId;
    public Game.StageData curStage;
    public int iOwnDiamond;
    public int iOwnCoin;
    public int signInTimeDay;

    public List<int> curItemGunId = new List<int>();
    /// <summary>
    /// One counter per gun config row, sized when the object is constructed.
    /// </summary>
    public int[] buyGunsNum = new int[Config.gunConfig.getInstace().RowNum];
    /// <summary>
    /// New players start with 20000, through the int conversion.
    /// </summary>
    public MoneyData nOwnMoney = 20000;
    public int iCurUsedGunId = 1;
    public int iMaxLockedGunId = 1;
    public List<MissionsMgr.MissionData> CompleteMissions = new List<MissionsMgr.MissionData>();
    /// <summary>
    /// A whole-day count since DateTime.MinValue, so days compare as plain integers.
    /// </summary>
    public int LastCompleteMissionTime = (DateTime.Today - DateTime.MinValue).Days;
    /// <summary>
    /// The config row counts set only the initial capacity; both lists start empty.
    /// </summary>
    public List<int> ActiveCollects = new List<int>(Config.collectConfig.getInstace().RowNum);
    public List<int> ActiveTokenBuffs = new List<int>(Config.EquipmentInfoConfig.getInstace().RowNum);
    public int[] PowerUpNum = new int[Config.gunpowerupConfig.getInstace().RowNum];
    public int iPlayerLv = 1;
    public int iUnlockStage = 1;
    public int physical = 10;
    public int freeTipsNum = 1;
    /// <summary>
    /// A value of 1 makes InitData place the starting guns.
    /// </summary>
    public int guideStep = 1;
    public List<WifeChildInfo> wife = new List<WifeChildInfo>();
    public List<WifeChildInfo> children = new List<WifeChildInfo>();

    public int iGuideId = 1;
    public int signInDays = 1;
    public int lastAutoSign = -1;

    public bool isFirstView = true;
    public bool isPlaySound = true;
    public bool isShake = true;

    /// <summary>
    /// Stored in DateTime ticks. It is a public field so JsonUtility serializes it, since
    /// JsonUtility skips properties.
    /// </summary>
    public long _LastOffLineTime = DateTime.Now.Ticks;
    public long LastOffLineTime
    {
        get
        {
            return _LastOffLineTime;
        }
        set
        {
            _LastOffLineTime = value;
            Debug.Log("LastOffLineTime" + value);
        }
    }
    /// <summary>
    /// True when the balance covers consumeDiamond, an exact match included.
    /// </summary>
    public bool JudgeDiamondIsFull(int consumeDiamond)
    {
        return iOwnDiamond >= consumeDiamond;
    }

    
    /// <summary>
    /// Adds a signed amount with no lower bound, then sends the new balance text to the UI.
    /// </summary>
    public void ChangeDiamond(int diamond)
    {
       
        iOwnDiamond += diamond;
        

        GameEvents.uiEvent.RefreshDiamondText(iOwnDiamond.ToString());
    }

    /// <summary>
    /// Deducts only when the player can afford it. Otherwise nothing changes, and the player sees a
    /// prompt on Android or when the diamond shop is disabled, or the diamond shop page opens on
    /// other platforms.
    /// </summary>
    public void ConsumeDiamond(int consumeDiamond)
    {
      
        
            if (iOwnDiamond >= consumeDiamond)
            {
                iOwnDiamond -= consumeDiamond;

                if (iOwnDiamond <= 0)
                {
                    iOwnDiamond = 0;
                }
            
                GameEvents.uiEvent.RefreshDiamondText(iOwnDiamond.ToString());

            }
            else
            {
                if (Application.platform == RuntimePlatform.Android || !GameDefine.EnableDiamondShop)
                {
                    UIRoot.CreatePromptText("UIPrefab/titleText", "钻石不足！");
                }
                else
                {
                    PageMgr.ShowPage<UIDiamondShop>();
                }

            }
        
     

    }

    /// <summary>
    /// Adds the signed amount and reports the old balance and c; this and ChangeMoney2 differ only
    /// in the bool passed to RefreshOwnMoneyText.
    /// </summary>
    public void ChangeMoney(MoneyData c)
    {
        MoneyData oldMoney = nOwnMoney;
        nOwnMoney += c;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, c, true);
    }

    public void ChangeMoney2(MoneyData c)
    {
        MoneyData oldMoney = nOwnMoney;

        nOwnMoney += c;

        
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, c, false);
    }

    /// <summary>
    /// No balance check, so the money can go negative. The UI receives the amount as a negative
    /// delta; delta is always negative because Value has no sign.
    /// </summary>
    public void ConsumeMoney(MoneyData c)
    {
        MoneyData oldMoney = nOwnMoney;
        MoneyData delta = "-" + c.Value;
        nOwnMoney -= c;
        GameEvents.uiEvent.RefreshOwnMoneyText(oldMoney, delta, true);
    }

    /// <summary>
    /// num_ may be negative. With isLimit_ the result is capped at GameDefine.MaxEnergyValue;
    /// without it, stamina can rise past the cap.
    /// </summary>
    public void addPhysical(int num_, bool isLimit_)
    {
        physical += num_;
        if (isLimit_)
            physical = Math.Min(physical, GameDefine.MaxEnergyValue);
        if (GameEvents.uiEvent.RefreshPhysicalText != null)
            GameEvents.uiEvent.RefreshPhysicalText();
    }

    /// <summary>
    /// Credits regenerated stamina first, then spends one point, and returns false with nothing
    /// changed when none is left. Spending from a full bar starts the regeneration clock now,
    /// because setPhysicalNum does not move lastRecoverTime while full, so time spent full is never
    /// credited.
    /// </summary>
    public bool reducePhysical()
    {
        int set_num = setPhysicalNum();

        if (set_num > 0)
        {
            if (set_num == GameDefine.MaxEnergyValue)
            {
                lastRecoverTime = (int)System.Math.Floor(CSUtils.GetTimestamp() / 1000d);
            }

            physical--;
            if (GameEvents.uiEvent.RefreshPhysicalText != null)
                GameEvents.uiEvent.RefreshPhysicalText();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Credits the whole intervals passed since lastRecoverTime and keeps the remainder for next
    /// time. With an interval of 300 and diff_ of 700, it adds 2 points and sets lastRecoverTime to
    /// now minus 100, so the next point comes 200 seconds later. Reaching the cap throws the
    /// remainder away. A diff_ equal to the interval credits nothing.
    /// </summary>
    public int setPhysicalNum()
    {
        // Divides the CSUtils timestamp by 1000, as every stamina time here does, so cur_t and
        // lastRecoverTime share units.
        int cur_t = (int)(CSUtils.GetTimestamp() / 1000);
        int interval_t = GameDefine.IntervalTime;

        int diff_ = cur_t - lastRecoverTime;

        if (lastRecoverTime > 0 && physical < GameDefine.MaxEnergyValue && diff_ > interval_t)
        {
            int newPhysical = (int)System.Math.Floor((diff_ * 1f) / (interval_t * 1f));
            physical += newPhysical;

            if (physical < GameDefine.MaxEnergyValue)
            {
                lastRecoverTime = cur_t - diff_ % interval_t;
            }
            else
                physical = GameDefine.MaxEnergyValue;
        }

        return physical;
    }

    /// <summary>
    /// Returns the seconds left until the next point, or 0 when full or when the clock is unset.
    /// Once the wait runs out, it adds one point and restarts the clock at now, and returns a value
    /// of 0 or less for that tick. For example, an interval of 300 with 310 seconds elapsed returns
    /// -10 and adds a point.
    /// </summary>
    public int physicalUpdate()
    {
        int cur_t = (int)(CSUtils.GetTimestamp() / 1000L);
        int interval_t = GameDefine.IntervalTime;

        int time_ = 0;

        if (physical < GameDefine.MaxEnergyValue && lastRecoverTime > 0)
        {
            time_ = (int)System.Math.Ceiling(interval_t * 1f - (cur_t - lastRecoverTime) * 1f);
            if (time_ <= 0)
            {
                lastRecoverTime = (int)System.Math.Floor(CSUtils.GetTimestamp() / 1000d);
                physical++;
            }
        }
        return time_;
    }

    /// <summary>
    /// The player counts as new until a stage is passed.
    /// </summary>
    public bool isNewPlayer()
    {
        return iPassStage == 0;
    }

    public void buyStage()
    {
        iUnlockStage += 1;
    }




    /// <summary>
    /// Fills curItemGunId with GameDefine.Merge_Total_Num empty slots only when the list is empty,
    /// so loaded slots are kept. While guideStep is 1, the first three slots are set to gun 1,
    /// which needs at least three slots.
    /// </summary>
    public void InitData()
    {
        if (curItemGunId.Count==0)
        {
            for (int i = 0; i < GameDefine.Merge_Total_Num; i++)
            {
                curItemGunId.Add(0);
            }
        }
        if(guideStep == 1)
        {
            curItemGunId[0] = 1;
            curItemGunId[1] = 1;
            curItemGunId[2] = 1;
        }
        
        

    }


    /// <summary>
    /// Does nothing in the scene named editorScene. Otherwise it stamps LastOffLineTime with the
    /// current ticks before serializing, so the saved JSON records when it was saved.
    /// </summary>
    public void SaveData()
    {
        String _sceneName = SceneMgr.Inst.CurAcitveSceneName;

        if ("editorScene" == _sceneName)
            return;

        LastOffLineTime = System.DateTime.Now.Ticks;

        String _playerData = JsonUtility.ToJson(this);
        PlayerPrefs.SetString("PlayerData", _playerData);
    }

    /// <summary>
    /// Returns null both for an id MarryUtils rejects and for a valid wife not yet added. The
    /// linear scan returns the first match.
    /// </summary>
    public WifeChildInfo getMarryWifeInfo(int id)
    {
        if (!MarryUtils.isValidWife(id)) {
            return null;
        }

        WifeChildInfo info_ = null;
        for (int i = 0; i < wife.Count; i++) {
            WifeChildInfo item_ = wife[i];
            if (item_.id == id) {
                info_ = item_;
                break;
            }
        }
        return info_;
    }

    /// <summary>
    /// Ignores invalid ids. The first add creates the record with count 0, so every call, the first
    /// included, raises count by one and stores one timestamp.
    /// </summary>
    public void addWife(int id)
    {
        if (!MarryUtils.isValidWife(id)) {
            return;
        }

        WifeChildInfo info = getMarryWifeInfo(id);
        if (info == null) {
            info = new WifeChildInfo();
            info.id = id;
            info.count = 0;
            info.addTimes = new List<Int64>();
            wife.Add(info);
        }

        info.count += 1;
        info.addTimes.Add( CSUtils.GetTimestamp());
    }

    /// <summary>
    /// Works the same way as getMarryWifeInfo, for children, with ids checked by BirthUtils.
    /// </summary>
    public WifeChildInfo getChildInfo(int id)
    {
        if (!BirthUtils.isValidChild(id)) {
            return null;
        }

        WifeChildInfo info_ = null;
        for (int i = 0; i < children.Count; i++) {
            WifeChildInfo item_ = children[i];
            if (item_.id == id) {
                info_ = item_;
                break;
            }
        }
        return info_;
    }

    /// <summary>
    /// Works the same way as addWife, for the children list.
    /// </summary>
    public void addChild(int id)
    {
        if (!BirthUtils.isValidChild(id))
        {
            return;
        }

        WifeChildInfo info = getChildInfo(id);
        if (info == null)
        {
            info = new WifeChildInfo();
            info.id = id;
            info.count = 0;
            info.addTimes = new List<Int64>();
            children.Add(info);
        }

        info.count += 1;
        info.addTimes.Add(CSUtils.GetTimestamp());
    }


    /// <summary>
    /// Ignores zero and negative levels and keeps the previous value.
    /// </summary>
    public void setJudgeLevel(int lv_)
    {
        if (lv_ > 0)
        {
            judgeLevel = lv_;
        }
    }

    /// <summary>
    /// The guide counts as running while guideStep is below 10000.
    /// </summary>
    public bool getIsGuide()
    {
        return guideStep < 10000;
    }

    public bool getIsGuideSetp(int step_)
    {
        return guideStep == step_;
    }

    /// <summary>
    /// Each speed buff is active while its remaining time is positive; nothing in this class counts
    /// that time down.
    /// </summary>
    public bool isSpeedUpTime
    {
        get
        {
            return iOwnSpeedBuffTime > 0.0f;
        }
    }

    public bool isSpeedUpTime5
    {
        get
        {
            return iOwnSpeedBuffTime5 > 0.0f;
        }
    }

    /// <summary>
    /// Adds the collection buff for the given type to a token buff and a power-up buff. Type 1 adds
    /// the Discount token and PowerUp01, and type 2 adds Profit and PowerUp02. Any other type gets
    /// no token buff but still gets PowerUp02 through the else branch.
    /// </summary>
    public float GetTotalBuffValue(int type)
    {
        float result = 0;
        result += CollectMgr.GetCollectAddBuffValue(type);
        switch (type)
        {
            case 1:
                {
                    result += TokenCoinMgr.getInstance().GetTokenDataAddBuffValue(TokenCoinType.Discount);
                }
                break;
            case 2:
                {
                    result += TokenCoinMgr.getInstance().GetTokenDataAddBuffValue(TokenCoinType.Profit);
                }
                break;
        }

        if(type == 1)
        {
            result += PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp01);
        }
        else
        {
            result += PowerUpMgr.GetPowerUpBuff(PowerUpMgr.PowerUpEnum.PowerUp02);
        }

        return result;
    }
}
