/*
 * Wraps Unity IAP for a fixed catalog of six consumable coin packs and one subscription.
 * GetInstance hands out one shared object, and Init registers the products and callbacks and
 * starts store initialization asynchronously. OnInitialized stores the controller and reports the
 * available products. Calls must follow that order: StartPurchase and ProductInfo dereference the
 * controller, which stays null until OnInitialized. A purchase begun through StartPurchase raises
 * a flag, so ProcessPurchase can tell it apart from store-driven restores. It reports success or
 * restore to the caller and posts the Google receipt to a payment server.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Tools;

public class ThirdPartPay : IStoreListener
{
  static ThirdPartPay g_Pay =null;
  /// <summary>
  /// Null until OnInitialized runs; it stays null if initialization fails.
  /// </summary>
  IStoreController controller;
  IExtensionProvider extensions;
  IAppleExtensions m_AppleExtensions;
  IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
  /// <summary>
  /// Set by StartPurchase and cleared by ProcessPurchase or OnPurchaseFailed. While it is false,
  /// any purchase the store delivers is reported as a restore.
  /// </summary>
  bool m_bStartPurchase = false;

  Action<PayItemType,Product,bool> m_OnBuyOver;
  Action<PayItemType, Product> m_OnRestore;
  Action<Dictionary<PayItemType, Product>> m_ProductListBack;
  //初始化流程
  //1、实力化该类
  //2、调用Init函数
  //3、发起购买调用StartPurchase与购买结果回调
  
  //测试URL
  const string cfg_TestSendUrl = "https://test-pay.example/miniGameFB/pay.do";
  
    //正式URL
  const string cfg_SendUrl = "https://pay.example/miniGameFB/pay.do";

  //初始化商店，该接口任何时候都可以调用
  //Fuc：成功初始化的回调函数
  //onBuyResult:游戏内商品购买完成的回调 PayItemType具体商品类型 Product google商店的商品 bool 是否购买成功
  //onRestore：游戏恢复购买的回调，(iOS独有)   PayItemType具体商品类型 Product google商店的商品
  public void Init(Action<Dictionary<PayItemType, Product>> onGetProduct = null, Action<PayItemType, Product, bool> onBuyResult = null, Action<PayItemType, Product> onRestore = null)
  {
    // Each key comes from PayTypeToID, so IDToPayType can map store ids back to the same enum
    // values in the callbacks.
    Dictionary<string, ProductType> ShopList = new Dictionary<string, ProductType>();
    ShopList[PayTypeToID(PayItemType.Coin30)] = ProductType.Consumable;
    ShopList[PayTypeToID(PayItemType.Coin180)] = ProductType.Consumable;
    ShopList[PayTypeToID(PayItemType.Coin420)] = ProductType.Consumable;
    ShopList[PayTypeToID(PayItemType.Coin960)] = ProductType.Consumable;
    ShopList[PayTypeToID(PayItemType.Coin2250)] = ProductType.Consumable;
    ShopList[PayTypeToID(PayItemType.Coin5700)] = ProductType.Consumable;

    ShopList[PayTypeToID(PayItemType.GameVip)] = ProductType.Subscription;

    Init(ShopList, onGetProduct, onBuyResult, onRestore);
  }
  
  //初始化商店，该接口任何时候都可以调用
  //ShopList:游戏包含的商品
  //Fuc：成功初始化的回调函数
  //onBuyResult:游戏内商品购买完成的回调 PayItemType具体商品类型 Product google商店的商品 bool 是否购买成功
  //onRestore：游戏恢复购买的回调，(iOS独有)   PayItemType具体商品类型 Product google商店的商品
  public void Init(Dictionary<string, ProductType> ShopList,Action<Dictionary<PayItemType, Product>> onGetProduct=null, Action<PayItemType, Product,bool> onBuyResult = null, Action<PayItemType, Product> onRestore = null)
  {
    // A null or empty catalog returns before anything is stored, so earlier callbacks stay in
    // place and the store is not initialized.
    if (ShopList == null || ShopList.Count <= 0)
    {
      Debug.LogError("商店数据无效");
      return;
    }
    // Every valid Init call replaces all three callbacks, including with null when an argument is
    // omitted.
    m_OnBuyOver = onBuyResult;
    m_OnRestore = onRestore;
    m_ProductListBack = onGetProduct;
    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    foreach(KeyValuePair<string, ProductType> pair in ShopList)
    {
      builder.AddProduct(pair.Key, pair.Value);
    }
    // The result arrives later on this object through OnInitialized or OnInitializeFailed.
    UnityPurchasing.Initialize(this, builder);
  }

  public void StartPurchase(string ProductID)
  {
    // The flag is raised after the call because the result comes back asynchronously through
    // ProcessPurchase or OnPurchaseFailed.
    controller.InitiatePurchase(ProductID);
    m_bStartPurchase = true;
  }

  public void StartPurchase(Product product)
  {
    controller.InitiatePurchase(product);
    m_bStartPurchase = true;
  }

  public Product[] ProductInfo
  {
    get
    {
      // Returns every product known to the controller, including ones not available to purchase.
      return controller.products.all;
    }
  }
  public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
  {
    this.controller = controller;
    this.extensions = extensions;
    m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
    m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();

    // Maps store-specific ids to introductory price JSON, which is passed to SubscriptionManager
    // below.
    var dict = m_AppleExtensions.GetIntroductoryPriceDictionary();

    Debug.Log("Initialize success:");
    // The product list and the subscription diagnostics below are produced only when a
    // product-list callback was given.
    if (m_ProductListBack!=null)
    {
      Dictionary<PayItemType, Product> ShopList = new Dictionary<PayItemType, Product>();
      foreach (var item in this.controller.products.all)
      {
        if (item.availableToPurchase)
        {
          // Keys come from IDToPayType, so any ids it doesn't know all map to Invail, and the last
          // one processed wins that key.
          ShopList[IDToPayType(item.definition.id)] = item;

          if (item.receipt != null)
          {
            if (item.definition.type == ProductType.Subscription)
            {
              if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
              {
                // Falls back to null when the dictionary is missing or has no entry for this
                // product.
                string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
                SubscriptionInfo info = new SubscriptionManager(item, intro_json).getSubscriptionInfo();
                Debug.Log("product id is: " + info.getProductId());
                Debug.Log("purchase date is: " + info.getPurchaseDate());
                Debug.Log("subscription next billing date is: " + info.getExpireDate());
                Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                Debug.Log("is expired? " + info.isExpired().ToString());
                Debug.Log("is cancelled? " + info.isCancelled());
                Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());
              }
              else
              {
                Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
              }
            }
            else
            {
              Debug.Log("the product is not a subscription product");
            }
          }
          else
          {
            Debug.Log("the product should have a valid receipt");
          }
        }
      }
      // With no available products the callback is never called, so the caller receives no empty
      // dictionary.
      if (ShopList.Count > 0)
        m_ProductListBack(ShopList);
    }

  }

  /// <summary>
  /// Decides whether a receipt carries what SubscriptionManager needs. The outer receipt JSON must
  /// contain Store and a non-null Payload. For Google Play, the payload's json field must decode to
  /// an object whose developerPayload in turn decodes to an object holding both is_free_trial and
  /// has_introductory_price_trial. Apple, Amazon and Mac store receipts pass on the outer check
  /// alone, and any other store returns false.
  /// </summary>
  private bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
  {
    var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
    if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
    {
      Debug.Log("The product receipt does not contain enough information");
      return false;
    }
    var store = (string)receipt_wrapper["Store"];
    var payload = (string)receipt_wrapper["Payload"];
    if (payload != null)
    {
      switch (store)
      {
        case GooglePlay.Name:
          {
            var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
            if (!payload_wrapper.ContainsKey("json"))
            {
              Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
              return false;
            }
            // Each level of the Google receipt is a JSON string nested inside the previous one, so
            // it is decoded three times.
            var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
            if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
            {
              Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
              return false;
            }
            var developerPayloadJSON = (Dictionary<string, object>)MiniJson.JsonDecode((string)original_json_payload_wrapper["developerPayload"]);
            if (developerPayloadJSON == null || !developerPayloadJSON.ContainsKey("is_free_trial") || !developerPayloadJSON.ContainsKey("has_introductory_price_trial"))
            {
              Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
              return false;
            }
            return true;
          }
        case AppleAppStore.Name:
        case AmazonApps.Name:
        case MacAppStore.Name:
          {
            return true;
          }
        default:
          {
            return false;
          }
      }
    }
    return false;
  }

  public void OnInitializeFailed(InitializationFailureReason error)
  {
    // Only logged: no callback runs and the controller stays null.
    Debug.Log("Initialize fail:" + error);
  }

  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
  {
    // Only purchases started here report success and post the receipt. Everything else goes to the
    // restore callback.
    if (m_bStartPurchase)
    {
      BuildAndSendGoogleJson(e.purchasedProduct.receipt);
      SuccessBuy(e.purchasedProduct);
      Debug.Log(m_AppleExtensions.GetTransactionReceiptForProduct(e.purchasedProduct));
      m_bStartPurchase = false;
    }
    else
    {
      RestoreBuy(e.purchasedProduct);
    }
    // Always Complete, so the store treats every delivered purchase as finished and will not
    // deliver it again.
    return PurchaseProcessingResult.Complete;
  }

  public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
  {
    Debug.Log("Purchase fail:" + p);
    // Clearing the flag makes the next purchase the store delivers without StartPurchase count as
    // a restore.
    m_bStartPurchase = false;
    FailBuy(i);
  }

  void SuccessBuy(Product e)
  {
    Debug.Log("支付成功 + " + e.hasReceipt.ToString() + "    " + e.receipt);
    // The product id is mapped back through IDToPayType, so an unknown id reaches the callback as
    // Invail.
    if(m_OnBuyOver!=null)
      m_OnBuyOver(IDToPayType(e.definition.id), e,true);
  }

  void FailBuy(Product e)
  {
    if (m_OnBuyOver != null)
      m_OnBuyOver(IDToPayType(e.definition.id), e, false);
  }

  void RestoreBuy(Product e)
  {
    if (m_OnRestore != null)
      m_OnRestore(IDToPayType(e.definition.id), e);
  }

  /// <summary>
  /// Success and failure handlers for HttpTool posts. Both only log.
  /// </summary>
  private void HttpSuccessBack(WWW www)
  {
    Debug.Log("HttpBack:" + www.text);
  }

  private void HttpFailBack(string error)
  {
    Debug.Log("HttpFail:" + error);
  }

  /// <summary>
  /// Must stay the exact inverse of IDToPayType. Types not listed map to an empty string.
  /// </summary>
  private string PayTypeToID(PayItemType eType)
  {
    switch(eType)
    {
      case PayItemType.Coin30:
        return "com.quararix.mergegun.01";
      case PayItemType.Coin180:
        return "com.quararix.mergegun.02";
      case PayItemType.Coin420:
        return "com.quararix.mergegun.03";
      case PayItemType.Coin960:
        return "com.quararix.mergegun.04";
      case PayItemType.Coin2250:
        return "com.quararix.mergegun.05";
      case PayItemType.Coin5700:
        return "com.quararix.mergegun.06";
      case PayItemType.GameVip:
        return "com.quararix.mergegun.09";
      default:
        return string.Empty;
    }

  }

  /// <summary>
  /// Ids not listed map to Invail.
  /// </summary>
  private PayItemType IDToPayType(string id)
  {
    switch (id)
    {
      case "com.quararix.mergegun.01":
        return PayItemType.Coin30;
      case "com.quararix.mergegun.02":
        return PayItemType.Coin180;
      case "com.quararix.mergegun.03":
        return PayItemType.Coin420;
      case "com.quararix.mergegun.04":
        return PayItemType.Coin960;
      case "com.quararix.mergegun.05":
        return PayItemType.Coin2250;
      case "com.quararix.mergegun.06":
        return PayItemType.Coin5700;
      case "com.quararix.mergegun.09":
        return PayItemType.GameVip;
      default:
        return PayItemType.Invail;
    }

  }

  /// <summary>
  /// Creates the instance on first use only; Init must still be called on it before purchasing.
  /// </summary>
  public static ThirdPartPay GetInstance()
  {
      if (null == g_Pay)
      {
          g_Pay = new ThirdPartPay();
      }
      return g_Pay;
  }

  #region
    private void BuildAndSendGoogleJson(string receipt)
  {
    // The receipt is parsed into IAPReceipts, and its Payload string is parsed again into
    // GooglePayload. The json and signature fields of that become purchase_data and receipt in the
    // request.
    IAPReceipts rec = JsonUtility.FromJson<IAPReceipts>(receipt);
    GooglePayload payload = JsonUtility.FromJson<GooglePayload>(rec.Payload);

    GoogleSendJson sendstrcut;
    sendstrcut.sid = "999";
    sendstrcut.uid = "2";
    sendstrcut.code = "102";
    sendstrcut.role_name = SystemInfo.deviceUniqueIdentifier;
    sendstrcut.purchase_data = payload.json;
    sendstrcut.receipt = payload.signature;
    var json = JsonUtility.ToJson(sendstrcut);
    Dictionary<string, string> header = new Dictionary<string, string>();
    header["Content-Type"] = "application/json";
    Debug.Log("send Json:" + json);
    // The JSON body is encoded with Encoding.Default and posted to cfg_TestSendUrl with a JSON
    // content type. The reply is only logged by HttpSuccessBack or HttpFailBack.
    HttpTool.GetInstance().Post(cfg_TestSendUrl, System.Text.Encoding.Default.GetBytes(json), HttpSuccessBack, HttpFailBack, header);
  }

  private void BuildAndSendAppleJson(string receipt)
  {
    // Unlike the Google variant, the raw Payload string is sent as the receipt without further
    // parsing.
    IAPReceipts rec = JsonUtility.FromJson<IAPReceipts>(receipt);

    AppleSendJson sendstrcut;
    sendstrcut.sid = "999";
    sendstrcut.uid = "202";
    sendstrcut.code = "202";
    sendstrcut.role_name = SystemInfo.deviceUniqueIdentifier;
    sendstrcut.receipt = rec.Payload;

    var json = JsonUtility.ToJson(sendstrcut);
    Dictionary<string, string> header = new Dictionary<string, string>();
    header["Content-Type"] = "application/json";
    Debug.Log("send Json:" + json);
    HttpTool.GetInstance().Post(cfg_TestSendUrl, System.Text.Encoding.Default.GetBytes(json), HttpSuccessBack, HttpFailBack, header);
  }
  #endregion
}
