/*
 * Result panel for a cleared level. Returning grants 100 coins, while a fully watched rewarded
 * video grants 300 instead. Both paths send StopLevel, which resets the board and reopens
 * ChoosePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFinalTips : UIBase
{
    public Text text_coin;
    public Button btn_three;
    public Button btn_return;
    private void Start()
    {
        btn_return.onClick.AddListener(() =>
        {
            Singleton<ConfigManager>.Instance.playerData.money += 100;
            Singleton<MessageManager>.Instance.SendMessage(MessageType.StopLevel);
        });
        btn_three.onClick.AddListener(() =>
        {
            // The first callback pays out only after a completed video. The second shows a toast
            // and keeps the panel open, so the player can still take the plain reward.
            AdSdkMgr233.inst.ShowVideoAd(() =>
            {
                Singleton<ConfigManager>.Instance.playerData.money += 300;
                Singleton<MessageManager>.Instance.SendMessage(MessageType.StopLevel);
            },
             () =>
             {
                 Toast.ShowText("完整观看视频才可获得奖励");
             });
        });
    }

    void Update()
    {
        
    }
    public override void Show()
    {
        base.Show();
        transform.SetAsLastSibling();
        // onClose also runs after an ad that showed and closed, so the toast is kept for an ad that failed.
        bool shown = false;
        // The toast appears only when the interstitial never showed, the same handling as in the
        // other result panels.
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
