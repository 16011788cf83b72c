/*
 * Drives a player unit that walks right a random distance, then every two seconds plays the
 * "lhammo" attack animation. When that animation ends, it launches a playerlhammo projectile at
 * the nearest enemy. Awake registers the walk and attack sequences, Start sets the stop point, and
 * Update runs the Move, Att and Die states. BeAtt keeps health and updates ConfigManager's player
 * list and loss counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerlh : Player
{
    public List<Sprite> lhsprilist = new List<Sprite>();
    public List<Sprite> lhammosprilist = new List<Sprite>();
    private float posx;
    private float finalposx;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
    public State state;
    private int hp = 46;
    private int att = 16;
    private bool isatt = true;
    /// <summary>
    /// Starts at the two-second interval, so the first shot begins on the first frame in Att.
    /// </summary>
    private float time = 2;
    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addlhsprite();
        Addlhammosprite();
    }
    private void Addlhammosprite()
    {
        // Two frames of Sprite/lhammo form the attack animation played before each shot.
        for (int i = 1; i < 3; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/lhammo/" + i);
            lhammosprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("lhammo", lhammosprilist);
    }

    private void Addlhsprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/lh/" + i);
            lhsprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("lh", lhsprilist);
    }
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
        gameObject.GetComponent<FrameAnimation>().playAnim("lh", true);
    }
    void Update()
    {
        // Bar fraction against the starting health of 46; hp 23, for example, gives a half bar.
        img_hp.fillAmount = hp / 46f;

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
                if (time >= 2)
                {
                    if (ConfigManager.Instance.enemylist.Count > 0)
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

    public override void Fire(int att)
    {
        base.Fire(att);
        // The projectile is spawned in Attack, the callback run when this non-looping play ends.
        gameObject.GetComponent<FrameAnimation>().playAnim("lhammo", false, Attack);
    }

    void Attack()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject ammoi = Instantiate(ammo, canvas.transform);
        ammoi.transform.position = ammopos.transform.position;
        ammoi.GetComponent<playerlhammo>().damage = att;
        // Enemies are checked again because some may have gone during the animation. An untargeted
        // projectile destroys itself on its first Update.
        if (ConfigManager.Instance.enemylist.Count > 0)
        {
            ammoi.GetComponent<playerlhammo>().target = ConfigManager.Instance.SearchNearest(this);
        }
    }
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp = hp - att;
        // Only the hit that crosses from positive to zero or below counts. For example, 10 - 16 =
        // -6, and -6 + 16 = 10 > 0, so the unit is removed and losecount rises once.
        if (hp <= 0 && hp + att > 0)
        {
            ConfigManager.Instance.playerlist.Remove(this.gameObject);
            ConfigManager.Instance.losecount++;
            Destroy(this.gameObject);
        }
    }

    public override void Die()
    {
        base.Die();
        Destroy(this.gameObject);
    }
}
