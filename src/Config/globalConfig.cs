/*
 * Exposes a fixed set of tuning constants through one lazily created shared instance. Unlike the
 * table classes, there is no InitData step. Every value is a readonly field initializer, set when
 * the private constructor runs on the first getInstace call, and it cannot be reassigned
 * afterwards. The one exception is the elements of the array field.
 */
namespace Config
{
	/**
 
 *@brief 全局设定后台填写的参数
 
 */   
	public class globalConfig
	{
	private static globalConfig _inst;
		//老板升级获得升级上限%数
		public readonly int powerup_fire = 1;
		//升级购买角色角色购买价提高%数
		public readonly float powerup_speed = 0.1f;
		//挖矿收益增幅
		public readonly float powerup_time = 0.1f;
		//挖矿收益增幅
		public readonly float powerup_offline = 0.1f;
		//滑速提升幅度
		public readonly float AddSliderSpeed = 0.5f;
		//滑速下降幅度
		public readonly float ReduceSliderSpeed = 0.5f;
		//自动开枪，时长
		public readonly int AutoOpenFreeGunView = 10;
		//免费领取枪的ID号
		public readonly int FreeGunID = 12;
		//时长
		public readonly int FreeGunLong = 30;
		//分享时长
		public readonly int FreeGunLongbyShare = 45;
		//分享增加伤害倍数
		public readonly int FreeGunAddHurt = 5;
		//自动开枪时长
		public readonly int AutoFireLong = 60;
		//免费升级时长
		public readonly int FreeUpGrade = 7;
		//时钟领取，收益倍率
		public readonly int FreeCoin_MoneyMultiple = 3600;
		//命中1次鱼 领取硬币数量
		public readonly int FreeCoin = 9;
//击毙BOSS领取硬币数
		public readonly int ResultCoin = 10;
		//住城银行计算公式
		public readonly int ResultCoin_MoneyMultiple = 1230;
		//新手引导对话结束，领取数量
		public readonly int newPlayerResult = 3;
		//招收需要消耗钻石
		public readonly int SpeedConsumeDiamond = 3;
		//招收增加的时间
		public readonly int SpeedAddTime = 150;
		//点击某个资源弹出等级提示最低等级
		public readonly int ShowUpLevelPanelNeedLv = 3;
		//失去连接后，约定时间范围内获得一把免费枪
		public readonly float FreeGetGunTime = 300f;
		//离线赚取消耗钻石
		public readonly int GetOffLineConsumeDiamond = 5;
		//转盘抽奖消耗钻石数
		public readonly int SpinConsumeDiamond = 5;
		//约定时间范围内获得一把免费枪
		public readonly float FreeUpGradeGunTime = 300f;
		//消耗钻石
		public readonly int FreeUpGradeGunDiamond = 3;
//特殊枪显示等待时间
		public readonly float WaitingUITime = 5f;
		//三连枪贪吃蛇引导
		public readonly int ThreeGunsGuide = 5;
//三连枪登录引导
		public readonly int LoginGuide = 7;
		//三连枪购买费用
		public readonly int ThreeGunsPrice = 5;
		//三连枪职业开启时长
		public readonly int ThreeGunsTime = 1;
		//BOSS引导
		public readonly int BossGuide = 1;
		/// <summary>
		/// readonly fixes only the array reference. Its five elements, eight hex digits each, can
		/// still be overwritten by any caller holding the instance, and readers indexing it must
		/// stay within 0 to 4.
		/// </summary>
		public readonly string[] BossColour = new string[]{"F20C0CFF","6A27F4FF","273AF4FF","F4EE27FF","27F429FF"};
		
		private globalConfig()
		{
			
		}
		
		/// <summary>
		/// Only creates the instance; there is no data step, so every caller shares the values set
		/// by the first construction.
		/// </summary>
		public static globalConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new globalConfig();
			return _inst;
		}
	}
}
