using System;

// 内购收据，Payload 在 Google Play 上是 GooglePayload 的 json
[Serializable]
public class IAPReceipts
{
    public string Payload;
}

[Serializable]
public class GooglePayload
{
    public string json;
    public string signature;
}

// 发给支付服务器的 Google 收据
[Serializable]
public struct GoogleSendJson
{
    public string sid;
    public string uid;
    public string code;
    public string role_name;
    public string purchase_data;
    public string receipt;
}

// 发给支付服务器的 Apple 收据
[Serializable]
public struct AppleSendJson
{
    public string sid;
    public string uid;
    public string code;
    public string role_name;
    public string receipt;
}
