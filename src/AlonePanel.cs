/*
 * Pre-game panel where the player reviews the chosen unit types, buys attack and health upgrades,
 * and starts play. It builds five slots under toggleparent from AloneModel.alonelist and rebuilds
 * them when RefreshAlonelist or RefreshToggle arrives. The start button reads the mode from the
 * WaveController two levels up the hierarchy and hands the selection to MainModel. It then sends
 * NextLevel for level mode or StartWave for endless mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlonePanel : UIBase
{
    public Button btn_upatt;
    public Button btn_uphp;

    public Text text_att;
    public Text text_hp;
    public Text text_localmoney1;
    public Text text_localmoney2;

    public Button btn_start;
    public Button btn_solider;

    List<GameObject> togglelist = new List<GameObject>();

    public Transform toggleparent;
    public Text text_mode;

    AloneModel model;
    MainModel mainmodel;
    SoliderModel solidermodel;
    private void Awake()
    {
        // Subscribing in Awake lets the panel hear refresh messages before Start runs its first
        // build.
        Singleton<MessageManager>.Instance.AddListenner(MessageType.RefreshAlonelist, RefreshAlonelist);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.RefreshToggle, RefreshToggle);
        model = Singleton<ModelManager>.Instance.GetModel<AloneModel>();
        mainmodel = Singleton<ModelManager>.Instance.GetModel<MainModel>();
        solidermodel = Singleton<ModelManager>.Instance.GetModel<SoliderModel>();
    }

    /// <summary>
    /// Handles RefreshToggle, which WaveController sends after emptying the models. It destroys the
    /// current slot objects and builds new ones from the current alonelist.
    /// </summary>
    private void RefreshToggle(object obj)
    {
        for (int i = 0; i < togglelist.Count; i++)
        {
            Destroy(togglelist[i]);
        }
        CreatAloneList();
    }

    private void RefreshAlonelist(object obj)
    {
        for (int i = 0; i < togglelist.Count; i++)
        {
            Destroy(togglelist[i]);
        }
        CreatAloneList();
    }

    void Start()
    {
        btn_start.onClick.AddListener(() =>
        {
            // Filled slots are created before empty ones, so an aloneitem2 on the first child
            // means at least one unit type is selected.
            if (toggleparent.GetChild(0).gameObject.GetComponent<aloneitem2>() != null)
            {
                mainmodel.bottomlist = model.alonelist;
                Singleton<UIManager>.Instance.OpenUI(PanelName.MainPanel);
                Singleton<UIManager>.Instance.CloseUI(PanelName.AlonePanel);
                // The mode lives on the WaveController of this panel's grandparent, and
                // ChoosePanel sets it before this panel opens.
                if (this.transform.parent.parent.gameObject.GetComponent<WaveController>().mode == Mode.Level)
                Singleton<MessageManager>.Instance.SendMessage(MessageType.NextLevel);
                else if (this.transform.parent.parent.gameObject.GetComponent<WaveController>().mode == Mode.Alone)
                    Singleton<MessageManager>.Instance.SendMessage(MessageType.StartWave);
            }
            else
            {
                Toast.ShowText("未选择兵种");
            }
        });
        btn_solider.onClick.AddListener(() =>
        {
            Singleton<UIManager>.Instance.OpenUI(PanelName.SoliderPanel);
        });
        btn_upatt.onClick.AddListener(() =>
        {
            if (Singleton<ConfigManager>.Instance.playerData.money>= Singleton<ConfigManager>.Instance.playerData.upattneed)
            {
                Singleton<ConfigManager>.Instance.playerData.money -= Singleton<ConfigManager>.Instance.playerData.upattneed;
                // Each attack upgrade raises its own price by 18. With 150 money and a price of
                // 100, one click leaves 50 money, a price of 118 and attack +1.
                Singleton<ConfigManager>.Instance.playerData.upattneed += 18;
                Singleton<ConfigManager>.Instance.playerData.att++;
            }
            else
            {
                Toast.ShowText("金币不足");
            }
        });
        btn_uphp.onClick.AddListener(() =>
        {
            if (Singleton<ConfigManager>.Instance.playerData.money >= Singleton<ConfigManager>.Instance.playerData.uphpneed)
            {
                Singleton<ConfigManager>.Instance.playerData.money -= Singleton<ConfigManager>.Instance.playerData.uphpneed;
                // Health upgrades work the same way, but the price grows by 16 per purchase.
                Singleton<ConfigManager>.Instance.playerData.uphpneed += 16;
                Singleton<ConfigManager>.Instance.playerData.hp++;
            }
            else
            {
                Toast.ShowText("金币不足");
            }
        });
        CreatAloneList();
    }

    private void CreatAloneList()
    {
        foreach (var item in model.alonelist.Keys)
        {
            // Creates one filled slot per selected unit key and initialises it with that key.
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "aloneitem2"), toggleparent);
            go.GetComponent<aloneitem2>().InitData(item);
            togglelist.Add(go);
        }
        // Pads the list with empty slots up to five in total. Two selections add three empty
        // slots, and five or more add none.
        for(int i = 0; i < 5 - model.alonelist.Count; i++)
        {
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "aloneitem1"), toggleparent);
            togglelist.Add(go);
        }
    }

    void Update()
    {
        // The mode label is chosen every frame, so a mode change made while the panel is open
        // shows at once.
        switch (this.transform.parent.parent.gameObject.GetComponent<WaveController>().mode)
        {
            case Mode.Alone:
                text_mode.text = "无尽模式";
                break;
            case Mode.Level:
                text_mode.text = "闯关模式";
                break;
        }
        text_localmoney1.text =Singleton<ConfigManager>.Instance.playerData.money.ToString();
        text_localmoney2.text = Singleton<ConfigManager>.Instance.playerData.money.ToString();
        text_att.text = Singleton<ConfigManager>.Instance.playerData.att.ToString();
        text_hp.text = Singleton<ConfigManager>.Instance.playerData.hp.ToString();
    }
}
