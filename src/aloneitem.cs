using UnityEngine;
using UnityEngine.UI;

public class aloneitem : MonoBehaviour
{

    public string name;
    public Image img;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => {
            Singleton<MessageManager>.Instance.SendMessage(MessageType.CancleChooseSolider, name);
        });
    }

    public void InitData(string str)
    {

        //初始化路径
        name = str;
        //获取图片
        img.sprite = Singleton<ResourcesManager>.Instance.ResourcesLoad<Sprite>(ResourcesType.Sprite, "alonepanel/" + str);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
