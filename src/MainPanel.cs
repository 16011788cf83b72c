/*
 * Battle HUD. Energy refills over time and is spent to spawn the selected unit type at the clicked
 * height. The panel shows energy, deaths, wave and time, and rebuilds the bottom unit toggles from
 * MainModel. It reacts to RefreshToggle, Click and ChooseBottomlist messages, and choosetoggle
 * carries the current pick from ChooseBottomlist to Click. Two ad-gated buttons start coroutines
 * that send reinforcements or drop bombs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainPanel : UIBase
{
    /// <summary>
    /// Energy pool: starts at 30, gains 1 per second while under 100, and drives the fill bar as
    /// engine / 100.
    /// </summary>
    private float engine = 30;
    public Button btn_help;
    public Button btn_fire;
    private Canvas cas;
    public Image img_engine;
    public Text text_engine;
    public Text text_wave;
    private MainModel model;
    public Text text_death;
    private bottomtoggle choosetoggle;
    public Transform bottomparent;
    private List<GameObject> bottomtogglelist=new List<GameObject>();
    public GameObject gamecontorller;
    public Text text_time;
    private void Awake()
    {
        cas = FindObjectOfType<Canvas>();
        // Needs ModelManager.LoadAllModel to have run, as GameCenter.Awake does.
        model = Singleton<ModelManager>.Instance.GetModel<MainModel>(); 
    }
    private void Start()
    {
        Singleton<MessageManager>.Instance.AddListenner(MessageType.RefreshToggle,RefreshToggle);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.Click,Click);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.ChooseBottomlist,ChooseBottomlist);
        RefreshBottomtoggle();
        btn_help.onClick.AddListener(() =>
        {
            // The reinforcement coroutine starts only after the video ad succeeds; a failure shows
            // a toast instead.
            AdSdkMgr233.inst.ShowVideoAd(() =>
            {
                StartCoroutine(callFriend());
            }, () =>
            {
                Toast.ShowText("广告拉取失败");
            });
            
        });
        btn_fire.onClick.AddListener(() =>
        {
            AdSdkMgr233.inst.ShowVideoAd(() =>
            {
                StartCoroutine(helpBoom());
            }, () =>
            {
                Toast.ShowText("广告拉取失败");
            });
           
        });
    
    }

    private void RefreshToggle(object obj)
    {
        RefreshBottomtoggle();
    }

    /// <summary>
    /// After 1.5 s, each of the first four soldier types (indices 0 to 3) spawns twice at local x =
    /// -960 and a random y from -320 to 321, 0.4 s apart. After another second, types from index 5
    /// on spawn once each.
    /// </summary>
    private IEnumerator callFriend()
    {
        yield return new WaitForSeconds(1.5f);
        for (int a = 0;a<2;a++)
        {
            for (int i = 0; i < Singleton<ConfigManager>.Instance.soliderDatalist.Count; i++)
            {
                if (i < 4)
                {
                    var y = UnityEngine.Random.Range(-320, 322);
                    GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "player_" + Singleton<ConfigManager>.Instance.soliderDatalist[i]
                            .name), cas.transform, false);
                    go.transform.localPosition=new Vector3(-960, y,0);
                    Singleton<ConfigManager>.Instance.playerlist.Add(go);
                    yield return new WaitForSeconds(.4f);

                }
                
            }
        }

        yield return new WaitForSeconds(1);
        for (int i = 0; i < Singleton<ConfigManager>.Instance.soliderDatalist.Count; i++)
        {
            if (i > 4)
            {
                var y = UnityEngine.Random.Range(-320, 322);
                GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "player_" + Singleton<ConfigManager>.Instance.soliderDatalist[i]
                        .name), cas.transform, false);
                go.transform.localPosition=new Vector3(-960, y,0);
                Singleton<ConfigManager>.Instance.playerlist.Add(go);
                yield return new WaitForSeconds(.4f);

            }
                
           
        }
    }

    /// <summary>
    /// After 1 s, every enemy takes 30 damage, and then 50 bomb effects fall 0.1 s apart at screen
    /// positions x 1420 to 1919, y 300 to 879.
    /// </summary>
    private IEnumerator helpBoom()
    {
        yield return new WaitForSeconds(1);
        // Iterating from the end keeps the loop valid if a hit enemy removes itself from
        // enemylist.
        for (int i = Singleton<ConfigManager>.Instance.enemylist.Count - 1; i >= 0; i--)
        {
            Singleton<ConfigManager>.Instance.enemylist[i].GetComponent<Enemy>().BeAtt(30);
        }
        for (int i = 0; i < 50; i++)
        {
            var x = UnityEngine.Random.Range(1420, 1920);
            var y = UnityEngine.Random.Range(300, 880);
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "helpboom"), cas.transform, false);
            go.transform.position = new Vector3(x, y);
            yield return new WaitForSeconds(0.1f);

        }
    }
    private void ChooseBottomlist(object obj)
    {
        // SendMessage delivers its params as one object[], whose first element is the chosen
        // toggle.
        var arr = obj as object[];
        choosetoggle = arr[0] as bottomtoggle;
    }

    /// <summary>
    /// Old toggles are destroyed, then one toggle is created for each bottomlist entry from its key
    /// and value.
    /// </summary>
    private void RefreshBottomtoggle()
    {
        for (int i = 0; i < bottomtogglelist.Count; i++)
        {
            Destroy(bottomtogglelist[i]);
        }
        bottomtogglelist.Clear();
        foreach (var item in model.bottomlist)
        {
            GameObject toggleobj = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "bottomtoggle"), bottomparent, false);
            toggleobj.GetComponent<bottomtoggle>().InitData(item.Key, item.Value);
            bottomtogglelist.Add(toggleobj);

        }
    }

    private void Click(object obj)
    {
        var arr = obj as object[];
        // The first argument is the click's y in pixels; minus 540 it becomes the canvas-local y,
        // e.g. 800 gives 260.
        float y = (float.Parse(arr[0].ToString()) - 540);
        if (choosetoggle != null)
        {
            // Cost is deducted and the unit is spawned only when energy covers it; otherwise a
            // toast is shown and nothing changes.
            if (engine >= choosetoggle.need)
            {
                engine -= choosetoggle.need;
                GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "player_" + choosetoggle.name), cas.transform, false);
                go.transform.localPosition=new Vector3(-960, y,0);
                Singleton<ConfigManager>.Instance.playerlist.Add(go);
            }
            else
            {
                Toast.ShowText("能量不足");
            }
        }
        else
        {
            Toast.ShowText("请选择兵种");
        }
        
    }

    /// <summary>
    /// Formats seconds as minutes and seconds: 7.8 gives "00 : 07", 75 gives "01 : 15", 615 gives
    /// "10 : 15".
    /// </summary>
    private void ShowTime(Text text,float time)
    {
        if (time < 10)
        {
            text.text = "00 : 0" + Mathf.FloorToInt(time).ToString();
        }
        else if (time < 60)
        {
            text.text = "00 : " + Mathf.FloorToInt(time).ToString();
        }
        else if(time<600)
        {
            text.text = "0"+(Mathf.FloorToInt(time)/60).ToString() + " : " +(Mathf.FloorToInt(time)%60).ToString("00");
        }
        else
        {
            text.text = (Mathf.FloorToInt(time)/60).ToString() + " : " +(Mathf.FloorToInt(time)%60).ToString("00");
        }
        
    }
    void Update()
    {
        img_engine.fillAmount = engine / 100;
        text_engine.text=Mathf.FloorToInt(engine).ToString();
        text_death.text="x" +Singleton<ConfigManager>.Instance.deathcount.ToString();
        
        // The WaveController on the grandparent picks the display: Alone shows wave number and
        // timer, Level shows current and total waves plus the player's level.
        WaveController wavecon = transform.parent.parent.gameObject.GetComponent<WaveController>();
        switch (wavecon.mode)
        {
            case Mode.Alone:
                text_wave.text="第 " + wavecon.wavenum.ToString()+" 波";
                ShowTime(text_time,Singleton<ConfigManager>.Instance.time);
                break;
            case Mode.Level:
                text_wave.text="第"+wavecon.locallevelwave.ToString()+"/"+wavecon.alllevelwave.ToString()+"波";
                text_time.text="第"+Singleton<ConfigManager>.Instance.playerData.level.ToString()+"关";
                break;
        }
        if (engine < 100)
        {
            engine += Time.deltaTime;
        }

        // An empty toggle bar is rebuilt from the model.
        if (bottomparent.childCount==0)
        {
            RefreshBottomtoggle();
        }
        Singleton<ConfigManager>.Instance.time += Time.deltaTime;
    }
}
