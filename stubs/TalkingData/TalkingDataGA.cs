// Stand-in for TalkingData Game Analytics (TalkingDataGA): nothing is sent anywhere; starts and
// events are written to the log.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static void Init()
    {
        Debug.Log("TalkingData: init");
    }

    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData: start, app " + appId + ", channel " + channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingData event: " + actionId);
    }

    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
