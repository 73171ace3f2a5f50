/*
 * Keeps one persistent AppLog object that forwards analytics calls from Unity to an Android Java
 * object. Init creates a GameObject that survives scene loads, stores the instance and builds the
 * Java object with a fixed id, app name and channel. The static OnEvent, OnPause and OnResume then
 * route through that instance and do nothing before Init has run. Event parameters are flattened
 * into one text string before they cross to Java, and FromAndroid only logs what comes back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Utils;

/// <summary>
/// Bridge from Unity to the Java class named in cfg_ClassName. Every Android call is skipped while
/// m_JClass is null, and it stays null until InitAndroid runs, which Init does.
/// </summary>
public class AppLog : MonoBehaviour
{
    private const int cfg_AID = 0;     //AppLog Android AID
    private const string cfg_Name = "qmpy3d";
    private const string cfg_ChannelID = "Main";//主渠道号 

    private static AppLog g_Instance;   //单例对象
    AndroidJavaObject m_JClass;
#region Android
    const string cfg_ClassName = "com.quararix.ads.unitysdk.Unity2Android";

    //创建单例对象
    public static void Init()
    {
        // Makes Init safe to call repeatedly: once g_Instance is set, later calls create no second
        // GameObject or Java object.
        if(g_Instance == null)
        {
            GameObject go = new GameObject(typeof(AppLog).Name);
            g_Instance = go.AddComponent<AppLog>();
            // The object and its Java bridge survive scene changes, so events sent from later
            // scenes still reach Java.
            GameObject.DontDestroyOnLoad(go);
            // g_Instance is already assigned before this call, so a later Init call skips this
            // step whatever its outcome.
            g_Instance.InitAndroid(cfg_AID, cfg_Name, cfg_ChannelID);
        }
    }

    public static void OnEvent(String EventName, Dictionary<string, string> paramDict)
    {
        if(g_Instance == null) return;
        // Java receives an empty string rather than null when paramDict is null or has no entries.
        string s_param = "";
        StringBuilder sb = new StringBuilder();
        if(paramDict!=null && paramDict.Count > 0)
        {
            foreach(var kv in paramDict)
            {
                // Each pair becomes "key=value" plus a newline, in dictionary enumeration order;
                // for example {level:3, mode:pvp} gives "level=3\nmode=pvp\n", trailing newline
                // included.
                sb.Append(kv.Key + "=" + kv.Value);
                sb.Append("\n");
            }
            s_param = sb.ToString();
        }
        g_Instance.OnEventAndroid(EventName, s_param);
    }

    //unity 转换后台调用
    public static void OnPause()
    {
        if(g_Instance != null)
        g_Instance.OnPauseAndroid();
    }

    //unity 转换前台调用
    public static void OnResume()
    {
        if(g_Instance != null)
        g_Instance.OnResumeAndroid();
    }

    //初始化AppLog
    public void InitAndroid(int Aid, string appName, string channel)
    {
        Logger.LogWarp.LogError("AppLog InitAndroid");
        // m_JClass is assigned only here, and every other Android method in this class checks it
        // before calling into Java.
        this.m_JClass = new AndroidJavaObject(cfg_ClassName);
        this.m_JClass.Call("AppLogInit", Aid, appName, channel);
    }

    //AppLog事件统计
    public void OnEventAndroid(String Event, String param)
    {
        // The log line is written before the null check, so an event that is dropped because
        // m_JClass is null still appears in the log.
        Logger.LogWarp.LogError("AppLog OnEventAndroid " + Event + " " + param + " m_JClass!=null " + (m_JClass!=null));
        if (this.m_JClass != null)
            this.m_JClass.Call("OnAppLogEvent", Event, param);
    }

    //应用恢复时调用
    public void OnResumeAndroid()
    {
        if(this.m_JClass != null)
            this.m_JClass.Call("OnAppLogResume");
    }

    //AppLog 事件统计   在手机生命周期里管理AppLog停止事件
    public void OnPauseAndroid()
    {
        if (this.m_JClass != null)
            this.m_JClass.Call("OnAppLogPause");
    }
    #region 基础功能
    //设置用户注册
    public void setRegisterAndroid(string method, bool is_success)
    {
        if (this.m_JClass != null)
        {
            this.m_JClass.Call("setAppLogRegister", method, is_success);
        }
    }
    //设置内购事件
    public void setPurchaseAndroid(string content_type, string content_name, string content_id,
        int content_num, string payment_channel, string currency,
        bool is_success, int currency_amount)
    {
        if (this.m_JClass != null)
        {
            // Arguments go to Java in this order and with these types (three strings, int, two
            // strings, bool, int), so the Java method's signature has to match.
            this.m_JClass.Call("setAppLogPurchase", content_type, content_name, content_id, content_num,
                payment_channel, currency, is_success, currency_amount);
        }
    }
    //设置玩家升级事件 
    public void setUpdateLevelAndroid(int level)
    {
        if (this.m_JClass != null)
        {
            this.m_JClass.Call("setAppLogUpdateLevel", level);
        }
    }
    #endregion
    #region 用户体系
    //设置玩家唯一ID   一定要在初始化appLog之后使用
    public void setUserUniqueIDAndroid(string id)
    {
        if (this.m_JClass != null)
        {
            // Before InitAndroid has run, the null check drops the ID without any error.
            this.m_JClass.Call("setAppLogUserUniqueID", id);
        }
    }
    #endregion
#endregion
#region Android->Unity

    //Android 可以通过此方法回调到Unity
    public void FromAndroid(string log)
    {
        // Init names the GameObject after this class, so a message sent from Java to this method
        // must target that object name.
        Logger.LogWarp.LogError("AppLog FromAndroid " + log);
    }
#endregion
}
