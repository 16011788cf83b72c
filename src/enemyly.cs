/*
 * Runs a heavier enemy that walks left, stops a random distance from its spawn point, and then
 * fires a three-bullet volley every two seconds. Awake registers the walk and shot animations with
 * FrameAnimation before Start plays the walk. Update switches between Move, Att and Die. When the
 * volley animation's callback runs, one bullet is spawned at each of three launch points. The
 * bullets aim at the nearest target from ConfigManager, or at img_myroom when no players are
 * listed. BeAtt updates ConfigManager's counts on the killing hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyly : Enemy
{
    #region 数据
    private int hp = 207;
    private int att = 8;
    public List<Sprite> lysprilist = new List<Sprite>(); //存储绿叶小黑图片的列表
    public List<Sprite> lyammosprilist = new List<Sprite>(); //存储绿叶小黑子弹图片的列表
    /// <summary>
    /// Random walk distance in local units, chosen once in Start.
    /// </summary>
    private float posx;
    /// <summary>
    /// Local x at which walking ends and attacking begins.
    /// </summary>
    private float finalposx;
    /// <summary>
    /// Starts at the interval, so the first volley fires on the first Att frame.
    /// </summary>
    private float time = 2;
    #endregion

    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo; //绿叶小黑子弹预制件
    public GameObject ammopos; //发射位置
    /// <summary>
    /// Each of the three launch points must be assigned, because every volley uses all of them.
    /// </summary>
    public GameObject ammopos1; //发射位置1
    public GameObject ammopos2; //发射位置2
    public State state;

    /// <summary>
    /// Runs before Start, so both animations exist when Move plays "ly".
    /// </summary>
    private void Awake() //在绑定脚本时就会进入Awake阶段
    {
        #region 得到物体
        canvas = FindObjectOfType<Canvas>();

        #endregion
        Addlysprite(); //添加绿叶小黑动画帧
        Addlyammosprite(); //添加绿叶小黑子弹动画帧
    }
    #region 添加动画帧
    private void Addlyammosprite() //添加绿叶小黑子弹的动画
    {
        // Loads three bullet frames, Sprite/lyammo/1 to /3.
        for (int i = 1; i < 4; i++) //将绿叶小黑子弹图片加载进列表
        {
            Sprite lyammo = Resources.Load<Sprite>("Sprite/lyammo/" + i.ToString());
            lyammosprilist.Add(lyammo);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("lyammo", lyammosprilist); //添加绿叶小黑子弹的帧动画
    }
    //添加绿叶小黑动画
    private void Addlysprite()
    {
        // Loads the three walk frames, Sprite/ly/1 to /3.
        for (int i = 1; i < 4; i++)//将绿叶小黑图片加载进列表
        {
            Sprite ly = Resources.Load<Sprite>("Sprite/ly/" + i.ToString());
            lysprilist.Add(ly);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("ly", lysprilist);
    }

    #endregion

    #region 开始时的状态

    protected override void Start()
    {
        base.Start();
        state = State.Move;  //开始运动
        // Integer overload, so posx is 200 to 499. For example, from local x 800 with posx 450 the
        // enemy stops at 350, after about 4.5 seconds.
        posx = Random.Range(200, 500);
        finalposx = transform.localPosition.x - posx;
        Move();
    }

    #endregion
    #region 移动
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("ly", true); //播放移动动画
    }

    #endregion


    #region 更新
    private void Update()
    {
        // A float divisor gives a fraction: hp 103 shows about 0.5.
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
                // Fires every two seconds of accumulated frame time.
                if (time >= 2)
                {

                    // Both branches play the same one-shot animation. The callback picks the
                    // targets.
                    if (ConfigManager.Instance.playerlist.Count > 0) //如果有花
                    {
                        Fire(att);
                    }
                    else
                    {
                        gameObject.GetComponent<FrameAnimation>().playAnim("lyammo", false, Attack1);
                    }

                    // Reset to zero, so time beyond two seconds is discarded.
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
        // The bullets are created later, by Attack, which is passed as the animation's callback.
        gameObject.GetComponent<FrameAnimation>().playAnim("lyammo", false, Attack);
    }
    private void Attack1() //没花时发射绿叶小黑子弹
    {
        gameObject.GetComponent<AudioSource>().Play();

        // Each of the three bullets is instantiated under the canvas and moved to its own launch
        // point. Each one carries the same damage.
        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemylyammo>().damage = att;
        // GameObject.Find runs once per bullet, three times per volley.
        localammo.GetComponent<enemylyammo>().target = GameObject.Find("img_myroom");

        GameObject localammo1 = Instantiate(ammo, canvas.transform); //定时发射子弹
        localammo1.transform.position = ammopos1.transform.position;
        localammo1.GetComponent<enemylyammo>().damage = att;
        localammo1.GetComponent<enemylyammo>().target = GameObject.Find("img_myroom");

        GameObject localammo2 = Instantiate(ammo, canvas.transform); //定时发射子弹
        localammo2.transform.position = ammopos2.transform.position;
        localammo2.GetComponent<enemylyammo>().damage = att;
        localammo2.GetComponent<enemylyammo>().target = GameObject.Find("img_myroom");

    }
    private void Attack() //发射绿叶小黑子弹
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject localammo = Instantiate(ammo, canvas.transform);
        localammo.transform.position = ammopos.transform.position;
        localammo.GetComponent<enemylyammo>().damage = att;
        // SearchNearest is called once per bullet. All three get the nearest target as it stands
        // when the callback runs.
        localammo.GetComponent<enemylyammo>().target = ConfigManager.Instance.SearchNearest(this);

        GameObject localammo1 = Instantiate(ammo, canvas.transform); //定时发射子弹
        localammo1.transform.position = ammopos1.transform.position;
        localammo1.GetComponent<enemylyammo>().damage = att;
        localammo1.GetComponent<enemylyammo>().target = ConfigManager.Instance.SearchNearest(this);

        GameObject localammo2 = Instantiate(ammo, canvas.transform); //定时发射子弹
        localammo2.transform.position = ammopos2.transform.position;
        localammo2.GetComponent<enemylyammo>().damage = att;
        localammo2.GetComponent<enemylyammo>().target = ConfigManager.Instance.SearchNearest(this);
    }
    #endregion

    #region 被攻击
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        // The player's attack bonus from ConfigManager is added to every hit.
        int att1 = att + ConfigManager.Instance.playerData.att;
        hp -= att1;
        // Passes only on the hit that crosses from positive hp to zero or below. For example, hp 5
        // hit for 20 gives -15, and -15 + 20 > 0, so the counts rise once. Later hits fail the
        // second test.
        if (hp <= 0 && hp + att1 > 0)
        {
            ConfigManager.Instance.enemylist.Remove(gameObject);
            ConfigManager.Instance.dieenemylist.Add(gameObject);
            ConfigManager.Instance.lycount += 1;
            ConfigManager.Instance.deathcount += 1;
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
