/*
 * Projectile aimed at an Enemy. It plays a frame animation, and when FrameAnimation invokes its
 * callback it damages that Enemy and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ammo : MonoBehaviour
{
    public int damage;
    //子弹打的目标
    public GameObject target;

    public string spritelist;
    public bool isloop;
    public List<Sprite> eyammosprilist = new List<Sprite>();

    private void Awake()
    {
        Addeyammosprite();
    }

    //添加敌人子弹动画
    private void Addeyammosprite()
    {
        // Loads frames 1 to 5 from Sprite/eyammo and registers them as the eyammo clip.
        for (int i = 1; i < 6; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/eyammo/" + i);
            eyammosprilist.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("eyammo", eyammosprilist);

    }
    void Start()
    {
        // Runs in Start, which comes after the spawner has set spritelist, isloop and target right
        // after Instantiate.
        gameObject.GetComponent<FrameAnimation>().playAnim(spritelist, isloop, Att);
    }

    //攻击伤害
    private void Att()
    {
        if (target != null)
        {
            target.GetComponent<Enemy>().BeAtt(damage);
        }

        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private float time;
    private float time1;

}
