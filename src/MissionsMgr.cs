/*
 * Keeps the daily and achievement mission lists, built from the missions config and the player's
 * saved Global.gPlayerData.CompleteMissions, and advances their progress. getInstace creates the
 * one instance on first use and builds both lists then; InitMissionList rebuilds them when called
 * again. UpdateGetGunNum and UpdateMissionList raise progress, make a mission claimable (State02)
 * when it reaches its target, save it through UpdateMissionData and resort with comparer, while
 * UpdateDailyList and UpdateAchieveList swap in or drop a changed entry. MissionData is a class
 * and resumed entries are the saved objects themselves, so editing a list entry also edits the
 * saved data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MissionsMgr
{
    //类型
    public enum MissionType{ Daily=1,Achieve=2}
    //状态
    public enum MissionsState{ State01=1,State02,State03}
   //子类型  
   public enum MissionsSubType{SubType01=1,SubType02,SubType03,SubType04,SubType05,SubType06,SubType07,SubType08,SubType09,SubType10,SubType18=18,SubType19}  
    /// <summary>
    /// The one instance, created on first call to getInstace.
    /// </summary>
    private static MissionsMgr _inst;

    /// <summary>
    /// Both lists are rebuilt by InitMissionList and resorted with comparer after every update.
    /// </summary>
    public List<MissionData> DailyDataList;
    public List<MissionData> AchieveDataList;

    /// <summary>
    /// One mission's progress; the same type makes up the player's CompleteMissions.
    /// </summary>
    [Serializable]
    public class MissionData
    {
        /// <summary>
        /// Config row number, passed to getCell to read subtype and complete_condition.
        /// </summary>
        public int index;
        /// <summary>
        /// Config task_id; saved entries are matched on this, not on index.
        /// </summary>
        public int id;
        public MissionType task_type;
        public int CurCompleteNum;//当前完成值
        /// <summary>
        /// State01 while in progress, State02 once claimable, State03 which JudgeMissionIsGet
        /// treats as claimed.
        /// </summary>
        public MissionsState state;  
    }

    /// <summary>
    /// Lists are built only on the first call; later calls return the same instance without
    /// refreshing.
    /// </summary>
    public static MissionsMgr getInstace()
    {
        if(_inst!=null)
        {
            return _inst;
        }

     
          _inst= new MissionsMgr();
        _inst.InitMissionList();
        return _inst;
    }

    /// <summary>
    /// Counts claimable (State02) missions in both lists, the sum of GetDailyDataNum and
    /// GetAchieveDataNum.
    /// </summary>
    public int GetMissionIsGetNum()    //领取状态的任务数
    {
        int num = 0;
        for (int i = 0; i < DailyDataList.Count; i++)
        {
            if (DailyDataList[i].state == MissionsState.State02)
                num++;
        }
        for (int i = 0; i < AchieveDataList.Count; i++)
        {
            if (AchieveDataList[i].state == MissionsState.State02)
                num++;
        }
        return num;
    }


    public int GetDailyDataNum()  //可领取List数
    {
        int num = 0;
        for (int i = 0; i < DailyDataList.Count; i++)
        {
            if (DailyDataList[i].state == MissionsState.State02)
                num++;
        }
        return num;
    }

    public int GetAchieveDataNum()  //可领取List数
    {
        int num = 0;
        for (int i = 0; i < AchieveDataList.Count; i++)
        {
            if (AchieveDataList[i].state == MissionsState.State02)
                num++;
        }
        return num;
    }
    //初始化任务列表
    public void InitMissionList()
    {
        // Rows are read from 1 to RowNum in order; the order matters because achievement tiers are
        // chained through curTypeId.
        int missionNum = Config.missionsConfig.getInstace().RowNum;
        int curMaxGunId = Global.gPlayerData.iMaxLockedGunId;

        DailyDataList = new List<MissionData>();
        AchieveDataList = new List<MissionData>();

        // Days are counted from DateTime.MinValue, so the same date of another month is another day.
        int lastDay = Global.gPlayerData.LastCompleteMissionTime;
        int curday = (System.DateTime.Today - System.DateTime.MinValue).Days;
        int curTypeId = -1;
        for (int i = 1; i <= missionNum; i++)
        {
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(i);
            MissionData mdata = GetMissionsData(cell.task_id);
            if (cell.task_type == (int)MissionType.Daily)   //每日任务
            {
                // On a new day every daily row starts fresh at State01 with zero progress, and
                // UpdateMissionData overwrites the saved entry with the same id, resetting it.
                if (lastDay != curday)
                {
                    MissionData newData = new MissionData();
                    newData.id = cell.task_id;
                    newData.task_type = (MissionType)cell.task_type;
                    newData.index = i;
                    newData.state = MissionsState.State01;
                    DailyDataList.Add(newData);
                    UpdateMissionData(newData);
                   //生成每日任务 
                    curTypeId = cell.task_subtype;
                }
                else
                {
                    //判断已领取并且第二天没有领取的新任务
                    if (mdata != null)
                    {
                        // Same day: a saved unclaimed entry is resumed as it is, an unsaved
                        // unclaimed row gets a fresh entry, and a claimed one stays out.
                        DailyDataList.Add(mdata);
                        curTypeId = cell.task_subtype;
                    }
                    else if (JudgeMissionIsGet(cell.task_id) == false)
                    {
                        MissionData newData = new MissionData();
                        newData.id = cell.task_id;
                        newData.task_type = (MissionType)cell.task_type;
                        newData.index = i;
                        newData.state = MissionsState.State01;
                        DailyDataList.Add(newData);
                      
                        curTypeId = cell.task_subtype;
                    }
                }
            }
            else    //成就任务
            {
                // Any task_type other than Daily lands here; an achievement appears only once
                // accept_level is at or below the highest unlocked gun id.
                if (cell.accept_level <= curMaxGunId)
                {
                    if (mdata != null)
                    {
                        AchieveDataList.Add(mdata);
                        curTypeId = cell.task_subtype;
                    }
                    else if (JudgeMissionIsGet(cell.task_id) == false)  //只添加未领取的任务
                    {
                        //计算前面是否已经领取，默认是同个id不同等级的任务
                       
                        //取消同类型相加  而是继承进度
                        int curSubtype = curTypeId;
                        // curTypeId is the subtype of the last row, daily ones included, that was
                        // resumed or not yet claimed; claimed and locked rows leave it as it is.
                        // So for tiers A (claimed), B and C of one subtype after a row of another
                        // subtype, B is added and C waits.
                        if (curSubtype == -1)   //第一个同类任务
                        {
                            MissionData data = new MissionData();
                            data.index = i;
                            data.id = cell.task_id;
                            data.task_type = (MissionType)cell.task_type;    // 日常或者成就任务
                            data.state = MissionsState.State01;
                            // A new tier starts from the saved progress of the same id or subtype
                            // instead of zero.
                            data.CurCompleteNum = GetMissionSubTypeCompleteNum(data);
                            AchieveDataList.Add(data);
                        }
                        else if (cell.task_subtype != curSubtype)
                        {
                            MissionData data = new MissionData();
                            data.index = i;
                            data.id = cell.task_id;
                            data.task_type = (MissionType)cell.task_type;    // 日常或者成就任务
                            data.state = MissionsState.State01;
                            data.CurCompleteNum = GetMissionSubTypeCompleteNum(data);
                            AchieveDataList.Add(data);

                        }
                        curTypeId = cell.task_subtype;
                    }
                }
            }
        }
        //添加比较函数
        DailyDataList.Sort(comparer);
        AchieveDataList.Sort(comparer);
    }

    //任务比较
    private int comparer(MissionData x, MissionData y)
    {
        // Target is the second '|' field of complete_condition; missions sort by progress over
        // target, highest first, then by ascending id. 3 of 10 (0.3) sorts after 1 of 2 (0.5), and
        // a mission capped at its target has ratio 1, ahead of any unfinished one.
        float targetX = float.Parse(Config.missionsConfig.getInstace().getCell(x.index).complete_condition.Split('|')[1]);
        float targetY = float.Parse(Config.missionsConfig.getInstace().getCell(y.index).complete_condition.Split('|')[1]);
        float ratioX = x.CurCompleteNum / targetX;
        float ratioY = y.CurCompleteNum / targetY;
        if (ratioX != ratioY)
        {
            if (ratioX > ratioY)
                return -1;
            else
                return 1;
        }
        return x.id - y.id;
    }


    //每日任务交换
    public void UpdateDailyList(MissionData data)
    {
        // The entry with the same id is removed if data is State03, otherwise replaced by data;
        // the break stops at the first match, so removal never shifts the loop. With no match only
        // the resort happens.
        for (int i = 0; i < DailyDataList.Count; i++)
        {
            if (DailyDataList[i].id == data.id)
            {
                //物品刷新
               
                if (data.state == MissionsState.State03)
                {
                    DailyDataList.Remove(DailyDataList[i]);
                }
                else
                {
                    DailyDataList[i] = data;
                }
                break;
            }
        }
        
        DailyDataList.Sort(comparer);
    }


    //成就任务交换
    public void UpdateAchieveList(MissionData data)
    {
        // Same swap-or-remove rule as UpdateDailyList, for achievements.
        for (int i = 0; i < AchieveDataList.Count; i++)
        {
            if (AchieveDataList[i].id == data.id)
            {
                //物品刷新
                if (data.state == MissionsState.State03)
                {
                    AchieveDataList.Remove(AchieveDataList[i]);
                }
                else
                {
                    AchieveDataList[i] = data;
                }
                
                break;
            }
        }
        AchieveDataList.Sort(comparer);
    }

    //更改解锁枪数量
    public void UpdateGetGunNum(int gunId)
    {
        //每日任务
        for (int a = 0; a < DailyDataList.Count; a++)
        {
            MissionData data = DailyDataList[a];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(data.index);
            // Subtypes 3 to 19 count gun unlocks; complete_condition holds the minimum gun id,
            // then the target count.
            if (cell.task_subtype >= (int)MissionsSubType.SubType03 && cell.task_subtype <= (int)MissionsSubType.SubType19)
            {
                int minGunId = int.Parse(cell.complete_condition.Split('|')[0]);
                int targetNum = int.Parse(cell.complete_condition.Split('|')[1]);
                
                // Each unlock at or above the minimum adds one: with condition 5|3 and progress 2,
                // unlocking gun 6 makes 3, capped at 3 and claimable, while gun 4 changes nothing.
                if (gunId >= minGunId)
                {
                    data.CurCompleteNum++;
                    if (data.CurCompleteNum >= targetNum)
                    {
                        // A State03 mission is neither capped nor made claimable again.
                        if (data.state != MissionsState.State03)
                        {
                            data.CurCompleteNum = targetNum;
                            data.state = MissionsState.State02;   // 可领取
                            GameEvents.uiEvent.RefreshMissionRedDot();
                        }
                       
                    }
                    DailyDataList[a] = data;
                    // Writes the change into the player's saved missions.
                    UpdateMissionData(data);
                }
            }
        }
        DailyDataList.Sort(comparer);
        //成就任务
        for (int a = 0; a < AchieveDataList.Count; a++)
        {
            MissionData data = AchieveDataList[a];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(data.index);
            if (cell.task_subtype >= (int)MissionsSubType.SubType03 && cell.task_subtype <= (int)MissionsSubType.SubType19)
            {
                int minGunId = int.Parse(cell.complete_condition.Split('|')[0]);
                int targetNum = int.Parse(cell.complete_condition.Split('|')[1]);
               
                if (gunId >= minGunId)
                {
                    data.CurCompleteNum++;
                    if (data.CurCompleteNum >= targetNum)
                    {
                        if (data.state != MissionsState.State03)
                        {
                            data.CurCompleteNum = targetNum;
                            data.state = MissionsState.State02;   // 可领取
                            GameEvents.uiEvent.RefreshMissionRedDot();
                        }
                    }
                    AchieveDataList[a] = data;
                    UpdateMissionData(data);
                }
            }
        }
        AchieveDataList.Sort(comparer);
        // The collection list and red dot are refreshed even when no mission changed.
        CollectMgr.UpdateCollectList();
        //任务红点提示
        GameEvents.uiEvent.RefreshMissionRedDot();

    }

    //更改其他类型解锁任务状态
    public void UpdateMissionList(int id)
    {
        //每日任务
        for (int a = 0; a < DailyDataList.Count; a++)
        {
            MissionData data = DailyDataList[a];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(data.index);
            if (data.id == id)
            {
                // Only subtypes 1 and 2 advance here, and only for the matching id, by one toward
                // the second complete_condition field with the same capping as UpdateGetGunNum;
                // the red dot is refreshed only when a mission turns claimable.
                if (cell.task_subtype == (int)MissionsSubType.SubType01 || cell.task_subtype == (int)MissionsSubType.SubType02)
                {
                    data.CurCompleteNum++;
                    int targetNum = int.Parse(cell.complete_condition.Split('|')[1]);
                 
                    if (data.CurCompleteNum >= targetNum)
                    {
                        if (data.state != MissionsState.State03)
                        {
                            data.CurCompleteNum = targetNum;
                            data.state = MissionsState.State02;   // 可领取
                            GameEvents.uiEvent.RefreshMissionRedDot();
                        }
                    }
                    DailyDataList[a] = data;
                    UpdateMissionData(data);
                }
            }
        }
        DailyDataList.Sort(comparer);
        //成就任务
        for (int a = 0; a < AchieveDataList.Count; a++)
        {
            MissionData data = AchieveDataList[a];
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(data.index);
            if (data.id == id)
            {
                if (cell.task_subtype == (int)MissionsSubType.SubType01 || cell.task_subtype == (int)MissionsSubType.SubType02)
                {
                    data.CurCompleteNum++;
                    int targetNum = int.Parse(cell.complete_condition.Split('|')[1]);
                    
                    if (data.CurCompleteNum >= targetNum)
                    {
                        if (data.state != MissionsState.State03)
                        {
                            data.CurCompleteNum = targetNum;
                            data.state = MissionsState.State02;   // 可领取
                            GameEvents.uiEvent.RefreshMissionRedDot();
                        }
                    }
                    AchieveDataList[a] = data;
                    UpdateMissionData(data);
                }
            }
        }
        AchieveDataList.Sort(comparer);

    }


    /// <summary>
    /// Returns the progress of the last saved entry with the same id or subtype as data, or 0 when
    /// nothing is saved; a saved tier at 40 makes the next tier of that subtype start at 40.
    /// </summary>
    public int GetMissionSubTypeCompleteNum(MissionData data)
    {
        List<MissionData> completeMissions = Global.gPlayerData.CompleteMissions;
       if(completeMissions == null || completeMissions.Count==0)
        {
            return 0;
        }

        int curCompleteNum = 0;
        Config.missionsCell curCell = Config.missionsConfig.getInstace().getCell(data.index);
        for (int i = 0; i < completeMissions.Count; i++)
        {
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(completeMissions[i].index);
            if (completeMissions[i].id == data.id || curCell.task_subtype == cell.task_subtype)
            {
                curCompleteNum = completeMissions[i].CurCompleteNum;
            }
        }
        return curCompleteNum;
    }

    /// <summary>
    /// Does nothing when the saved list is null; otherwise replaces every saved entry with the same
    /// id by data, or appends data when none matches, so the saved list holds the same object as
    /// the mission list.
    /// </summary>
    public void UpdateMissionData(MissionData data)
    {
       List<MissionData> completeMissions = Global.gPlayerData.CompleteMissions;
        if (completeMissions == null)
            return;
        if (completeMissions.Count == 0)
        {
            completeMissions.Add(data);
            return;
        }
        bool replaced = false;
        Config.missionsCell curCell = Config.missionsConfig.getInstace().getCell(data.index);
        for (int i = 0; i < completeMissions.Count; i++)
        {
            Config.missionsCell cell = Config.missionsConfig.getInstace().getCell(completeMissions[i].index);
            if (completeMissions[i].id == data.id )
            {
                completeMissions[i] = data;
                replaced = true;
            }
        }
        if (replaced == false)
        {            
            completeMissions.Add(data);
        }
    }

    /// <summary>
    /// 根据ID返回任务数
    /// </summary>
    /// <returns>MissionData</returns>
    /// <param name="id">Identifier.</param>
    private MissionData GetMissionsData(int id)
    {
        // Returns the first saved entry with this id that is not State03, or null; InitMissionList
        // resumes such entries directly.
        List<MissionData> completeMissions = Global.gPlayerData.CompleteMissions;
        if (completeMissions != null)
        {
            for (int i = 0; i < completeMissions.Count; i++)
            {
                if (completeMissions[i].id == id && completeMissions[i].state != MissionsState.State03)
                {
                    return completeMissions[i];
                }
            }
        }
        return null;     
    }


    /// <summary>
    /// 判断任务是否已经领取
    /// </summary>
    /// <returns><c>true</c>, if is get was judged, <c>false</c> otherwise.</returns>
    /// <param name="id">Identifier.</param>
    private bool JudgeMissionIsGet(int id)
    {
        // Only the first saved entry with this id decides: true when it is State03. A null or
        // empty saved list, or no entry with the id, means not claimed.
        List<MissionData> completeMissions = Global.gPlayerData.CompleteMissions;
        if (completeMissions == null)
            return false;
        if (completeMissions.Count == 0)
            return false;
        for (int i = 0; i < completeMissions.Count; i++)
        {
            MissionData mdata = completeMissions[i];
            if (mdata.id == id)
            {
                return mdata.state == MissionsState.State03;
            } 
        }
        return false;
    }

}
