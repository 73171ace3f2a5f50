/*
 * Holds the one-row SDK parameter table as a lazily built singleton. The first getInstace call
 * creates the instance and runs InitData, which fills AllData with string keys mapped to
 * SDKParamCell rows. Later calls return that same instance. The getCell overloads look up a row by
 * key (the int overload by its decimal text) and return null when the key is absent.
 */
using System.Collections.Generic;


namespace Config
{
	/**
 
 *@brief SDK参数表
 
 */   
	public class SDKParamConfig
	{
		private static SDKParamConfig _inst;
		/// <summary>
		/// Public and mutable, so callers can add or remove rows; no other path runs InitData, so
		/// it is filled on the instance that getInstace returns.
		/// </summary>
		public	Dictionary<string,SDKParamCell> AllData;

		public readonly int RowNum = 1;


		
		
		private SDKParamConfig()
		{
			
		}
		
		public static SDKParamConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new SDKParamConfig();
			_inst.InitData();
			return _inst;
		}
		
		public SDKParamCell getCell(string key)
		{
			SDKParamCell cell = null;
			AllData.TryGetValue(key, out cell);
			return cell;
		}
		
		public SDKParamCell getCell(int key)
		{
			SDKParamCell cell = null;
			// The int key 1 is looked up as "1", so int keys only reach rows whose string keys are
			// plain decimal numbers with no leading zeros.
			AllData.TryGetValue(key.ToString(), out cell);
			return cell;
		}
		
		private void InitData()
		{
			AllData = new Dictionary<string, SDKParamCell>();
			AllData.Add("1",new SDKParamCell("YOUR_TALKINGDATA_APP_ID","TalkingData","com.quararix.toutiaoads.Ads","YOUR_CSJ_ANDROID_APP_ID","YOUR_CSJ_ANDROID_REWARD_ID","YOUR_CSJ_ANDROID_FULLSCREEN_ID","YOUR_CSJ_IOS_APP_ID","YOUR_CSJ_IOS_REWARD_ID","YOUR_CSJ_IOS_FULLSCREEN_ID"));
		}
	}
	
	/// <summary>
	/// One row of SDK parameters; the constructor sets all nine values once, in the order of its
	/// parameters, and they are read-only afterwards.
	/// </summary>
	public class SDKParamCell
	{
		public readonly string TD_appId;//TalkingData AppID

		public readonly string TD_channelId;//TalkingData ChannelID

		public readonly string CSJ_AdsClassName;//穿山甲类名

		public readonly string CSJ_AppIDAndroid;//安卓AppID

		public readonly string CSJ_RewardIDAndroid;//安卓奖励视屏

		public readonly string CSJ_FullScreenIDAndroid;//安卓全屏

		public readonly string CSJ_AppIDIOS;//IOS AppID

		public readonly string CSJ_RewardIDIOS;//IOS 奖励视屏

		public readonly string CSJ_FullScreenIDIOS;//IOS 全屏


		public SDKParamCell(string TD_appId,string TD_channelId,string CSJ_AdsClassName,string CSJ_AppIDAndroid,string CSJ_RewardIDAndroid,string CSJ_FullScreenIDAndroid,string CSJ_AppIDIOS,string CSJ_RewardIDIOS,string CSJ_FullScreenIDIOS)
		{
			this.TD_appId = TD_appId;
			this.TD_channelId = TD_channelId;
			this.CSJ_AdsClassName = CSJ_AdsClassName;
			this.CSJ_AppIDAndroid = CSJ_AppIDAndroid;
			this.CSJ_RewardIDAndroid = CSJ_RewardIDAndroid;
			this.CSJ_FullScreenIDAndroid = CSJ_FullScreenIDAndroid;
			this.CSJ_AppIDIOS = CSJ_AppIDIOS;
			this.CSJ_RewardIDIOS = CSJ_RewardIDIOS;
			this.CSJ_FullScreenIDIOS = CSJ_FullScreenIDIOS;
		}
	}
}
