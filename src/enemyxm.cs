/*
 * Runs an enemy that walks left, stops a random distance from its spawn point, and then fires a
 * single bullet every two seconds. Awake registers the walk and shot animations with
 * FrameAnimation before Start plays the walk. Update drives Move, Att and Die. The shot is spawned
 * by the callback of the one-shot animation. It aims at the nearest target from ConfigManager, or
 * at img_myroom when no players are listed. BeAtt updates ConfigManager's kill counts on the fatal
 * hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyxm : Enemy
{
    #region 数据
    private int hp = 207;
    private int att = 23;
    public List<Sprite> xmsprilist = new List<Sprite>(); //存储西瓜灯蚜虫图片的列表
    public List<Sprite> xmammosprilist = new List<Sprite>(); //存储西瓜灯蚜虫子弹图片的列表
    /// <summary>
    /// Random walk distance in local units, chosen once in Start.
    /// </summary>
    private float posx;
    /// <summary>
    /// Local x at which walking ends and attacking begins.
    /// </summary>
    private float finalposx;
    /// <summary>
    /// Starts at the interval, so the first shot fires on the first Att frame.
    /// </summary>
    private float time = 2;
    #endregion

    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo; //西瓜灯蚜虫子弹预制件
    public GameObject ammopos; //发射位置
    public State state;

    /// <summary>
    /// Runs before Start, so the animations exist when Move plays "xm".
    /// </summary>
    private void Awake() //在绑定脚本时就会进入Awake阶段
    {
        #region 得到物体
        canvas = FindObjectOfType<Canvas>();

        #endregion
        Addxmsprite(); //添加西瓜灯蚜虫动画帧
        Addxmammosprite(); //添加西瓜灯蚜虫子弹动画帧
    }
    #region 添加动画帧
    private void Addxmammosprite() //添加西瓜灯蚜虫子弹的动画
    {
        // Loads three bullet frames, Sprite/xmammo/1 to /3.
        for (int i = 1; i < 4; i++) //将西瓜灯蚜虫子弹图片加载进列表
        {
            Sprite xmammo = Resources.Load<Sprite>("Sprite/xmammo/" + i.ToString());
            xmammosprilist.Add(xmammo);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("xmammo", xmammosprilist); //添加西瓜灯蚜虫子弹的帧动画
    }
    //添加西瓜灯蚜虫的动画
    private void Addxmsprite()
    {
        // Loads the three walk frames, Sprite/xm/1 to /3.
        for (int i = 1; i < 4; i++)//将西瓜灯蚜虫图片加载进列表
        {
            Sprite xm = Resources.Load<Sprite>("Sprite/xm/" + i.ToString());
            xmsprilist.Add(xm);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("xm", xmsprilist);
    }

    #endregion

    #region 开始时的状态

    protected override void Start()
    {
        base.Start();
        state = State.Move;  //开始运动
        // Integer overload, so posx is 200 to 499. For example, from local x 700 with posx 200 the
        // enemy stops at 500 after about two seconds.
        posx = Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    #endregion
    #region 移动
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("xm", true); //播放移动动画
    }

    #endregion


    #region 更新
    private void Update()
    {
        // A float divisor keeps the fraction: hp 207 shows 1 and hp 0 shows 0.
        img_hp.fillAmount = hp / 207.0f; //血量更新
        switch (state)
        {
            case State.Move: //匀速移动
                // Moves 100 units per second along the object's own left axis.
                transform.Translate(Vector3.left * Time.deltaTime * 100);
                if (transform.localPosition.x <= finalposx)
                {
                    state = State.Att;
                }
                break;
            case State.Att:
                time += Time.deltaTime; //时间的计算
                if (time >= 2)
                {


                    // Both branches play the same one-shot animation. The callback decides the
                    // target.
                    if (ConfigManager.Instance.playerlist.Count > 0) //如果有花
                    {
                        Fire(att);
                    }
                    else
                    {
                        gameObject.GetComponent<FrameAnimation>().playAnim("xmammo", false, Attack1);
                    }

                    // Reset to zero, so time past two seconds is dropped.
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }
    #endregion

    #region 攻击

    public override void Fire(int att)
    {
        base.Fire(att);
        // The bullet is created by Attack, which is passed as the animation's callback.
        gameObject.GetComponent<FrameAnimation>().playAnim("xmammo", false, Attack);
    }
    private void Attack() //发射西瓜灯蚜虫子弹
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Instantiated under the canvas, then moved to the launch point.
        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemyxmammo>().damage = att;
        localammo.GetComponent<enemyxmammo>().target = ConfigManager.Instance.SearchNearest(this);
    }
    private void Attack1() //没花时发射西瓜灯蚜虫子弹
    {
        gameObject.GetComponent<AudioSource>().Play();

        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemyxmammo>().damage = att;
        // Looked up by name on each shot.
        localammo.GetComponent<enemyxmammo>().target = GameObject.Find("img_myroom");
    }
    #endregion

    #region 被攻击
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        // The player's attack bonus is added to every hit.
        int att1 = att + ConfigManager.Instance.playerData.att;
        hp -= att1;
        // True only on the hit that crosses from positive hp to zero or below, so the counts rise
        // once. For example, hp 3 hit for 30 gives -27, and -27 + 30 > 0.
        if (hp <= 0 && hp + att1 > 0)
        {
            ConfigManager.Instance.enemylist.Remove(gameObject);//移除小黑
            ConfigManager.Instance.dieenemylist.Add(gameObject);
            ConfigManager.Instance.xmcount += 1; //西瓜灯蚜虫死亡数++
            ConfigManager.Instance.deathcount += 1; //小黑死亡数
            Destroy(gameObject);
        }
    }
    #endregion
    #region 死亡
    public override void Die()
    {
        base.Die();
        Destroy(gameObject);
    }
    #endregion
}
