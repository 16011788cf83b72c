/*
 * Runs one enemy type that walks left at a constant speed and stops a random distance from where
 * it spawned. It then fires a bullet every two seconds. Awake registers the walk and shot
 * animations with FrameAnimation before Start plays the walk. Update drives a small state machine
 * over Move, Att and Die. Each shot is spawned by an animation callback and aimed at the nearest
 * target from ConfigManager, or at the object named img_myroom when the player list is empty.
 * BeAtt keeps the kill counts in ConfigManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemylh : Enemy
{
    #region 数据
    private int hp = 46;
    private int att = 16;
    public List<Sprite> lhsprilist = new List<Sprite>(); //存储兰花蚁图片的列表
    public List<Sprite> lhammosprilist = new List<Sprite>(); //存储兰花蚁子弹图片的列表
    /// <summary>
    /// Random walk distance in local units, chosen once in Start.
    /// </summary>
    private float posx;
    /// <summary>
    /// Local x at which walking ends and attacking begins.
    /// </summary>
    private float finalposx;
    private bool isatt = true;
    /// <summary>
    /// Starts at the firing interval, so the first shot comes on the first Att frame rather than
    /// two seconds later.
    /// </summary>
    private float time = 2;
    #endregion

    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo; //兰花蚁子弹预制件
    public GameObject ammopos; //发射位置
    public State state;

    /// <summary>
    /// Runs before Start, so both animations are already registered when Move asks FrameAnimation
    /// to play "lh".
    /// </summary>
    private void Awake() //在绑定脚本时就会进入Awake阶段
    {
        #region 得到物体
        canvas = FindObjectOfType<Canvas>();

        #endregion
        Addlhsprite(); //添加兰花蚁动画帧
        Addlhammosprite(); //添加兰花蚁子弹动画帧
    }
    #region 添加动画帧
    private void Addlhammosprite() //添加兰花蚁子弹的动画
    {
        // Loads Sprite/lhammo/1 and /2; Resources.Load returns null for a missing file, and that
        // null is still added as a frame.
        for (int i = 1; i < 3; i++) //将兰花蚁子弹图片加载进列表
        {
            Sprite lhammo = Resources.Load<Sprite>("Sprite/lhammo/" + i.ToString());
            lhammosprilist.Add(lhammo);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("lhammo", lhammosprilist); //添加兰花蚁子弹的帧动画
    }
    //添加兰花蚁动画
    private void Addlhsprite()
    {
        // Loads the three walk frames, Sprite/lh/1 to /3.
        for (int i = 1; i < 4; i++)//将兰花蚁图片加载进列表
        {
            Sprite lh = Resources.Load<Sprite>("Sprite/lh/" + i.ToString());
            lhsprilist.Add(lh);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("lh", lhsprilist);
    }

    #endregion

    #region 开始时的状态

    protected override void Start()
    {
        base.Start();
        state = State.Move;  //开始运动
        // Uses the integer overload of Random.Range, so posx is 200 to 499. For example, spawning
        // at local x 900 with posx 300 stops at 600, about three seconds of walking at 100 units
        // per second.
        posx = Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    #endregion
    #region 移动
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("lh", true); //播放移动动画
    }

    #endregion


    #region 更新
    private void Update()
    {
        // A float divisor keeps the fraction: hp 23 gives 0.5, where integer division would give
        // 0.
        img_hp.fillAmount = hp / 46.0f; //血量更新
        switch (state)
        {
            case State.Move: //匀速移动
                // Moves 100 units per second along the object's own left axis, scaled by frame
                // time.
                transform.Translate(Vector3.left * Time.deltaTime * 100);
                if (transform.localPosition.x <= finalposx)
                {
                    state = State.Att;
                }
                break;
            case State.Att:
                time += Time.deltaTime; //时间的计算
                if (time >= 2)//每两秒发射一枚子弹
                {


                    // Both branches play the same one-shot animation. They differ only in the
                    // callback, which decides the bullet's target.
                    if (ConfigManager.Instance.playerlist.Count > 0) //如果有花
                    {
                        Fire(att);
                    }
                    else
                    {
                        gameObject.GetComponent<FrameAnimation>().playAnim("lhammo", false, Attack1);
                    }

                    // Set to zero rather than reduced by 2, so time past the interval is dropped.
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
        // No bullet exists yet; Attack creates it as the callback handed to the one-shot lhammo
        // animation.
        gameObject.GetComponent<FrameAnimation>().playAnim("lhammo", false, Attack);
    }
    private void Attack() //发射兰花蚁子弹
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Instantiated under the canvas, then moved to the launch point's world position.
        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemylhammo>().damage = att;
        // The target is chosen once at spawn. If that object is later destroyed, the bullet
        // removes itself.
        localammo.GetComponent<enemylhammo>().target = ConfigManager.Instance.SearchNearest(this);
    }
    private void Attack1() //没花时发射兰花蚁子弹
    {
        gameObject.GetComponent<AudioSource>().Play();

        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemylhammo>().damage = att;
        // Looked up by name on every shot.
        localammo.GetComponent<enemylhammo>().target = GameObject.Find("img_myroom");
    }
    #endregion

    #region 被攻击
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        // Damage taken is the hit value plus the player's attack bonus from ConfigManager.
        int att1 = att + ConfigManager.Instance.playerData.att;
        hp -= att1;
        // True only on the hit that takes hp from above zero to zero or below, so the kill is
        // counted once. Example: hp 10 hit for 15 gives -5, and -5 + 15 > 0 counts it; a further
        // hit of 5 gives -10, and -10 + 5 is not above 0.
        if (hp <= 0 && hp + att1 > 0)
        {
            ConfigManager.Instance.enemylist.Remove(gameObject);//移除小黑
            ConfigManager.Instance.dieenemylist.Add(gameObject);
            ConfigManager.Instance.lhcount += 1; //兰花小黑死亡数++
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
