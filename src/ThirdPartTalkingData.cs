/*
 * Starts TalkingData analytics with fixed app and channel ids and registers the device id as an
 * anonymous account. onEvent sends a fixed "reg" event carrying step 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ThirdPartTalkingData : MonoBehaviour {
    static string appId = "YOUR_TALKINGDATA_APP_ID";
    static string channelId = "TalkingData";

    public static void init() {
        TalkingDataGA.OnStart(appId,channelId);
        setAccount();
    }

    static void setAccount () {
        TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId())
                .SetAccountType(AccountType.ANONYMOUS);
    }

    public static void onEvent(Dictionary<string, object> dic_) {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("step", "1");
        TalkingDataGA.OnEvent("reg", param);
    }
}
