/*
 * Runs an enemy that walks left, stops a random distance from its spawn point, and then deals
 * damage directly once per second without spawning projectiles. Damage goes to the nearest player
 * found by ConfigManager, or to the object named img_myroom when the player list is empty. That
 * object is looked up once in Awake. Update drives Move, Att and Die. BeAtt keeps the kill counts
 * on the fatal hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemytz : Enemy
{
    /// <summary>
    /// Found by name in Awake and reused by every Fire when no players are listed.
    /// </summary>
    private GameObject room;
    #region 数据
    private int hp = 65;
    private int att = 6;
    public List<Sprite> tzsprilist = new List<Sprite>(); //存储甜脂蚜虫图片的列表
    public List<Sprite> tzammosprilist = new List<Sprite>(); //存储甜脂蚜虫子弹图片的列表
    /// <summary>
    /// Random walk distance in local units, chosen once in Start.
    /// </summary>
    private float posx;
    private float finalposx;
    /// <summary>
    /// Starts at the one-second interval, so the first attack lands on the first Att frame.
    /// </summary>
    private float time = 1;
    #endregion

    public Image img_hp;
    public State state;

    /// <summary>
    /// Runs before Start, so the room reference and both animations are ready before the first Move
    /// or Fire.
    /// </summary>
    private void Awake() //在绑定脚本时就会进入Awake阶段
    {
        #region 得到物体
        room = GameObject.Find("img_myroom");
        #endregion
        Addtzsprite(); //添加蚜虫动画帧
        Addtzammosprite(); //添加甜脂蚜虫子弹动画帧
    }
    #region 添加动画帧
    private void Addtzammosprite() //添加甜脂蚜虫子弹的动画
    {
        // Loads two attack frames, Sprite/tzammo/1 and /2.
        for (int i = 1; i < 3; i++) //将甜脂蚜虫子弹图片加载进列表
        {
            Sprite tzammo = Resources.Load<Sprite>("Sprite/tzammo/" + i.ToString());
            tzammosprilist.Add(tzammo);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("tzammo", tzammosprilist); //添加甜脂蚜虫子弹的帧动画
    }
    //添加甜脂蚜虫的动画
    private void Addtzsprite()
    {
        // Loads the three walk frames, Sprite/tz/1 to /3.
        for (int i = 1; i < 4; i++)//将甜脂蚜虫图片加载进列表
        {
            Sprite tz = Resources.Load<Sprite>("Sprite/tz/" + i.ToString());
            tzsprilist.Add(tz);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("tz", tzsprilist);
    }

    #endregion

    #region 开始时的状态

    protected override void Start()
    {
        base.Start();
        state = State.Move;  //开始运动
        // Integer overload, so posx is 200 to 499.
        posx = Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    #endregion
    #region 更新
    private void Update()
    {
        // A float divisor keeps the fraction: hp 13 shows 0.2.
        img_hp.fillAmount = hp / 65.0f; //血量更新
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
                //即使没有花  也正常发射子弹 只不过是直接损伤主角
                time += Time.deltaTime; //时间的计算
                if (time >= 1)//每秒攻击一次
                {
                    Fire(att);                  
                    // Reset to zero, so time past the interval is dropped.
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }
    #endregion

    #region 被攻击
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        // The player's attack bonus is added to the incoming damage.
        int att1 = att + ConfigManager.Instance.playerData.att;
        hp -= att1;
        // True only for the hit that first takes hp from positive to zero or below, so the counts
        // go up once.
        if (hp <= 0 && hp + att1 > 0)
        {
            ConfigManager.Instance.enemylist.Remove(gameObject);//移除小黑
            ConfigManager.Instance.dieenemylist.Add(gameObject);
            ConfigManager.Instance.tzcount += 1; //甜脂蚜虫死亡数++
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
    #region 攻击
    public override void Fire(int att)
    {
        base.Fire(att);
        GetComponent<AudioSource>().Play();
        // The attack animation is started looping on every attack and keeps playing between
        // attacks.
        gameObject.GetComponent<FrameAnimation>().playAnim("tzammo", true); //甜脂蚜虫播放攻击动画
        if (ConfigManager.Instance.playerlist.Count > 0) //有花的情况下就会发射子弹
        {
            // Damage is applied at once, on the same frame, to whatever SearchNearest returns.
            ConfigManager.Instance.SearchNearest(this).GetComponent<Player>().BeAtt(att);
        }
        else  //没花的情况下就会发射子弹打主角
        {
            room.GetComponent<room>().BeAtt(att);
        }
    }
    #endregion
    #region 移动
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("tz", true); //播放移动动画
    }

    #endregion
}
