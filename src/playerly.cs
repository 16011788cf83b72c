/*
 * Drives a player unit that walks right a random distance, then every two seconds plays the
 * "lyammo" attack animation. When that animation ends, it launches three playerlyammo projectiles,
 * one from each of its muzzle points. Awake registers the walk and attack sequences, and Start
 * sets the stop point. Update runs the Move, Att and Die states, and BeAtt keeps health and
 * updates ConfigManager's player list and loss counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerly : Player
{
    public List<Sprite> lysprilist = new List<Sprite>();
    public List<Sprite> lyammosprilist = new List<Sprite>();
    private float posx;
    private float finalposx;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
    /// <summary>
    /// Second and third muzzle points. Attack spawns one projectile at each of ammopos, ammopos1
    /// and ammopos2.
    /// </summary>
    public GameObject ammopos1;
    public GameObject ammopos2;
    public State state;
    private int hp = 207;
    private int att = 23;
    /// <summary>
    /// Starts at the two-second interval, so the first volley begins on the first frame in Att.
    /// </summary>
    private float time=2;

    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addlysprite();
        Addlyammosprite();
    }
    private void Addlyammosprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/lyammo/" + i);
            lyammosprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("lyammo", lyammosprilist);
    }

    private void Addlysprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/ly/" + i);
            lysprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("ly", lysprilist);
    }
    protected override void Start()
    {
        base.Start();
        state = State.Move;
        // Whole number from 200 to 499. A spawn at x = 0 with a draw of 400 stops at x = 400 after
        // about 4 seconds.
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x + posx;
        Move();
    }
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("ly", true);
    }
    void Update()
    {
        // Bar fraction against the starting health of 207; hp 69, for example, gives one third.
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
        // The volley is spawned by Attack once this non-looping play ends.
        gameObject.GetComponent<FrameAnimation>().playAnim("lyammo", false, Attack);
    }

    void Attack()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Each of the three projectiles carries the full att and makes its own SearchNearest call,
        // so one volley can deal up to 3 × 23 = 69.
        GameObject ammoi1 = Instantiate(ammo, canvas.transform);
        ammoi1.transform.position = ammopos.transform.position;
        ammoi1.GetComponent<playerlyammo>().damage = att;
        // Enemies are checked again because some may have gone during the animation. An untargeted
        // projectile destroys itself on its first Update.
        if (ConfigManager.Instance.enemylist.Count > 0)
        {
            ammoi1.GetComponent<playerlyammo>().target = ConfigManager.Instance.SearchNearest(this);
        }

        GameObject ammoi2 = Instantiate(ammo, canvas.transform);
        ammoi2.transform.position = ammopos1.transform.position;
        ammoi2.GetComponent<playerlyammo>().damage = att;
        if (ConfigManager.Instance.enemylist.Count > 0)
        {
            ammoi2.GetComponent<playerlyammo>().target = ConfigManager.Instance.SearchNearest(this);
        }

        GameObject ammoi3 = Instantiate(ammo, canvas.transform);
        ammoi3.transform.position = ammopos2.transform.position;
        ammoi3.GetComponent<playerlyammo>().damage = att;
        if (ConfigManager.Instance.enemylist.Count > 0)
        {
            ammoi3.GetComponent<playerlyammo>().target = ConfigManager.Instance.SearchNearest(this);
        }
    }
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp = hp - att;
        // Only the hit that crosses from positive to zero or below removes the unit and counts a
        // loss. For example, 5 - 23 = -18, and -18 + 23 = 5 > 0.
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
