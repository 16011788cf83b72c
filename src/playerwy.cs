/*
 * Moves one unit across the field with a state machine run from Update. Awake registers a
 * three-frame "wy" animation, and Start places the unit at y 870 and enters Move. Move slides it
 * right at 100 units a second, keeps an ammo clone under ammopos and switches to Att once the unit
 * has passed the nearest enemy. Att fires that clone once, Back carries on until x passes 3000,
 * and Die removes the unit from ConfigManager's player list and destroys it. BeAtt lowers hp,
 * which shows as the fill of img_hp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerwy : Player
{
    private Vector3 startpos;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
    public State state;
    public List<Sprite> wysprilist = new List<Sprite>();
    private GameObject localammo;
    private int hp = 800;
    private int att = 40;
    /// <summary>
    /// This gate lets Att fire only once in the unit's life, because nothing here sets it back to
    /// true.
    /// </summary>
    private bool isatt = true;


    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addwysprite();
    }
    private void Addwysprite()
    {
        for (int i = 1; i <= 3; i++)
        {
           Sprite sprite= Resources.Load<Sprite>("Sprite/wy/"+i);
            wysprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("wy", wysprilist);
    }

    protected override void Start()
    {
        base.Start();
        startpos = transform.position;
        transform.position = new Vector3(startpos.x,870,startpos.z);
        state = State.Move;
        Move();
    }

    void Update()
    {
        // The fill is hp over its starting 800, so the bar is full at spawn. After hits totalling
        // 200 it is 600 / 800 = 0.75.
        img_hp.fillAmount = hp / 800f;

        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.right * Time.deltaTime * 100);
                if (ammopos.transform.childCount == 0)
                {
                    localammo = Instantiate(ammo, ammopos.transform, false);
                }
                // The Count check comes first, so SearchNearest is only called when an enemy
                // exists.
                if (ConfigManager.Instance.enemylist.Count>0&&transform.position.x >ConfigManager.Instance.SearchNearest(this).transform.position.x)
                {
                        state = State.Att;
                   
                }
                break;
            case State.Att:
                if (isatt)
                {
                    Fire(att);
                    state = State.Back;
                    isatt = false;
                }
                break;

            case State.Die:
                ConfigManager.Instance.playerlist.Remove(this.gameObject);
                Die();
                break;
            case State.Back:
                transform.Translate(Vector3.right* Time.deltaTime * 100);
                if (transform.position.x>3000)
                {
                    state = State.Die;
                }
                break;
        }
    }
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp = hp - att;
        // This is true only on the hit that takes hp from above zero to zero or below, so
        // losecount rises once. For example, hp 30 hit by 40 gives -10, and 30 > 0 passes; a later
        // hit of 40 gives -50 and -10, which is skipped.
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

    public override void Fire(int att)
    {
        base.Fire(att);
        gameObject.GetComponent<AudioSource>().Play();
        // localammo is the clone made in the Move state. Fire hands it the damage and sets its
        // isatt flag.
        localammo.GetComponent<playerwyammo>().damage = att;
        localammo.GetComponent<playerwyammo>().isatt = true;
    }

    public override void Move()
    {
        base.Move();
        gameObject.GetComponent<FrameAnimation>().playAnim("wy", true);
    }
}
