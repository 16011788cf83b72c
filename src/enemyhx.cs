/*
 * Heavy enemy that walks left a random distance, then every two seconds plays its own hxammo
 * launch clip. When that clip's callback runs, it spawns an enemyhxammo projectile that steers
 * toward its target. The target is the nearest one from ConfigManager while playerlist has
 * entries, otherwise the object named img_myroom. Damage taken adds the global player attack
 * bonus, and the killing hit records the kill in ConfigManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyhx : Enemy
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

    public List<Sprite> hxsprilist = new List<Sprite>();
    public List<Sprite> hxammosprilist = new List<Sprite>();
    private bool isatt = true;

    /// <summary>
    /// 261 is repeated as the health bar divisor in Update.
    /// </summary>
    private int hp = 261;
    private int att = 69;

    private void Awake()
    {
        canvas = GameObject.FindObjectOfType<Canvas>();
        Addhxsprite();
        Addhxammosprite();
    }

    //添加动画
    private void Addhxammosprite()
    {
        // Five frames of the launch clip, played on this enemy itself, not on the projectile.
        for (int i = 1; i < 6; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/hxammo/" + i);
            hxammosprilist.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("hxammo", hxammosprilist);
    }

    //添加动画
    private void Addhxsprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite spr = Resources.Load<Sprite>("Sprite/hx/" + i);
            hxsprilist.Add(spr);
        }

        //添加动画
        gameObject.GetComponent<FrameAnimation>().addAnim("hx", hxsprilist);
    }

    protected override void Start()
    {
        base.Start();
        //初始化状态
        state = State.Move;
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("hx", true);
    }

    /// <summary>
    /// Starting at 2 makes the first launch start on the first Att frame. After that, the timer
    /// keeps counting while the launch clip plays.
    /// </summary>
    private float time = 2;
    // Update is called once per frame
    void Update()
    {
        //更新血条
        img_hp.fillAmount = (float)hp / 261;

        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.left * Time.deltaTime * 100);

                if (transform.localPosition.x <= finalposx)
                {
                    state = State.Att;
                }

                break;
            case State.Att:
                time += Time.deltaTime;
                if (time >= 2)
                {
                    // Both branches only start the launch clip. The projectile appears later, in
                    // Attack or Attack1, when the clip's callback runs.
                    if (Singleton<ConfigManager>.Instance.playerlist.Count > 0)
                    {
                        Fire(att);
                    }
                    else
                    {
                        gameObject.GetComponent<FrameAnimation>().playAnim("hxammo", false, Attack1);
                    }
                    
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }

    public override void Fire(int att)
    {
        base.Fire(att);

        // Attack reads the att field when the callback runs.
        gameObject.GetComponent<FrameAnimation>().playAnim("hxammo", false, Attack);
    }

    private void Attack()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject gameO = GameObject.Instantiate(ammo, canvas.transform);
        gameO.transform.position = ammopos.transform.position;
        gameO.GetComponent<enemyhxammo>().damage = att;
        // Checked again because players can vanish while the launch clip plays. If none remain,
        // the target stays unset and the projectile's Update destroys it.
        if (Singleton<ConfigManager>.Instance.playerlist.Count > 0)
        {
            gameO.GetComponent<enemyhxammo>().target = Singleton<ConfigManager>.Instance.SearchNearest(this);
        }
    }
    private void Attack1()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject gameO = GameObject.Instantiate(ammo, canvas.transform);
        gameO.transform.position = ammopos.transform.position;
        gameO.GetComponent<enemyhxammo>().damage = att;
        // The search by name runs at launch time. A null result also makes the projectile remove
        // itself on its first Update.
        gameO.GetComponent<enemyhxammo>().target = GameObject.Find("img_myroom");
    }

    public override void BeAtt(int att)
    {
        base.BeAtt(att);

        int att1 = att + Singleton<ConfigManager>.Instance.playerData.att;
        hp -= att1;
        // Counts the kill only on the hit that takes hp from positive to zero or below. With hp 50
        // and a hit of 69, hp becomes -19 and -19+69 > 0.
        if (hp <= 0 && hp + att1 > 0)
        {
            
            //杀死了一个人
            Singleton<ConfigManager>.Instance.enemylist.Remove(gameObject);
            Singleton<ConfigManager>.Instance.dieenemylist.Add(gameObject);
            //消灭敌人
            Singleton<ConfigManager>.Instance.hxcount ++;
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
