/*
 * Drives a player unit that walks right a random distance, plays a one-shot tail animation, and
 * then spawns a playerlammo strike once a second. Awake registers the "l" walk and "ltail"
 * sequences, and Start sets the stop point. Update moves the unit through Move, Tail and Att in
 * that order. Fire sets each strike's animation name, target and damage, and BeAtt lowers health
 * and handles the killing hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerl : Player
{
    public List<Sprite> lsprilist = new List<Sprite>();
    public List<Sprite> lsprilist1 = new List<Sprite>();
    private float posx;
    private float finalposx;
    public Image img_hp;
    private Canvas canvas;
    [SerializeField]
    private GameObject ammo;
    public GameObject ammopos;
    public State state;
    private int hp = 84;
    private int att = 2;
    /// <summary>
    /// Makes the Tail state start the "ltail" play only once instead of on every frame.
    /// </summary>
    private bool istaile = true;
    private float time=1;
    private void Awake()
    {
        canvas = FindObjectOfType<Canvas>();
        Addlsprite();
        Addlsprite1();
    }
    private void Addlsprite1()
    {
        // Two frames, loaded from the Sprite/ltile folder but registered under the name "ltail".
        for (int i = 1; i < 3; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/ltile/" + i);
            lsprilist1.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("ltail", lsprilist1);
    }

    private void Addlsprite()
    {
        for (int i = 1; i < 4; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/l/" + i);
            lsprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("l", lsprilist);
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
        gameObject.GetComponent<FrameAnimation>().playAnim("l", true);
    }
    void Update()
    {
        img_hp.fillAmount = hp / 84f;

        switch (state)
        {
            case State.Move:
                transform.Translate(Vector3.right * Time.deltaTime * 100);
                // Uses a strict comparison. It stops the walk animation here on the way into Tail.
                if (transform.localPosition.x > finalposx)
                {
                    gameObject.GetComponent<FrameAnimation>().stopAnim("l");
                    state = State.Tail;
                }
                break;
            case State.Tail:
                if (istaile)
                {
                    gameObject.GetComponent<FrameAnimation>().stopAnim("l");
                    // TailMove is the callback when this non-looping play ends, and it switches
                    // the unit to Att.
                    gameObject.GetComponent<FrameAnimation>().playAnim("ltail", false, TailMove);
                    istaile = false;
                }
                break;
            case State.Att:
                time += Time.deltaTime;
                // Fires whether or not enemies exist. With none, the strike gets no target and
                // deals no damage when its animation finishes.
                if (time >= 1)
                {
                    Fire(att);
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

    void TailMove()
    {
        state = State.Att;
    }
    public override void Fire(int att)
    {
        base.Fire(att);
        gameObject.GetComponent<AudioSource>().Play();
        GameObject ammoi = Instantiate(ammo,canvas.transform);
        ammoi.transform.position = ammopos.transform.position;
        // playerlammo reads these fields in its Start, which runs after this method returns. They
        // must therefore be assigned here, right after Instantiate.
        ammoi.GetComponent<playerlammo>().spritelist="lammo";
        if (ConfigManager.Instance.enemylist.Count > 0)
        {
            ammoi.GetComponent<playerlammo>().target = ConfigManager.Instance.SearchNearest(this);
        }
        
        ammoi.GetComponent<playerlammo>().damage = att;
        ammoi.GetComponent<playerlammo>().isloop = false;
    }
    public override void BeAtt(int att)
    {
        base.BeAtt(att);
        hp = hp - att;
        // With hp 1 and att 2, hp becomes -1, and -1 + 2 = 1 > 0, so this is the killing hit.
        // Later hits skip the block, and losecount rises once.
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
