/// <summary>
/// Keys for EventManager. A listener matches a Trigger only through exact string equality of the
/// value, so the constant's name plays no part. Two constants with the same value would share
/// listeners, and renaming a value detaches any code that still uses the old literal.
/// </summary>
public class EventEnum
{
    /// <summary>
    /// 拼合汽车
    /// </summary>
    public const string CombinationCar = "CombinationCar";
    /// <summary>
    /// 销毁汽车
    /// </summary>
    public const string DestoryCar = "DestoryCar";
    /// <summary>
    /// 交换汽车
    /// </summary>
    public const string ChangeCars = "ChangeCars";
    /// <summary>
    /// Keys without a summary behave the same way. Their listeners and triggers are defined
    /// elsewhere.
    /// </summary>
    public const string LockCars = "LockCars";
    /// <summary>
    /// 拖动生成汽车
    /// </summary>
    public const string DragCreateCar = "DragCreateCar";
    /// <summary>
    /// 点击汽车
    /// </summary>
    public const string SelectCars = "SelectCars";
    /// <summary>
    /// 生成汽车
    /// </summary>
    public const string CreateCar = "CreateCar";
    /// <summary>
    /// 生成饲养箱的汽车
    /// </summary>
    public const string CreateBoxCar = "CreateBoxCar";
    /// <summary>
    /// 刷新购买汽车按钮
    /// </summary>
    public const string RefreshBuyGunBtn = "RefreshBuyGunBtn";
    /// <summary>
    /// 刷新玩家拥钻石数
    /// </summary>
    public const string RefreshOwnMoneyText = "RefreshOwnMoneyText";
    public const string RefreshDiamondText = "RefreshDiamondText";
    public const string RefreshDaiBiText = "RefreshDaiBiText";
    public const string RefreshAdCoinText = "RefreshAdCoinText";
    public const string RefreshMoneyDiamondText = "RefreshMoneyDiamondText";
    public const string RefreshPlayerNameText = "RefreshPlayerNameText";
    /// <summary>
    /// 单次竞速完成
    /// </summary>
    public const string RoadFinish = "RoadFinish";
    /// <summary>
    /// 刷新界面左上角收益
    /// </summary>
    public const string RefreshEarnings = "RefreshEarnings";

    /// <summary>
    /// 播放左上角收益增长动效
    /// </summary>
    public const string PlayEarningsTextUp = "PlayEarningsTextUp";

    /// <summary>
    /// 刷新商店杂货铺界面
    /// </summary>
    public const string RefreshShopOtherList = "RefreshShopOtherList";

    /// <summary>
    /// 改变车等级
    /// </summary>
    public const string ChangeLevel = "ChangeLevel";
    /// <summary>
    /// 刷新任务列表
    /// </summary>
    public const string RefreshTaskList = "RefreshTaskList";
    /// <summary>
    /// 获得汽车
    /// </summary>
    public const string GetCar = "GetCar";
    /// <summary>
    /// 开始加速
    /// </summary>
    public const string StartSpeedUp = "StartSpeedUp";
    /// <summary>
    /// 停止加速
    /// </summary>
    public const string StopSpeedUp = "StopSpeedUp";
    /// <summary>
    /// 购买结果
    /// </summary>
    public const string BuyResult = "BuyResult";
    /// <summary>
    /// 刷新雨滴免费获得汽车
    /// </summary>
    public const string RefreshFreeGetCar = "RefreshFreeGetCar";

    /// <summary>
    /// 播放免费摇奖倒计时
    /// </summary>
    public const string ShowFreeBonusTime = "ShowFreeBonusTime";

    /// <summary>
    /// 免费摇奖倒计时结束
    /// </summary>
    public const string FreeBonusTime = "FreeBonusTime";
    /// <summary>
    /// 关闭离线奖励界面
    /// </summary>
    public const string CloseUIOfflineMoney = "CloseUIOfflineMoney";
    /// <summary>
    /// 刷新产线奖励
    /// </summary>
    public const string RefreshLineReward = "RefreshLineReward";
    /// <summary>
    /// 开始拖动
    /// </summary>
    public const string OnBeginDrag = "OnBeginDrag";
    /// <summary>
    /// 结束拖动
    /// </summary>
    public const string OnEndDrag = "OnEndDrag";
    /// <summary>
    /// 刷新spin红点
    /// </summary>
    public const string RefreshSpinRedPoint = "RefreshSpinRedPoint";

    /// <summary>
    /// 刷新登陆界面红点
    /// </summary>
    public const string RefreshLoginRedPoint = "RefreshLoginRedPoint";
    /// <summary>
    /// 刷新商店界面红点
    /// </summary>
    public const string RefreshShopRedPoint = "RefreshShopRedPoint";
    /// <summary>
    /// 刷新任务界面红点
    /// </summary>
    public const string RefreshTaskRedPoint = "RefreshTaskRedPoint";
    
    /// <summary>
    /// 倒计时刷新5加速次数文本
    /// </summary>
    public const string Refresh_5_SpeedUp = "Refresh_5_SpeedUp";
    /// <summary>
    /// 加载资源界面超时
    /// </summary>
    public const string LoadSceneTimeOut = "LoadSceneTimeOut";
    /// <summary>
    /// 免费spin倒计时结束
    /// </summary>
    public const string SpinTimeComplete = "SpinTimeComplete";

    /// <summary>
    /// 刷新玩家经验
    /// </summary>
    public const string RefreshPlayerExp = "RefreshPlayerExp";
    /// <summary>
    /// 刷新汽车列表
    /// </summary>
    public const string RefreshCarList = "RefreshCarList";
    /// <summary>
    /// 刷新玩家升级
    /// </summary>
    public const string RefreshPlayerLevelUp = "RefreshPlayerLevelUp";
    /// <summary>
    /// 刷新商店汽车柱子
    /// </summary>
    public const string RefreshShopCarList = "RefreshShopCarList";

    /// <summary>
    /// 钱特效播放完成
    /// </summary>
    public const string MoneyEffectPlayComplete = "MoneyEffectPlayComplete";
    /// <summary>
    /// 钱特效播放时刷新UI
    /// </summary>
    public const string MoneyEffectPlayUpdate = "MoneyEffectPlayUpdate";
    /// <summary>
    /// Declared static rather than const. It is therefore not a compile-time constant: it cannot
    /// appear in a switch case, an attribute or a default parameter, and it can be reassigned at
    /// run time.
    /// </summary>
    public static string GetFeedBackReward = "GetFeedBackReward";
    
    /// <summary>
    /// 无尽赛跑场景修改天空色
    /// </summary>
    public const string RaceEndlessSetSkyColor = "RaceEndlessSkyColorTween";

    /// <summary>
    /// 无尽赛跑刷新左上角距离
    /// </summary>
    public const string RefreshEndlessNum = "RefreshEndlessNum";

    /// <summary>
    /// 无尽赛跑刷新最远排名
    /// </summary>
    public const string RefreshEndlessMaxDistance = "RefreshEndlessMaxDistance";

    /// <summary>
    /// 比赛大厅刷新报名状态
    /// </summary>
    public const string RefreshSignState = "RefreshSignState";

    /// <summary>
    /// 比赛大厅刷新参赛状态
    /// </summary>
    public const string RefreshJoinState = "RefreshJoinState";
}
