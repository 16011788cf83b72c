/*
 * Drives a melee player unit that walks right a random 200 to 499 units from its start and then
 * hits the nearest enemy once a second. Awake registers the "tz" and "tzammo" frame sets with this
 * object's FrameAnimation. Start enters Move and plays the walk loop. Update runs a Move/Att/Die
 * state switch and refreshes the health bar. The hit that drops hp to zero removes the unit from
 * ConfigManager's player list and counts a loss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playertz : Player
{
    public List<Sprite> tzsprilist = new List<Sprite>();//移动动画序列
    public List<Sprite> tzammosprilist = new List<Sprite>();//攻击动画序列
    private int hp = 65;
    private int att = 6;

    private void Awake()
    {
        Addtzsprite();
        Addtzammosprite();
    }
    /// <summary>
    /// 添加tz动画
    /// </summary>
    private void Addtzammosprite()
    {
        // This loads frames 1 and 2. Resources.Load returns null for a missing path, and that null
        // is still added to the list.
        for (int i = 1; i < 3; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/tzammo/" + i.ToString());
            tzammosprilist.Add(sprite);
        }

        gameObject.GetComponent<FrameAnimation>().addAnim("tzammo", tzammosprilist);
    }
    private void Addtzsprite()
    {
        // This loads frames 1 to 3.
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/tz/" + i.ToString());
            tzsprilist.Add(sprite);
        }

        gameObject.GetComponent<FrameAnimation>().addAnim("tz", tzsprilist);
    }
    private float posx;
    private float finalposx;
    /// <summary>
    /// 血量显示图
    /// </summary>
    public Image img_hp;
    public State state;
    protected override void Start()
    {
        base.Start();
        state = State.Move;
        posx = Random.Range(200, 500);
        finalposx = transform.localPosition.x + posx;
        Move();
    }


    private void Update()
    {
        // The bar divides by 65, the starting hp, so 39 hp shows a 0.6 fill.
        img_hp.fillAmount = hp/65f;
        switch (state)
        {
            case State.Move:
                // The unit moves 100 units per second in its own right direction until
                // localPosition.x reaches the target chosen in Start.
                transform.Translate(Vector3.right*Time.deltaTime*100);
                if (transform.localPosition.x>=finalposx)
                {
                    state = State.Att;
                }
                break;
            case State.Att:
                // Because time starts at 1, the first strike lands on the first Att frame; after
                // that, strikes come once per second.
                time += Time.deltaTime;
                if (time>=1)
                {
                    Fire(att);
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }

    private float time=1;

    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp -= att;
        // The hp + att > 0 test is true only on the hit that crosses zero. At 4 hp, a hit of 6
        // leaves -2 and passes once; later hits on a negative hp are skipped.
        if (hp<=0 && hp+att>0)
        {
            Singleton<ConfigManager>.Instance.playerlist.Remove(gameObject);
            Singleton<ConfigManager>.Instance.losecount++;
            Object.Destroy(gameObject);
        }
    }
    public override void Die()
    {
        base.Die();
        Object.Destroy(gameObject);
    }

    public override void Fire(int att)
    {
        base.Fire(att);
        // The attack loop starts even with no enemies present. Sound and damage require enemylist
        // to be non-empty before SearchNearest is called.
        gameObject.GetComponent<FrameAnimation>().playAnim("tzammo", true, null);
        if (Singleton<ConfigManager>.Instance.enemylist.Count>0)
        {
            gameObject.GetComponent<AudioSource>().Play();
            Singleton<ConfigManager>.Instance.SearchNearest(this).GetComponent<Enemy>().BeAtt(att);
        }
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("tz", true, null);
    }
}
