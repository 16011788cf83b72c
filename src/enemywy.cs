/*
 * Runs a flying enemy that carries one bomb under its launch point. It crosses the screen leftward
 * at y 770 and drops the bomb when it reaches the x of the nearest player, or of img_myroom when
 * no players are listed. It keeps flying until it passes x -500, and is then removed. Update steps
 * through Move, Att, Back and Die, and Att fires only once. Fire hands the drop to the enemywyammo
 * on the carried bomb.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemywy : Enemy
{
    #region 数据
    /// <summary>
    /// 800 is also the divisor for the health bar.
    /// </summary>
    private int hp = 800;
    private int att = 40;
    public List<Sprite> wysprilist = new List<Sprite>(); //存储萌芽油瓶图片的列表
    /// <summary>
    /// Guards Att so the drop happens only once in this enemy's lifetime.
    /// </summary>
    private bool isatt = true;
    #endregion
    private Vector3 startpos;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo; //萌芽油瓶子弹
    public GameObject ammopos; //发射位置
    public State state;

    /// <summary>
    /// The bomb most recently created under ammopos. Fire sets its damage and release flag.
    /// </summary>
    private GameObject localammo;

    private void Awake() //在绑定脚本时就会进入Awake阶段
    {
        #region 得到物体
        canvas = FindObjectOfType<Canvas>();

        #endregion
        Addwysprite(); //添加萌芽油瓶动画帧
    }
    #region 添加动画帧
    private void Addwysprite() //添加萌芽油瓶的动画
    {
        // Loads the three flight frames, Sprite/wy/1 to /3.
        for (int i = 1; i <= 3; i++)
        {
            Sprite wy = Resources.Load<Sprite>("Sprite/wy/" + i.ToString()); //将为萌芽油瓶图片加载进列表
            wysprilist.Add(wy);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("wy", wysprilist);//添加图片列表 以及动画名字
    }

    #endregion

    #region 开始时的状态

    protected override void Start()
    {
        base.Start();
        startpos = transform.position;
        // Keeps the spawn x and z but forces the world y to 770.
        transform.position = new Vector3(startpos.x, 770, startpos.z);
        state = State.Move;  //开始运动
        Move();
    }

    #endregion
    #region 更新
    private void Update()
    {
        img_hp.fillAmount = hp / 800.0f; //血量更新
        switch (state)
        {
            case State.Move: //匀速移动
                transform.Translate(Vector3.left * Time.deltaTime * 100);
                // Re-creates the bomb whenever ammopos has no child, so a bomb lost while carried
                // is replaced on the next Move frame.
                if (ammopos.transform.childCount == 0)
                {
                    localammo = Instantiate(ammo, ammopos.transform, false);//挂载一枚子弹
                }
                if (ConfigManager.Instance.playerlist.Count > 0)
                {
                    // Compares world x positions, so the drop happens over the target rather than
                    // at a fixed distance.
                    if (transform.position.x <= ConfigManager.Instance.SearchNearest(this).transform.position.x)
                    {
                        state = State.Att;
                    }
                }
                else
                {
                    // Looked up by name on every Move frame while no players are listed.
                    if (transform.position.x <= GameObject.Find("img_myroom").transform.position.x)
                    {
                        state = State.Att;
                    }
                }
                break;
            case State.Att:
                if (isatt == true)
                {
                    Fire(att);
                    // Moves straight to Back after firing, so Att runs for a single frame.
                    state = State.Back;
                    isatt = false;
                }
                break;
            case State.Die:
                // Leaving the screen removes the enemy from enemylist and adds it to dieenemylist,
                // but does not raise wycount or deathcount.
                ConfigManager.Instance.enemylist.Remove(gameObject);
                ConfigManager.Instance.dieenemylist.Add(gameObject);
                Die();
                break;
            case State.Back:
                transform.Translate(Vector3.left * Time.deltaTime * 100);
                // Uses world x, unlike the walking enemies, which use local x.
                if (transform.position.x < -500)
                {
                    state = State.Die;
                }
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
        if (hp <= 0)
        {
            ConfigManager.Instance.enemylist.Remove(gameObject);//移除小黑
            ConfigManager.Instance.dieenemylist.Add(gameObject);
            ConfigManager.Instance.wycount += 1; //萌芽油瓶死亡数++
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
        // Does not move the bomb itself. It only sets the damage and the release flag, and
        // enemywyammo reacts to them in its next Update.
        GetComponent<AudioSource>().Play();
        localammo.GetComponent<enemywyammo>().damage = att;
        localammo.GetComponent<enemywyammo>().isatt = true;
    }

    #endregion
    #region 移动
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("wy", true); //播放移动动画
    }
    #endregion
}
