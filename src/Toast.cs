/*
 * Short on-screen message: ShowText puts a Toast prefab under the first Canvas found and sets its
 * text, and each toast destroys itself after 3 seconds counted in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public Text text_toast;
    private float time;

    public void Init(string str)
    {
        text_toast.text = str;
    }
    public static void ShowText(string str)
    {
        Canvas cas = FindObjectOfType<Canvas>();
        GameObject toast = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.UIPanel, "Toast"), cas.transform, false);
        toast.GetComponent<Toast>().Init(str);
    }

    void Start()
    {
        
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time >= 3)
        {
            Destroy(gameObject);
        }
    }
}
