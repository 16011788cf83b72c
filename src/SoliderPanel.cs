/*
 * Team-selection screen. The left column shows eight soldier items from config, and choosing one
 * shows its stats and image. The choose button toggles the shown soldier in and out of
 * SoliderModel.solideritemlist, up to five picks. The right column shows the picks padded with
 * empty slots to five. The return button hands the picks to AloneModel, broadcasts
 * RefreshAlonelist and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SoliderPanel : UIBase
{
    public Button btn_return;
    public Transform leftparent;
    public Transform rightparent;
    /// <summary>
    /// The soldier shown in the detail view; set to the first left item in Start and replaced by
    /// ChooseSolider, then read by the button handlers.
    /// </summary>
    private solideritem item;
    public Button btn_choose;
    public Image img_dui;
    public Image img_jianying;
    public Text text_lock;
    public Text text_att;
    public Text text_def;
    public Text text_hp;
    private SoliderModel model;
    private AloneModel alonemodel;
    private List<GameObject> gamelist=new List<GameObject>();
    private List<GameObject> itemlist=new List<GameObject>();
    

    private void Awake()
    {
        // Handlers are registered in Awake, so they exist before Start builds the lists.
        Singleton<MessageManager>.Instance.AddListenner(MessageType.ChooseSolider,ChooseSolider);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.CancleChooseSolider,CancleChooseSolider);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.RefreshToggle,RefreshToggle);
        model = Singleton<ModelManager>.Instance.GetModel<SoliderModel>();
        alonemodel = Singleton<ModelManager>.Instance.GetModel<AloneModel>();
    }

    /// <summary>
    /// Rebuilds both columns from the model and config.
    /// </summary>
    private void RefreshToggle(object obj)
    {
        RefreshRighttoggle();
        RefreshLefttoggle();
    }

    private void RefreshLefttoggle()
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            Destroy(itemlist[i]);
        }
        itemlist.Clear();
        CreatLefttogggle();
    }
    /// <summary>
    /// Unpicks by name: clears bechoose on every matching left item and removes the name from the
    /// model. If that soldier is the unlocked one on display, the tick is hidden and its image
    /// drops to half opacity.
    /// </summary>
    private void CancleChooseSolider(object obj)
    {

       var name = (obj as object[])[0].ToString();
        for (int i = 0; i < leftparent.childCount; i++)
        {
            if (leftparent.GetChild(i).gameObject.GetComponent<solideritem>().name == name)
            {
                leftparent.GetChild(i).gameObject.GetComponent<solideritem>().bechoose = false;
            }
        }

        model.RemoveSolideritemlist(name);
        if (item.name == name && !item.islock)
        {
            item.bechoose = false;
            img_dui.gameObject.SetActive(item.bechoose);

            img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "middleanimal/" + item.name);
            if (item.bechoose)
            {
                img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            }
            else
            {
                img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = .5f;
            }

            img_jianying.SetNativeSize();
        }

        RefreshRighttoggle();
    }

    /// <summary>
    /// Unlocked soldiers show their "middleanimal" image at full opacity when picked and half when
    /// not, with the green unlocked label. Locked ones show their "jianying" image at full opacity
    /// with the red label.
    /// </summary>
    private void ChooseSolider(object obj)
    {
        var arr = obj as object[];
        item = arr[0] as solideritem;
        img_dui.gameObject.SetActive(item.bechoose);
        if (!item.islock)
        {
            img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite,"middleanimal/"+item.name);
            if (item.bechoose)
            {
                img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            }
            else
            {
                img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = .5f;
            }

            text_lock.text = "已解锁";
            text_lock.color=new Color(0.6131337f, 0.8470588f, 0.4274498f, 1);
        }
        else
        {
            img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite,"jianying/"+item.name);
            img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            text_lock.text = "未解锁";
            text_lock.color=new Color(0.8980392f, 0.3843137f, 0.3843137f, 1);
        } 
        
      
        text_att.text=item.att.ToString();
        text_def.text = item.def.ToString();
        text_hp.text = item.hp.ToString();
        img_jianying.SetNativeSize();
    }

    /// <summary>
    /// Builds both columns, then shows the first left item as unpicked, at half opacity if
    /// unlocked.
    /// </summary>
    void Start()
    {
        CreatLefttogggle();
        CreatRightlist();
        item=leftparent.GetChild(0).gameObject.GetComponent<solideritem>();
        
        if (!item.islock)
        {
            img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite,"middleanimal/"+item.name);
            img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = .5f;
            text_lock.text = "已解锁";
            text_lock.color=new Color(0.6131337f, 0.8470588f, 0.4274498f, 1);
        }
        else
        {
            img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite,"jianying/"+item.name);
            img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            text_lock.text = "未解锁";
            text_lock.color=new Color(0.8980392f, 0.3843137f, 0.3843137f, 1);
        }
        text_att.text=item.att.ToString();
        text_def.text = item.def.ToString();
        text_hp.text = item.hp.ToString();
        
        
        
        btn_return.onClick.AddListener(() =>
        {
            alonemodel.alonelist=model.solideritemlist;
            Singleton<MessageManager>.Instance.SendMessage(MessageType.RefreshAlonelist);
            Singleton<UIManager>.Instance.CloseUI(PanelName.SoliderPanel);
        } );
        btn_choose.onClick.AddListener(() =>
        {
            // A pick is dropped at any time, but a new one is taken only while fewer than 5 are picked.
            bool canchoose = !item.islock && (item.bechoose || model.solideritemlist.Count < 5);
            // Toggles the pick and refreshes the tick and image opacity to match.
            if (canchoose)
            {
                item.bechoose=!item.bechoose;
                img_dui.gameObject.SetActive(item.bechoose);

                img_jianying.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "middleanimal/" + item.name);
                if (item.bechoose)
                {
                    img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                }
                else
                {
                    img_jianying.gameObject.GetComponent<CanvasGroup>().alpha = .5f;
                }

                img_jianying.SetNativeSize();
            }
            // Syncs the model and every left item with the same name. When the pick is refused,
            // nothing changes, but the right column is still rebuilt.
            if (canchoose)
            {
                if (item.bechoose)
                {
                    model.AddSolideritemlist(item.name,item.need);   
                    for (int i = 0; i < leftparent.childCount; i++)
                    {
                        if (leftparent.GetChild(i).gameObject.GetComponent<solideritem>().name == item.name)
                        {
                            leftparent.GetChild(i).gameObject.GetComponent<solideritem>().bechoose = true;
                        }
                    }
                   
                }
                else
                {
                    model.RemoveSolideritemlist(item.name);
                    for (int i = 0; i < leftparent.childCount; i++)
                    {
                        if (leftparent.GetChild(i).gameObject.GetComponent<solideritem>().name == item.name)
                        {
                            leftparent.GetChild(i).gameObject.GetComponent<solideritem>().bechoose = false;
                        }
                    }
                }
               
            }
            RefreshRighttoggle();
        });
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame; the new right-column items are created at
    /// once.
    /// </summary>
    private void RefreshRighttoggle()
    {
        for (int i = 0; i < gamelist.Count; i++)
        {
            Destroy(gamelist[i]);
        }
        gamelist.Clear();
         CreatRightlist();
    }

    /// <summary>
    /// One aloneitem per picked name, then aloneitem1 placeholders up to five; e.g. 2 picks give 2
    /// items and 3 placeholders.
    /// </summary>
    private void CreatRightlist()
    {
        foreach (string key in model.solideritemlist.Keys)
        {
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "aloneitem"), rightparent, false);
            go.GetComponent<aloneitem>().InitData(key);
            gamelist.Add(go);
        }
        for (int i = 0; i < 5-model.solideritemlist.Count; i++)
        {
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "aloneitem1"), rightparent, false);
            gamelist.Add(go);
        }
    }

    /// <summary>
    /// Always builds eight items from soliderDatalist indices 0 to 7, so the config needs at least
    /// eight entries.
    /// </summary>
    private void CreatLefttogggle()
    {
        for (int i = 0; i < 8; i++)
        {
            GameObject go = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "solideritem"), leftparent, false);
            go.GetComponent<solideritem>().InitData(Singleton<ConfigManager>.Instance.soliderDatalist[i]);
            itemlist.Add(go);
        }
    }
   
    void Update()
    {
        

    }
}
