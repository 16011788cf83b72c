using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Explosion effect that plays its frames once and then destroys itself.
/// </summary>
public class wyboom : MonoBehaviour
{
    public List<Sprite> wyboomsprilist = new List<Sprite>();//动作序列集
    private void Awake()
    {
        Addwyboomsprite();
    }
    /// <summary>
    /// 添加wyboom动作
    /// </summary>
    private void Addwyboomsprite()
    {
        // The loop bound is exclusive, so frames 1 to 6 are loaded.
        for (int y = 1; y < 7; y++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/wyboom/" + y.ToString());
            wyboomsprilist.Add(sprite);
        }

        gameObject.GetComponent<FrameAnimation>().addAnim("wyboom", wyboomsprilist);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Played without looping, with Attack as the end callback, so the effect lives 6 × 0.2 s =
        // 1.2 s.
        gameObject.GetComponent<FrameAnimation>().playAnim("wyboom", false, Attack);
    }

    private void Attack()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
