using UnityEngine;
using UnityEngine.EventSystems;

public class clickmask : MonoBehaviour, IPointerClickHandler
{

    
    public void OnPointerClick(PointerEventData eventData)
    {
       GameObject gameO =  GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "click"), this.transform, false);
        gameO.transform.position = Input.mousePosition;
   
        //传播当前的点击位置
        Singleton<MessageManager>.Instance.SendMessage(MessageType.Click,Input.mousePosition.y);
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
