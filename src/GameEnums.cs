// 内购商品，ThirdPartPay 按商品 id 互相转换
public enum PayItemType
{
    Invail,
    Coin30,
    Coin180,
    Coin420,
    Coin960,
    Coin2250,
    Coin5700,
    GameVip,
}

// 代币类型，即 EquipmentInfoConfig 的 equip_type
public enum TokenCoinType
{
    Profit = 1,
    Discount = 2,
}

public enum TokenCoinState
{
    Activated = 0,
    Current = 1,
    Lock = 2,
}

// 统计事件，成员名即上报的事件名
public enum ThirdPartEventType
{
    first_start_loading,
    start_loading,
    first_enter_game,
    enter_game,
    finishstage,
    guide_step2,
    guide_step3,
    guide_step4,
    guide_step5,
    guide_step6,
    guide_step7,
    guide_step8,
}

// 穿山甲视频的加载状态，未赋值的字段即 UnLoad
public enum TTAdsLoadType
{
    UnLoad,
    StartLoad,
    Loaded,
}

// wifeConfig 的 type；Unknown 表示不限
public enum WifeType
{
    Unknown = 0,
    Ugly = 1,
    Beauty = 2,
}

// childConfig 的 type；Unknown 表示不限
public enum ChildType
{
    Unknown = 0,
    BOY = 1,
    GIRL = 2,
}

// 特效，成员名即 Prefab/Effects 下的预制体名
public enum ObjType
{
    gun_compose,
    gun_drop,
}

public enum CreateGunType
{
    ShopBuy,
    OneKeyBuy,
    FreeGuns,
    UFOFreeGuns,
}

public enum ShopTabType
{
    GunsTab,
    OtherTab,
}

public enum EditorMode
{
    LayoutTpl,
    Stage,
}

public enum LocalAreaType
{
    China,
    Other,
}

public enum LayoutSrcType
{
    Random = 1,
    Config = 2,
}

public enum MoneyType
{
    Money,
    Diamond,
}

// daysLoginConfig 的 type
public enum SignInRewardType
{
    Money = 1,
    Gas = 2,
    threeGun = 3,
}

// slotConfig 的 type；Empty 是不中奖的格子
public enum SlotRewardType
{
    Empty = -1,
    Physical = 1,
    Diamond = 2,
}

// 字块状态，即 WordData.state：0 待填，1 题面给出
public enum CellState
{
    Blank = 0,
    Correct = 1,
    Blank2 = 2,
    SetWordError = 3,
    SetWordMiss = 4,
}
