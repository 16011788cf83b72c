/*
 * Enemy that walks left a random distance, then attacks once a second. Each attack plays its
 * looping eylaugh clip and launches an enemyeyammo projectile, either at the nearest target from
 * ConfigManager or, when playerlist is empty, at the object named img_myroom. Awake registers
 * three clips built from Sprite/ey and Sprite/eytail. Damage taken adds the global player attack
 * bonus, and the killing hit records the kill in ConfigManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyey : Enemy
{

    private float posx; //移动的相对距离
    private float finalposx;
    public Image img_hp;

    private Canvas canvas;
    //敌人子弹
    [SerializeField]
    private GameObject ammo;
    //子弹初始化点
    public GameObject ammopos;
    //敌人的状态
    public State state;

    public List<Sprite> eysprilist = new List<Sprite>();
    public List<Sprite> eysprilist1 = new List<Sprite>();
    public List<Sprite> eysprilist2 = new List<Sprite>();
    private bool isloop = true;

    /// <summary>
    /// 84 is repeated as the health bar divisor in Update.
    /// </summary>
    private int hp = 84;
    private int att = 26;
    private void Awake()
    {
        canvas = GameObject.FindObjectOfType<Canvas>();
        Addeysprite();
        Addeysprite1();
        Addeysprite3();
    }

    //添加攻击动画
    private void Addeysprite3()
    {
        // Frames 2 and 3 of Sprite/eytail, so eylaugh reuses the last two frames of the eytail
        // clip.
        for (int i = 2; i < 4; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/eytail/" + i);
            eysprilist2.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("eylaugh", eysprilist2);
    }


    //添加动画
    private void Addeysprite1()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/eytail/" + i);
            eysprilist1.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("eytail", eysprilist1);
    }

    //添加动画
    private void Addeysprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/ey/" + i);
            eysprilist.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("ey", eysprilist);
    }
    protected override void Start()
    {
        base.Start();
        //初始化状态
        state = State.Move;
        // Integer Range excludes 500, so the stop point is 200 to 499 units left of the spawn x.
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("ey", true);
    }

    /// <summary>
    /// Starting at 1 makes the first shot fire on the first Att frame.
    /// </summary>
    private float time = 1;
    // Update is called once per frame
    void Update()
    {
        //更新血条
        img_hp.fillAmount = (float)hp / 84;

        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.left * Time.deltaTime * 100);

                if (transform.localPosition.x <= finalposx)
                {
                    state = State.Att;
                }

                break;
            // While in Tail, playAnim is called each frame to play ey without looping, with
            // Attack2 as its callback, which switches to Att.
            case State.Tail:
                gameObject.GetComponent<FrameAnimation>().stopAnim("ey");
                gameObject.GetComponent<FrameAnimation>().playAnim("ey", false, Attack2);
                break;
            case State.Att:
                // isloop stops the walking clip once on entering Att. It is never reset, so later
                // Att frames skip this step.
                if (isloop)
                {
                    gameObject.GetComponent<FrameAnimation>().stopAnim("ey");
                    isloop = false;
                }
                time += Time.deltaTime;
                if (time >= 1)
                {
                    gameObject.GetComponent<FrameAnimation>().playAnim("eylaugh", true);
                    // With no players left, shots go to img_myroom instead. Fire also plays the
                    // shot sound; Attack1 does not.
                    if (Singleton<ConfigManager>.Instance.playerlist.Count > 0)
                    {
                        Fire(att);
                    }
                    else
                    {
                        Attack1();
                    }
                    
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }

    private void Attack2()
    {
        state = State.Att;
    }

    public override void Fire(int att)
    {
        base.Fire(att);
        //发射子弹
        gameObject.GetComponent<AudioSource>().Play();
        GameObject gameO = GameObject.Instantiate(ammo, canvas.transform);
        gameO.transform.position = ammopos.transform.position;
        gameO.GetComponent<enemyeyammo>().damage = att;
        gameO.GetComponent<enemyeyammo>().target = Singleton<ConfigManager>.Instance.SearchNearest(this);
        gameO.GetComponent<enemyeyammo>().spritelist = "eyammo";
        gameO.GetComponent<enemyeyammo>().isloop = false;
    }

    public void Attack1()
    {
        GameObject gameO = GameObject.Instantiate(ammo, canvas.transform);
        gameO.transform.position = ammopos.transform.position;
        gameO.GetComponent<enemyeyammo>().damage = att;
        // GameObject.Find searches by name on each call and returns null if img_myroom is absent,
        // which leaves the projectile with no target.
        gameO.GetComponent<enemyeyammo>().target = GameObject.Find("img_myroom");
        gameO.GetComponent<enemyeyammo>().spritelist = "eyammo";
        gameO.GetComponent<enemyeyammo>().isloop = false;
    }

    public override void BeAtt(int att)
    {
        base.BeAtt(att);

        int att1 = att + Singleton<ConfigManager>.Instance.playerData.att;
        hp -= att1;
        // Same crossing check as the other enemies. With hp 20 and a hit of 30, hp becomes -10 and
        // -10+30 > 0, so only that hit counts the kill even if more hits land before Destroy takes
        // effect.
        if (hp <= 0 && hp + att1 > 0)
        {

            //杀死了一个人
            Singleton<ConfigManager>.Instance.enemylist.Remove(gameObject);
            Singleton<ConfigManager>.Instance.dieenemylist.Add(gameObject);
            //消灭敌人
            Singleton<ConfigManager>.Instance.eycount ++;
            Singleton<ConfigManager>.Instance.deathcount++;
            Destroy(gameObject);
        }
    }

    public override void Die()
    {
        base.Die();
        Destroy(gameObject);
    }
}
