using UnityEngine;
using UnityEngine.UI;

public class aloneitem2 : MonoBehaviour
{

    public string name;
    public Image img;
    // Start is called before the first frame update
    void Start()
    {
        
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
