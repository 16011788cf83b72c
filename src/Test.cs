/*
 * Test scene hooks for the ad manager that write each ad outcome to a Text log.
 */
using UnityEngine;
using UnityEngine.UI;


public class Test : MonoBehaviour
{

    public Text log;
    private void Start()
    {
		// Touching inst starts SDK initialization when the scene starts.
		var temp = AdSdkMgr233.inst;


	}


	public void ShowVideo()
	{
		AdSdkMgr233.inst.ShowVideoAd(() => { Log("视频成功"); }, () => { Log("视频失败"); });

	}

	public void ShowInterstitial()
	{
		AdSdkMgr233.inst.ShowInterstitialAd(() => { Log("插屏成功"); }, () => { Log("插屏关闭"); });
	}

	void Log(string msg)
    {
		log.text += msg + "\n";
    }

	
}
