/*
 * Shows the end-of-run summary for endless mode. Each frame it copies the per-type kill counters
 * and the loss counter from ConfigManager into text fields, and it shows their sum as the total.
 * The continue button sends StopWave, which WaveController handles by clearing the run and
 * reopening ChoosePanel. Show brings the panel to the front and requests an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class AloneFinalTips : UIBase
{
    public Button btn_continue;
    public Button btn_share;
    public Text text_eynum;
    public Text text_lnum;
    public Text text_lhnum;
    public Text text_lynum;
    public Text text_tznum;
    public Text text_xmnum;
    public Text text_hxnum;
    public Text text_wynum;
    public Text text_enemynum;
    public Text text_historynum;
    public Text text_losenum;
    public Text text_timenum;

    void Start()
    {
        btn_continue.onClick.AddListener(() =>
        {
            Singleton<MessageManager>.Instance.SendMessage(MessageType.StopWave);
        });
    }

    void Update()
    {
        // The counts are refreshed every frame rather than once in Show, so counts that change
        // while the panel is open still appear. Each line has an "x  " prefix, so a count of 3
        // reads "x  3".
        text_eynum.text = "x  "+Singleton<ConfigManager>.Instance.eycount.ToString();
        text_lnum.text = "x  "+Singleton<ConfigManager>.Instance.lcount.ToString();
        text_lhnum.text = "x  "+Singleton<ConfigManager>.Instance.lhcount.ToString();
        text_lynum.text = "x  "+Singleton<ConfigManager>.Instance.lycount.ToString();
        text_hxnum.text = "x  "+Singleton<ConfigManager>.Instance.hxcount.ToString();
        text_xmnum.text = "x  "+Singleton<ConfigManager>.Instance.xmcount.ToString();
        text_wynum.text = "x  "+Singleton<ConfigManager>.Instance.wycount.ToString();
        text_tznum.text = "x  "+Singleton<ConfigManager>.Instance.tzcount.ToString();
        // The total is the sum of the same eight counters shown above: 3 + 2 + 0 + 1 + 0 + 0 + 4 +
        // 0 gives 10. A counter added above must also be added here.
        text_enemynum.text = (Singleton<ConfigManager>.Instance.eycount + Singleton<ConfigManager>.Instance.lcount+ Singleton<ConfigManager>.Instance.lhcount+ Singleton<ConfigManager>.Instance.lycount+ Singleton<ConfigManager>.Instance.hxcount+ Singleton<ConfigManager>.Instance.xmcount+ Singleton<ConfigManager>.Instance.wycount+ Singleton<ConfigManager>.Instance.tzcount).ToString();
        text_losenum.text = Singleton<ConfigManager>.Instance.losecount.ToString();
    }
    public override void Show()
    {
        base.Show();
        // Being the last sibling makes this panel draw over the others under the same parent.
        transform.SetAsLastSibling();
        // onClose also runs after an ad that showed and closed, so the toast is kept for an ad that failed.
        bool shown = false;
        // The first callback records that the ad appeared. The second runs when the ad flow ends,
        // and it toasts only if the first never ran.
        AdSdkMgr233.inst.ShowInterstitialAd(() =>
        {
            shown = true;
        }, () =>
        {
            if (!shown)
            {
                Toast.ShowText("广告拉取失败");
            }
        });
    }
}
