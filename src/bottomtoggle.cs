using UnityEngine;
using UnityEngine.UI;

public class bottomtoggle : MonoBehaviour
{
    //图片路径
    public Image img_icon;
    public string name;
    //数量
    public int need;
    public Text text_engine;


    public void InitData(string str , int localneed)
    {
      
        //初始化路径
        img_icon.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "bottomtoggle/" + str);
        name = str;
        need = localneed;
        text_engine.text = "x" + localneed;
    }

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(()=> {
     
            //发消息
            Singleton<MessageManager>.Instance.SendMessage(MessageType.ChooseBottomlist, this);

        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
