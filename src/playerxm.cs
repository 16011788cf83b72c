/*
 * Drives a ranged player unit that walks right a random 200 to 499 units and then, every two
 * seconds, plays a reload animation before firing a playerxmammo shot at the nearest enemy. Awake
 * loads the "xm" and "xmammo" frame sets into this object's FrameAnimation. The shot itself is
 * created in Attack, the callback the one-shot animation runs when it ends. The hit that takes its
 * 207 hp to zero removes it from ConfigManager's player list and counts a loss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerxm : Player
{
    public List<Sprite> xmsprilist = new List<Sprite>();//动作序列集
    public List<Sprite> xmammosprilist = new List<Sprite>();//动作序列集
    /// <summary>
    /// 血量显示图
    /// </summary>
    public Image img_hp;
    private int hp = 207;
    private int att = 23;
    private Canvas canvas;
    private bool isatt = true;

    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addxmsprite();
        Addxmammosprite();
    }
   
    /// <summary>
    /// 添加npc动作
    /// </summary>
    private void Addxmammosprite()//装填
    {
        // This loads frames 1 to 3 for each set.
        for (int y = 1; y < 4; y++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/xmammo/" + y.ToString());
            xmammosprilist.Add(sprite);
        }

        gameObject.GetComponent<FrameAnimation>().addAnim("xmammo", xmammosprilist);
    }
    private void Addxmsprite()//站立移动
    {
        for (int y = 1; y < 4; y++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/xm/" + y.ToString());
            xmsprilist.Add(sprite);
        }

        gameObject.GetComponent<FrameAnimation>().addAnim("xm", xmsprilist);
    }
    private float posx;
    private float finalposx;
    protected override void Start()
    {
        base.Start();
        state = State.Move;
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x + posx;
        Move();
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("xm", true, null);
    }
    /// <summary>
    /// Starting at 2 lets the first shot begin on the first Att frame instead of after a two-second
    /// wait.
    /// </summary>
    private float time=2;
    public State state;
    private void Update()
    {
        // The bar divides by 207, the starting hp, so 103 hp shows a fill of about 0.5.
        img_hp.fillAmount = hp / 207f;
        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.right * Time.deltaTime * 100);
                if (transform.localPosition.x >= finalposx)
                {
                    state = State.Att;
                }
                break;
            case State.Att:
                time += Time.deltaTime;
                if (time>=2)
                {
                    // The timer resets even with no enemies, so an enemy arriving later waits for
                    // the next two-second tick.
                    if (Singleton<ConfigManager>.Instance.enemylist.Count>0)
                    {
                        Fire(att);
                    }
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
        }
    }
    /// <summary>
    /// 攻击
    /// </summary>
    public override void Fire(int att)
    {
        base.Fire(att);
        // Playing once makes FrameAnimation call Attack after the last frame. With 3 frames at 0.2
        // s each, that is about 0.6 s after Fire.
        gameObject.GetComponent<FrameAnimation>().playAnim("xmammo",false, Attack);
    }

    private void Attack()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // The shot is spawned under the canvas, placed at ammopos's world position, and given this
        // unit's att (23) as damage.
        GameObject ammoobj = Object.Instantiate(ammo, canvas.transform);
        ammoobj.transform.position = ammopos.transform.position;
        ammoobj.GetComponent<playerxmammo>().damage = att;
        // The list is checked again because it may have emptied during the reload animation; a
        // shot left without a target destroys itself in its own Update.
        if (Singleton<ConfigManager>.Instance.enemylist.Count>0)
        {
            ammoobj.GetComponent<playerxmammo>().target = Singleton<ConfigManager>.Instance.SearchNearest(this);
        }
    }

    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp -= att;
        // This passes only on the hit that crosses zero, so removal and the loss count happen
        // once.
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
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
}
