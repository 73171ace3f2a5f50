using UnityEngine;

/// <summary>
/// 代币数据类
/// </summary>
public class TokenCoinData
{
    /// <summary>
    /// 代币Id
    /// </summary>
    public int id;
    /// <summary>
    /// 代币类型
    /// </summary>
    public TokenCoinType tokenCoinType;

    /// <summary>
    /// 代币状态
    /// </summary>
    public TokenCoinState tokenCoinState;
    /// <summary>
    /// 代币配置数据
    /// </summary>
    public Config.EquipmentInfoCell cell;
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_cell"></param>
    /// <param name="_type"></param>
    /// <param name="_state"></param>
    public TokenCoinData(int _id, Config.EquipmentInfoCell _cell,TokenCoinType _type,TokenCoinState _state)
    {
        // id holds the cell's equip_id, the value TokenCoinMgr stores in ActiveTokenBuffs. The
        // state is fixed here when the list is built and is not recomputed later.
        cell = _cell;
        tokenCoinType = _type;
        tokenCoinState = _state;
        id = _id;
    }
}
