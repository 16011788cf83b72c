/*
 * Keeps a 1000-point health for the room and shows its bar background for two seconds after it is
 * hit. When health reaches zero it opens a defeat panel once, chosen by the mode of the
 * WaveController on the canvas's parent. A RefreshToggle message restores full health and re-arms
 * the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class room : MonoBehaviour
{
    public Image img_hp;
    public Image img_hpbg;
    private int hp=1000;
    private Canvas cas;
    private bool istip = true;
    // Start is called before the first frame update
    void Start()
    {
        cas = FindObjectOfType<Canvas>();
        Singleton<MessageManager>.Instance.AddListenner(MessageType.RefreshToggle, RefreshToggle);
    }
    /// <summary>
    /// 刷新房间血量显示
    /// </summary>
    /// <param name="obj"></param>
    private void RefreshToggle(object obj)
    {
        hp = 1000;
        istip = true;
        StopCoroutine(HideHP());
    }
    /// <summary>
    /// 房间受到伤害
    /// </summary>
    /// <param name="att"></param>
    public void BeAtt(int att)
    {
        hp -= att;
        if (gameObject.activeInHierarchy)
        {
            // A hide timer starts only when the background is hidden, so hits within the two
            // seconds don't extend it; the bar hides two seconds after the first hit.
            if (!img_hpbg.gameObject.activeInHierarchy)
            {
                img_hpbg.gameObject.SetActive(true);
                StartCoroutine(HideHP());
            }
        }
    }
    /// <summary>
    ///延迟2秒隐藏
    /// </summary>
    /// <returns></returns>
    IEnumerator HideHP()
    {
        yield return new WaitForSeconds(2);
        if (img_hpbg.gameObject.activeInHierarchy)
        {
            img_hpbg.gameObject.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The canvas must have a parent holding a WaveController; modes other than Alone and Level
        // do nothing here.
        switch (cas.transform.parent.gameObject.GetComponent<WaveController>().mode)
        {
            case Mode.Alone:
                // istip lets the panel open once per depletion; further damage below zero can't
                // reopen it until RefreshToggle resets the flag.
                if (hp <= 0 && istip)
                {
                    Singleton<UIManager>.Instance.OpenUI(PanelName.AloneFinalTips);
                    istip = false;
                }
                break;
            case Mode.Level:
                if (hp <= 0 && istip)
                {
                    Singleton<UIManager>.Instance.OpenUI(PanelName.LevelFinalTipsF);
                    istip = false;
                }
                break;
        }
        // hp can go below zero. Image clamps the fill to 0–1, and 250 hp shows a 0.25 fill.
        img_hp.fillAmount = hp / 1000f;
    }
    
}
