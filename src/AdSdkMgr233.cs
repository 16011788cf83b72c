/*
 * Wraps the ad SDK as a single shared instance. The first use of inst runs the private
 * constructor, which starts SDK initialization with the Android application context. Each show
 * method builds a fresh callback object, wires the SDK events to local logging handlers, and
 * passes the outcome on to the actions the caller supplies. The init callbacks set IsSDKInited.
 */
using UnityEngine;


public class AdSdkMgr233
{
	private const string AppKey = "YOUR_APP_KEY";
	private const int rewardVideoId = 999000000;//激励视频
	private const int interstitialId = 999000003;//插页
	/// <summary>
	/// The init callbacks set this later, not right away: true after success and back to false
	/// after failure.
	/// </summary>
	private bool IsSDKInited = false;
	
	/// <summary>
	/// Set by a static initializer, so the constructor and SDK init run once, the first time the
	/// class is used.
	/// </summary>
	public static AdSdkMgr233 inst = new AdSdkMgr233();
	private AdSdkMgr233()
    {
		InitSDK();
    }

	void	InitSDK()
    {
		Debug.Log("Start Init");
		Meta.Ad.InitCallback callback = new Meta.Ad.InitCallback();
		callback.OnInitSuccess += this.OnInitSuccessCallback;
		callback.OnInitFailed += this.OnInitFailedCallback;
		// Init finishes through the callback, so the Init Done log only means the request was
		// sent, not that the SDK is ready.
		Meta.Ad.MetaAd.InitSdk(GetApplicationContext(), AppKey, callback);
		Debug.Log("Init Done");

	}

	
	private void OnInitSuccessCallback()
	{
		Debug.Log("init success result= ok");
		IsSDKInited = true;
	}

	private void OnInitFailedCallback(int code, string msg)
	{
		Debug.Log("init error result=" + code + ",msg=" + msg);
		IsSDKInited = false;
	}

	//广告
	public void ShowVideoAd(System.Action onSucc = null, System.Action onFail = null)
    {
        // Both actions are optional. onSucc fires only when the reward event arrives. onFail fires
        // on a show failure or on a skip.
        Debug.Log("call ShowVideoAd method");
        Meta.Ad.VideoAdCallback callback = new Meta.Ad.VideoAdCallback();
        callback.OnAdShow += this.OnVideoShowCallback;
        callback.OnAdClick += this.OnVideoClickCallback;
        callback.OnAdComplete += this.OnVideoCompleteCallback;
        callback.OnAdReward += () => { OnVideoRewardCallback(); onSucc?.Invoke(); };
        callback.OnAdShowFailed += (code, msg) => { OnVideoShowFailedCallback(code, msg); onFail?.Invoke(); };
        callback.OnAdClickSkip += () => { OnVideoClickSkipCallback(); onFail?.Invoke(); };
		Meta.Ad.MetaAd.ShowVideoAd(199000001, callback);	
	}

	/// <summary>
	/// onSucc fires as soon as the ad is shown and onClose fires when it closes. A show failure
	/// runs both OnAdShowFailed handlers, the logging one and the one that calls onClose, so
	/// onClose also marks the end of a failed attempt.
	/// </summary>
	public void ShowInterstitialAd(System.Action onSucc=null,System.Action onClose=null)
    {
        Debug.Log("call ShowInterstitialAd method");
        Meta.Ad.IAdCallback callback = new Meta.Ad.IAdCallback();
        callback.OnAdShow += () => { OnInterstitiailAdShowCallback(); onSucc?.Invoke(); };
        callback.OnAdShowFailed += this.OnInterstitiailAdShowFailedCallback;
        callback.OnAdClick += this.OnInterstitiailAdClickCallback;
        callback.OnAdClose += () => { OnInterstitiailAdCloseCallback(); onClose?.Invoke(); };
		callback.OnAdShowFailed += (code, msg) =>
		{
			Debug.Log("Show interstitial fail, code = " + code + ", msg = " + msg);
			onClose?.Invoke();
		};
		Meta.Ad.MetaAd.ShowInterstitialAd(199000003, callback);

	}
	

	void OnVideoShowCallback()
	{
		Debug.Log("show video Ad success.");
	}

	void OnVideoClickCallback()
	{
		Debug.Log("click video Ad.");
	}

	void OnVideoCompleteCallback()
	{
		Debug.Log("video Ad show completed.");
	}

	void OnVideoRewardCallback()
	{
		Debug.Log("Get Ad reward done.");
		 
	}

	void OnVideoShowFailedCallback(int code, string msg)
	{
		Debug.Log("Show video fail, code = " + code + ", msg = " + msg);
	}

	void OnVideoClickSkipCallback()
	{
		Debug.Log("Show video skipped");
	}


	void OnInterstitiailAdShowCallback()
	{
		Debug.Log("interstitial ad show");
	}


	void OnInterstitiailAdShowFailedCallback(int code, string msg)
	{
		Debug.Log("interstitial ad show fail");
	}


	void OnInterstitiailAdClickCallback()
	{
		Debug.Log("interstitial ad click");
	}
	void OnInterstitiailAdCloseCallback()
	{
		Debug.Log("interstitial ad close");
	}

	//Android Code
	/// <summary>
	/// Gets the current activity.
	/// </summary>
	/// <returns>The current activity.</returns>
	public static AndroidJavaObject GetCurrentActivity()
	{
		// The using block disposes only the UnityPlayer class wrapper, once currentActivity has
		// been read.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>
	/// Gets the application context.
	/// </summary>
	/// <returns>The application context.</returns>
	public static AndroidJavaObject GetApplicationContext()
	{
		var activity = GetCurrentActivity();
		// Reaches the app context through the current Activity over JNI, so this works only in an
		// Android player.
		return activity.Call<AndroidJavaObject>("getApplicationContext");
	}

}
