/*
 * Enemy that walks left a random distance, plays a one-shot tail clip, then fires a lammo
 * projectile at the nearest target every second. Update drives a small state machine over the
 * shared State enum, and TailMove is the animation callback that moves Tail into Att. Damage taken
 * adds the global player attack bonus, and the killing hit records the kill in ConfigManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemybu : Enemy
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


    public List<Sprite> lsprilist = new List<Sprite>();
    public List<Sprite> lsprilist1 = new List<Sprite>();

    /// <summary>
    /// 84 is also the health bar divisor in Update, so changing max hp means changing both.
    /// </summary>
    private int hp = 84;
    private int att = 2;

    private void Awake()
    {
        canvas = GameObject.FindObjectOfType<Canvas>();
        Addlsprite();
        Addlsprite1();
    }

    //添加尾巴动画
    private void Addlsprite1()
    {
        // Frames 1 and 2 from Sprite/ltile become the ltail clip.
        for (int i = 1; i < 3; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/ltile/" + i);
            lsprilist1.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("ltail", lsprilist1);
    }

    //添加动画
    private void Addlsprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/l/" + i);
            lsprilist.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("l", lsprilist);
    }

    protected override void Start()
    {
        base.Start();
        //初始化状态
        state = State.Move;
        // Integer Range excludes the upper bound, so the enemy stops 200 to 499 units left of
        // where it spawned.
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("l", true);
    }


    private bool istaile = true;
    /// <summary>
    /// Starting at 1 lets the first shot fire on the first Att frame instead of after a one-second
    /// wait.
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
                    gameObject.GetComponent<FrameAnimation>().stopAnim("l");
                    state = State.Tail;

                }
                break;
            case State.Tail:                    
                    // istaile makes the tail clip start once. Without it, playAnim would be called
                    // again every frame until TailMove runs.
                    if (istaile)
                    {
                        gameObject.GetComponent<FrameAnimation>().stopAnim("l");
                        gameObject.GetComponent<FrameAnimation>().playAnim("ltail", false, TailMove);
                        istaile = false;
                    }
                break;
            case State.Att:
                time += Time.deltaTime;
                if (time >= 1)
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

    //尾巴动画播完移动
    private void TailMove()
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
        gameO.GetComponent<EnemyAmmo>().spritelist = "lammo";
        // The shot is aimed at whatever SearchNearest returns at fire time. EnemyAmmo handles a
        // null target by just destroying itself.
        gameO.GetComponent<EnemyAmmo>().target = Singleton<ConfigManager>.Instance.SearchNearest(this);
        gameO.GetComponent<EnemyAmmo>().damage = att;
        gameO.GetComponent<EnemyAmmo>().isloop = false;
    }

    public override void BeAtt(int att)
    {
        base.BeAtt(att);

        int att1 = att + Singleton<ConfigManager>.Instance.playerData.att;
        hp  -= att1;
        // The second check makes the kill bookkeeping run only on the hit that crosses zero. With
        // hp 10 and a hit of 12, hp becomes -2 and -2+12 > 0, so it counts. A further hit of 12
        // before Destroy takes effect gives -14, and -14+12 < 0, so it is skipped.
        if (hp <= 0 && hp + att1 > 0)
        {
            //杀死了一个人
            Singleton<ConfigManager>.Instance.enemylist.Remove(gameObject);
            Singleton<ConfigManager>.Instance.dieenemylist.Add(gameObject);
            //消灭敌人
            Singleton<ConfigManager>.Instance.lcount ++;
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
