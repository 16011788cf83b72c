/*
 * Strike effect that plays its named animation once and, when the play ends, damages its target if
 * one is still present, then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class playerlammo : MonoBehaviour
{
    public int damage;
    public GameObject target;
    public string spritelist;
    public bool isloop;
    public List<Sprite> lammosprilist = new List<Sprite>();

    private void Awake()
    {
        // Awake runs inside Instantiate, so "lammo" is registered before the spawner assigns
        // spritelist and Start plays it.
        Addlammosprite();
    }
    private void Addlammosprite()
    {
        for (int i = 1; i < 3; i++)
        {
            Sprite sprite = Resources.Load<Sprite>("Sprite/lammo/" + i);
            lammosprilist.Add(sprite);
        }
        gameObject.GetComponent<FrameAnimation>().addAnim("lammo", lammosprilist);
    }
    void Start()
    {

        // Att is the end-of-play callback, so damage lands only after the whole animation has run.
        gameObject.GetComponent<FrameAnimation>().playAnim(spritelist,isloop, Att);
    }
    public void Att()
    {
        if (target!=null)
        {
            target.GetComponent<Enemy>().BeAtt(damage);
        }
        Destroy(this.gameObject);
    }
    void Update()
    {
        
    }
}
