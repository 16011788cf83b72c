/*
 * Plays a five-frame hit effect once, then destroys its own object. enemylhammo spawns it through
 * ResourcesManager when a bullet hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class hxboom : MonoBehaviour
{
    public List<Sprite> hxboomsprilist = new List<Sprite>();
    private void Awake()
    {
        Addhxboomsprite();
    }
    private void Addhxboomsprite()
    {
        // Loads Sprite/hxboom/1 to /5.
        for (int i = 1; i < 6; i++)
        {
            Sprite image = Resources.Load<Sprite>("Sprite/hxboom/" + i.ToString());
            hxboomsprilist.Add(image);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("hxboom", hxboomsprilist); //添加动画
    }
    private void Start()
    {
        // The animation does not loop; Attack is passed as its callback.
        gameObject.GetComponent<FrameAnimation>().playAnim("hxboom", false, Attack); //播放爆炸动画
    }
    /// <summary>
    /// Destroys the effect object.
    /// </summary>
    private void Attack()
    {
        Destroy(gameObject);
    }
    void Update()
    {

    }
}
