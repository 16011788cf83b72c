/*
 * Drives one player unit that walks right a random distance and then fires a projectile at the
 * nearest enemy once a second. Awake registers three frame sequences with the FrameAnimation
 * component. Start picks the stop point and starts the walk. Update runs a state machine over the
 * State field. Fire hands damage and a target to a spawned Ammo object, and BeAtt lowers health
 * and, on the killing hit, takes the unit out of ConfigManager's player list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerbu : Player
{
    public List<Sprite> eysprilist=new List<Sprite>();
    public List<Sprite> eysprilist1 = new List<Sprite>();
    public List<Sprite> eysprilist2 = new List<Sprite>();
    private float posx;
    private float finalposx;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
    public State state;
    /// <summary>
    /// Current health. The same 84 is the divisor in Update, so the bar is full only at this
    /// starting value.
    /// </summary>
    private int hp = 84;
    private int att = 26;
    private bool isstop = true;
    /// <summary>
    /// Starts at the one-second interval, so the first frame in Att already reaches the threshold
    /// and fires at once.
    /// </summary>
    private float time=1;
    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addeysprite();
        Addeysprite1();
        Addeysprite3();
    }
    /// <summary>
    /// Takes only frames 2 and 3 of Sprite/eytail, so "eylaugh" is a two-frame sequence that shares
    /// frames with "eytail".
    /// </summary>
    private void Addeysprite3()
    {
        for (int i = 2; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/eytail/"+i);
            eysprilist2.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("eylaugh", eysprilist2);
    }

    private void Addeysprite1()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/eytail/" + i);
            eysprilist1.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("eytail", eysprilist1);
    }

    private void Addeysprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/ey/"+i);
            eysprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("ey", eysprilist);
    }

    protected override void Start()
    {
        base.Start();
        state = State.Move;
        // Integer overload, so the extra distance is a whole number from 200 to 499. A spawn at x
        // = -300 with a draw of 250 stops at x = -50, about 2.5 seconds at 100 units per second.
        posx = UnityEngine.Random.Range(200, 500);
        finalposx = transform.localPosition.x + posx;
        Move();
    }
    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("ey", true);
    }
    void Update()
    {
        img_hp.fillAmount = hp / 84f;

        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.right * Time.deltaTime * 100);
                if (transform.localPosition.x >= finalposx)
                {
                    state = State.Att;
                }
                break;
            case State.Tail:
                gameObject.GetComponent<FrameAnimation>().stopAnim("ey");
                gameObject.GetComponent<FrameAnimation>().playAnim("ey", false, Attack2);
                break;
            case State.Att:
                // Stops the looping walk animation only on the first frame spent in Att.
                if (isstop)
                {
                    gameObject.GetComponent<FrameAnimation>().stopAnim("ey");
                    isstop = false;
                }
                time += Time.deltaTime;
                // The timer resets even when no enemy exists, so the next shot waits another full
                // second.
                if (time >= 1)
                {
                    if (ConfigManager.Instance.enemylist.Count>0)
                    {
                        Fire(att);
                    }
                    
                    time = 0;
                }
                break;
            case State.Die:
                Die();
                break;
            case State.Back:

                break;
        }
    }
    /// <summary>
    /// Callback for the non-looping "ey" play started in the Tail state; puts the unit back into
    /// Att when that play ends.
    /// </summary>
    void Attack2()
    {
        state = State.Att;
    }
    public override void Fire(int att)
    {
        base.Fire(att);
        gameObject.GetComponent<AudioSource>().Play();
        // Parented to the canvas so the projectile is drawn with the UI, then moved to the muzzle
        // object's world position.
        GameObject ammoi = Instantiate(ammo, canvas.transform);
        ammoi.transform.position = ammopos.transform.position;
         ammoi.GetComponent<Ammo>().damage = att;
        ammoi.GetComponent<Ammo>().target = ConfigManager.Instance.SearchNearest(this);
        ammoi.GetComponent<Ammo>().spritelist = "eyammo";
        ammoi.GetComponent<Ammo>().isloop = false;
    }
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp = hp - att;
        // True only for the hit that takes health from above zero to zero or below. With hp 10 and
        // att 26, hp becomes -16, and -16 + 26 = 10 > 0. Later hits before destruction fail the
        // second test, so losecount rises once per unit.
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
