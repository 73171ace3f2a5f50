/*
 * Demo scene script that connects three UI buttons to banner, interstitial and rewarded-video ads
 * from a MiniSdk component. Start registers the SDK callback and attaches the button listeners. A
 * press shows an ad when one is loaded and requests one otherwise. The callback shows the banner
 * once it has loaded, and it requests a new ad after a failure or after an ad closes, so the next
 * press is likely to find one ready.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using SDK;

public class Main : MonoBehaviour {

    Transform m_btnContainer;
    Button m_buttonBanner;
    Button m_buttonInterstitial;
    Button m_buttonRewardVideo;

    MiniSdk m_miniSdk;

    void Start () {
        // MiniSdk has to be on this same GameObject; without it, the registerSdkCallback call on
        // the next line fails and Start stops.
        m_miniSdk = gameObject.GetComponent<MiniSdk>();
        m_miniSdk.registerSdkCallback(SdkCallback);

        // The scene needs an object named "Canvas" with a direct child "Container", which in turn
        // holds Button_1, Button_2 and Button_3 as direct children.
        m_btnContainer = GameObject.Find("Canvas").transform.Find("Container");

        m_buttonBanner = m_btnContainer.Find("Button_1").GetComponent<Button>();
        m_buttonInterstitial = m_btnContainer.Find("Button_2").GetComponent<Button>();
        m_buttonRewardVideo = m_btnContainer.Find("Button_3").GetComponent<Button>();

        // The string each listener passes has to match a case in onButtonClick, otherwise the
        // click is logged and nothing else happens.
        m_buttonBanner.onClick.AddListener(() => { onButtonClick("Button_Banner");});
        m_buttonInterstitial.onClick.AddListener(() => { onButtonClick("Button_Interstitial"); });
        m_buttonRewardVideo.onClick.AddListener(() => { onButtonClick("Button_RewardVideo"); });	
	}

    void SdkCallback(MiniSdk.SdkEventType sdkEventType)
    {
        DebugLogger.GetInstance().Log("小游戏SDK 回调:" + sdkEventType);
        switch (sdkEventType)
        {
            case MiniSdk.SdkEventType.BannerLoadedsuccess:
                m_miniSdk.ShowBanner();
                break;
            case MiniSdk.SdkEventType.BannerLoadedFail:
                // A failed banner is recreated straight away, and the code sets no retry limit or
                // delay.
                m_miniSdk.CreateBanner(MiniSdk.AdPosition.BottomCenter);
                break;
            case MiniSdk.SdkEventType.InterstitialLoadedFailed:
                m_miniSdk.RequestInterstitialAd();
                break;
            case MiniSdk.SdkEventType.InterstitialDismissed:
                // Requesting the next interstitial as soon as one closes lets
                // isInterstitialAdLoaded become true again for the next press.
                m_miniSdk.RequestInterstitialAd();
                break;
            case MiniSdk.SdkEventType.RewardedVideoLoadedFailed:
                m_miniSdk.RequestRewardedVideo();
                break;
            case MiniSdk.SdkEventType.RewardedVideoClosed:
                m_miniSdk.RequestRewardedVideo();
                break;
            default:
                break;
        }
        
    }

    void onButtonClick(string btnName)
    {
        DebugLogger.GetInstance().Log(btnName);
        switch (btnName)
        {
            case "Button_Banner": 
                // This only creates the banner; it is shown later, when SdkCallback receives
                // BannerLoadedsuccess.
                m_miniSdk.CreateBanner(MiniSdk.AdPosition.BottomCenter);
                break;
            case "Button_Interstitial":
                // When no interstitial is loaded, the press only requests one, and because
                // SdkCallback has no case for a loaded interstitial, the user has to press again
                // to see it.
                if (m_miniSdk.isInterstitialAdLoaded)
                {
                    m_miniSdk.ShowInterstitialAd();
                }
                else
                {
                    m_miniSdk.RequestInterstitialAd();
                }
                break;
            case "Button_RewardVideo":
                if (m_miniSdk.isRewardedAdLoaded)
                {
                    m_miniSdk.ShowRewardedVideo();
                }
                else
                {
                    m_miniSdk.RequestRewardedVideo();
                }
                break;
            default:
                break;
        }
        
    }
}
