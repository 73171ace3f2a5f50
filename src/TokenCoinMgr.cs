/*
 * Builds, once per instance, the list of token coins from the equipment config and classifies each
 * coin against the player's activated ids. getInstance creates the instance and runs
 * InitTokenCoinList, which resets both collections and calls InitData. InitData groups the config
 * rows by equip_type, sorts each group by level, and walks each group with GetTokenCoinState,
 * which carries the highest activated level forward so that the next level becomes Current.
 * GetTokenDataAddBuffValue and UpdateTokenCoinData read and change
 * Global.gPlayerData.ActiveTokenBuffs directly, and updating it does not reclassify
 * m_TokenCoinDataList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 代币管理类
/// </summary>
public class TokenCoinMgr 
{
    /// <summary>
    /// 全部代币数据列表
    /// </summary>
    public List<TokenCoinData> m_TokenCoinDataList;
    /// <summary>
    /// 当前代币所有配置数据（按类型划分）
    /// </summary>
    private Dictionary<TokenCoinType, List<Config.EquipmentInfoCell>> m_CurTokenCoinCellDic;


    /// <summary>
    /// Set only inside getInstance, on its first call.
    /// </summary>
    private static TokenCoinMgr _inst;
    /// <summary>
    /// Replaces both collections rather than appending to them, so calling it again rebuilds from
    /// the current player data.
    /// </summary>
    public void InitTokenCoinList()
    {
        m_TokenCoinDataList = new List<TokenCoinData>();
        m_CurTokenCoinCellDic = new Dictionary<TokenCoinType, List<Config.EquipmentInfoCell>>();
        InitData();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        //拿到代币全部数量
        int tokenCoinCount = Config.EquipmentInfoConfig.getInstace().RowNum;
        List<TokenCoinData> activatedTokenCoinDatas = new List<TokenCoinData>();
        List<TokenCoinData> currentTokenCoinDatas = new List<TokenCoinData>();
        List<TokenCoinData> lockTokenCoinDatas = new List<TokenCoinData>();

        // Rows are fetched by ids 1 through RowNum, so the loop relies on config ids being
        // contiguous from 1.
        for (int i = 1; i <= tokenCoinCount; i++)
        {
            //拿到每个代币数据
            Config.EquipmentInfoCell cell = Config.EquipmentInfoConfig.getInstace().getCell(i);
            TokenCoinType type = (TokenCoinType)cell.equip_type;
            if (!m_CurTokenCoinCellDic.ContainsKey(type))
            {
                List<Config.EquipmentInfoCell> cells = new List<Config.EquipmentInfoCell>();
                m_CurTokenCoinCellDic[type] = cells;
            }
            m_CurTokenCoinCellDic[type].Add(cell);
        }

        foreach (var type in m_CurTokenCoinCellDic.Keys)
        {
            List<Config.EquipmentInfoCell> cells = m_CurTokenCoinCellDic[type];
            //1.对当前的数据进行排序 在把数据加到数据列表里面
            cells.Sort(comparer);
            // Reset for each type; 0 means nothing is activated yet, so a level-1 cell becomes
            // Current. Example: with levels 1, 2 and 3 and ids for 1 and 2 activated, the results
            // are Activated, Activated, then Current for level 3.
            int curLv = 0;//当前同类型对应的级别
            foreach (var cell in cells)
            {
                TokenCoinState tokenCoinState = GetTokenCoinState(cell,cell.equip_id,type,ref curLv);
                TokenCoinData data = new TokenCoinData(cell.equip_id,cell,type,tokenCoinState);
                //根据状态去进行分类并且加入到数据总表里面
                switch (tokenCoinState)
                {
                    case TokenCoinState.Activated:
                        activatedTokenCoinDatas.Add(data);

                        break;
                    case TokenCoinState.Current:
                        currentTokenCoinDatas.Add(data);

                        break;
                    case TokenCoinState.Lock:
                        lockTokenCoinDatas.Add(data);

                        break;
                }
            }
        }

        // The order of these three calls sets the final list order: Current, then Activated, then
        // Locked, each still grouped by type and level.
        m_TokenCoinDataList.AddRange(currentTokenCoinDatas);
        m_TokenCoinDataList.AddRange(activatedTokenCoinDatas);
        m_TokenCoinDataList.AddRange(lockTokenCoinDatas);
    }
    /// <summary>
    /// 获取ID数据根据类型获取对应加成值
    /// 游戏数据玩家激活的Buff列表
    /// 根据值配置表里面EquipType对应的类型 获取 ActiveTokenBuffs 玩家激活的代币对应的加成值
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetTokenDataAddBuffValue(TokenCoinType type)
    {
        // Sums equip_value over every activated id whose config type matches; for example,
        // activated values 0.05 and 0.1 give 0.15, and no match gives 0.
        List<int> activeTokenBuffs = Global.gPlayerData.ActiveTokenBuffs;
        float buffValue =0;
        //拿到玩家当前激活的类型对应的值
        for (int i = 0; i < activeTokenBuffs.Count; i++)
        {
           Config.EquipmentInfoCell equipmentInfoCell =  Config.EquipmentInfoConfig.getInstace().getCell(activeTokenBuffs[i]);
            if(equipmentInfoCell.equip_type == (int)type)
            {
                buffValue += equipmentInfoCell.equip_value;
            }
        }
        return buffValue;

    }

    /// <summary>
    /// 激活代币需要更新玩家拥有的Buff数据
    /// </summary>
    /// <param name="data"></param>
    public void UpdateTokenCoinData(TokenCoinData data)
    {
        // Adds the id only when it is absent, so the list holds no duplicates; a null list leaves
        // everything unchanged.
        List<int> activeTokenBuffs = Global.gPlayerData.ActiveTokenBuffs;
        if (activeTokenBuffs == null)
        {
            return ;
        }

        if (activeTokenBuffs.Count == 0)
        {
            activeTokenBuffs.Add(data.id);
        }
        else
        {
            if (!activeTokenBuffs.Contains(data.id))
            {
                activeTokenBuffs.Add(data.id);
            }
        }
        
    }




    /// <summary>
    /// 获取当前代币的状态
    /// strict TokenCoinState
    /// {
    ///     Activated=0#已激活
    ///     Current=1#当前
    ///     Lock=2#锁定
    ///  }
    /// </summary>
    /// <param name="id"></param>
    /// <param name="curType"></param>
    /// <param name="curLv"></param>
    /// <returns></returns>
    private TokenCoinState GetTokenCoinState(Config.EquipmentInfoCell cell, int id,TokenCoinType curType,ref int curLv)
    {
        // Starts as Lock, so any cell that matches no rule below stays locked.
        TokenCoinState tokenCoinState = TokenCoinState.Lock;
        if (Global.gPlayerData.ActiveTokenBuffs.Contains(id))
        {
             tokenCoinState = TokenCoinState.Activated;
            curLv = cell.equip_level;
            
        }
        else
        {
            // A cell that is not activated is Current only when its level is exactly one above the
            // last activated level seen in its type and that level exists; a gap in levels leaves
            // the later cells locked.
            int nextLv = curLv+1;
            if (IsHaveNext(nextLv,curType))
            {
                if (cell.equip_level == nextLv)
                {
                    tokenCoinState = TokenCoinState.Current;
                }   
            }
            else
            {
                tokenCoinState = TokenCoinState.Lock;
            }
        }
       
        return tokenCoinState;
    }
    /// <summary>
    /// 该类型是否存在下一级
    /// </summary>
    /// <param name="nextLv"></param>
    /// <param name="curType"></param>
    /// <returns></returns>
    private bool IsHaveNext(int nextLv,TokenCoinType curType)
    {
        // Linear scan of the type's cells; InitData only passes types that are already keys, so
        // the lookup finds its entry.
        List<Config.EquipmentInfoCell> cells = m_CurTokenCoinCellDic[curType];
        bool isHaveNext = false;
        foreach (var cell in cells)
        {
            if (cell.equip_level == nextLv)
            {
                isHaveNext = true;
            }
        }
        return isHaveNext;
    }
    /// <summary>
    /// 代币排序规则(按等级排序)
    /// </summary>
    /// <param name="cell1"></param>
    /// <param name="cell2"></param>
    /// <returns></returns>
    private int comparer(Config.EquipmentInfoCell cell1, Config.EquipmentInfoCell cell2)
    {
        // Subtracting the levels orders the cells by ascending level.
        return cell1.equip_level - cell2.equip_level;
    }
    public static TokenCoinMgr getInstance()
    {
        if(_inst != null)
        {
            return _inst;
        }
        _inst = new TokenCoinMgr();
        _inst.InitTokenCoinList();
        return _inst;
    }
}
