// Stand-in for the ad SDK (Meta.Ad), which cannot be had here: no ad network is reached. Init
// succeeds; a video ad shows and grants its reward; an interstitial shows and closes. With
// META_AD_NO_FILL=1 every ad reports OnAdShowFailed instead.
using System;
using UnityEngine;

namespace Meta.Ad
{
    public class InitCallback
    {
        public Action OnInitSuccess;
        public Action<int, string> OnInitFailed;
    }

    public class VideoAdCallback
    {
        public Action OnAdShow;
        public Action OnAdClick;
        public Action OnAdComplete;
        public Action OnAdReward;
        public Action<int, string> OnAdShowFailed;
        public Action OnAdClickSkip;
    }

    public class IAdCallback
    {
        public Action OnAdShow;
        public Action<int, string> OnAdShowFailed;
        public Action OnAdClick;
        public Action OnAdClose;
    }

    public static class MetaAd
    {
        const int NoFillCode = 1004;

        static bool NoFill
        {
            get { return Environment.GetEnvironmentVariable("META_AD_NO_FILL") == "1"; }
        }

        public static void InitSdk(AndroidJavaObject context, string appKey, InitCallback callback)
        {
            callback.OnInitSuccess?.Invoke();
        }

        public static void ShowVideoAd(int adId, VideoAdCallback callback)
        {
            if (NoFill)
            {
                callback.OnAdShowFailed?.Invoke(NoFillCode, "no fill");
                return;
            }
            callback.OnAdShow?.Invoke();
            callback.OnAdComplete?.Invoke();
            callback.OnAdReward?.Invoke();
        }

        public static void ShowInterstitialAd(int adId, IAdCallback callback)
        {
            if (NoFill)
            {
                callback.OnAdShowFailed?.Invoke(NoFillCode, "no fill");
                return;
            }
            callback.OnAdShow?.Invoke();
            callback.OnAdClose?.Invoke();
        }
    }
}
