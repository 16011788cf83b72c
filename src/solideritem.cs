/*
 * Represents one soldier entry on a panel. InitData copies stats from a SoliderData and picks the
 * icon folder and lock overlay from its islock flag. Clicking the button broadcasts a
 * ChooseSolider message that carries this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class solideritem : MonoBehaviour
{
    /// <summary>
    /// 是否已解锁
    /// </summary>
    public Image img_lock;
    /// <summary>
    /// 士兵图片
    /// </summary>
    public Image img_icon;
    /// <summary>
    /// This field hides the inherited Object.name, so assigning it leaves the object's own name
    /// unchanged.
    /// </summary>
    public string name;

    public bool islock;

    public bool bechoose;

    public int need;
    public int att;
    public int def;
    public int hp;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(()=> { 
            // The payload is a one-element object array holding this item, so listeners can read
            // its stats and lock state.
            Singleton<MessageManager>.Instance.SendMessage(MessageType.ChooseSolider, new object[] { this }); 
        });
    }
    public void InitData(SoliderData data)
    {
        name = data.name;
        need = data.need;
        att = data.att;
        def = data.def;
        hp = data.hp;
        // islock 0 means unlocked, with the icon from soliderpanel1 and the lock hidden; any other
        // value uses soliderpanel2 and shows the lock.
        if (data.islock == 0)
        {
            img_icon.sprite= Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "soliderpanel1/" + data.name);
            img_lock.gameObject.SetActive(false);
            islock = false;
        }
        else
        {
            img_icon.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "soliderpanel2/" + data.name);
            img_lock.gameObject.SetActive(true);
            islock = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
