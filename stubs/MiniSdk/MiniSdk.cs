// Stand-in for the MiniSdk ad SDK (SDK.MiniSdk): it plays no ads. Every request loads at once and
// every show runs through its events; each event is logged and sent to the registered callback on
// a later frame, one event a frame, in the order the calls made them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SDK
{
    public class MiniSdk : MonoBehaviour
    {
        public enum SdkEventType
        {
            Initialized,
            BannerLoadedsuccess,
            BannerLoadedFail,
            InterstitialLoadedsuccess,
            InterstitialLoadedFailed,
            InterstitialShown,
            InterstitialDismissed,
            RewardedVideoLoadedsuccess,
            RewardedVideoLoadedFailed,
            RewardedVideoShown,
            RewardedVideoPlayFailed,
            RewardedVideoReward,
            RewardedVideoReceivedReward,
            RewardedVideoClosed,
        }

        public enum AdPosition { BottomCenter }

        public bool isRewardedAdLoaded { get; private set; }
        public bool isInterstitialAdLoaded { get; private set; }

        Action<SdkEventType> m_callback;
        readonly Queue<KeyValuePair<int, SdkEventType>> m_events = new Queue<KeyValuePair<int, SdkEventType>>();

        public void registerSdkCallback(Action<SdkEventType> callback)
        {
            m_callback = callback;
        }

        public void InitMiniSdk()
        {
            Send(SdkEventType.Initialized);
        }

        public void RequestRewardedVideo()
        {
            Send(SdkEventType.RewardedVideoLoadedsuccess);
        }

        public void RequestInterstitialAd()
        {
            Send(SdkEventType.InterstitialLoadedsuccess);
        }

        public void CreateBanner(AdPosition adPosition)
        {
            Debug.Log("MiniSdk: banner created at " + adPosition);
            Send(SdkEventType.BannerLoadedsuccess);
        }

        public void ShowBanner()
        {
            Debug.Log("MiniSdk: banner shown");
        }

        public void HideBanner()
        {
            Debug.Log("MiniSdk: banner hidden");
        }

        public void ShowRewardedVideo()
        {
            isRewardedAdLoaded = false;
            Send(SdkEventType.RewardedVideoShown);
            Send(SdkEventType.RewardedVideoReward);
            Send(SdkEventType.RewardedVideoClosed);
        }

        public void ShowInterstitialAd()
        {
            isInterstitialAdLoaded = false;
            Send(SdkEventType.InterstitialShown);
            Send(SdkEventType.InterstitialDismissed);
        }

        void Send(SdkEventType eventType)
        {
            m_events.Enqueue(new KeyValuePair<int, SdkEventType>(Time.frameCount, eventType));
        }

        void Update()
        {
            if (m_events.Count == 0 || m_events.Peek().Key >= Time.frameCount)
            {
                return;
            }
            SdkEventType eventType = m_events.Dequeue().Value;
            if (eventType == SdkEventType.RewardedVideoLoadedsuccess)
            {
                isRewardedAdLoaded = true;
            }
            else if (eventType == SdkEventType.InterstitialLoadedsuccess)
            {
                isInterstitialAdLoaded = true;
            }
            Debug.Log("MiniSdk event: " + eventType);
            m_callback?.Invoke(eventType);
        }
    }
}
