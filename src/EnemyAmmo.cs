/*
 * Enemy projectile that loads a three-frame lammo clip and plays the clip its spawner chose. On
 * the animation callback it damages a Player or room target by tag, then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAmmo : MonoBehaviour
{
    public int damage;
    //子弹打的目标
    public GameObject target;

    public string spritelist;
    public bool isloop;
    public List<Sprite> lammosprilist = new List<Sprite>();


    private void Awake()
    {
        Addlammosprite();
    }

    //添加敌人子弹动画
    private void Addlammosprite()
    {
        //遍历取出
        for (int i = 1; i < 2; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/lammo/" + i);
            lammosprilist.Add(spr);
        }
        Sprite spr2 = Resources.Load<Sprite>("Sprite/lammo/2");
        lammosprilist.Add(spr2);
        Sprite spr3 = Resources.Load<Sprite>("Sprite/lammo/3");
        lammosprilist.Add(spr3);

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("lammo", lammosprilist);

    }

    private void Start()
    {
        gameObject.GetComponent<FrameAnimation>().playAnim(spritelist, isloop, Att);
    }

    //攻击伤害
    public void Att()
    {
        if (target != null)
        {
            // A target with a tag other than player or room takes no damage, but the projectile is
            // still destroyed. A null target (gone before the callback) also just removes it.
            if (target.transform.tag == "player")
            {
                target.GetComponent<Player>().BeAtt(damage);
            }

            if (target.transform.tag == "room")
            {
                target.GetComponent<room>().BeAtt(damage);
            }
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private float time;
    private float time1;

}
