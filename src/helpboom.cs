/*
 * Plays a six-frame explosion once and then destroys its own object. The frames are loaded and
 * registered in Awake, and the animation is started in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public  class helpboom : MonoBehaviour
{
    public List<Sprite> helpboomsprilist = new List<Sprite>(); //存储爆炸图片的列表
    private void Awake()
    {
        Addhelpboomsprite();
    }
    #region 加载动画帧
    private void Addhelpboomsprite()
    {
        // Loads Sprite/helpboom/1 to /6.
        for (int i = 1; i < 7; i++) //将爆炸图片加载进列表
        {
            Sprite image = Resources.Load<Sprite>("Sprite/helpboom/" + i.ToString());
            helpboomsprilist.Add(image);
        }
        this.gameObject.GetComponent<FrameAnimation>().addAnim("helpboom", helpboomsprilist); //添加爆炸的动画
    }
    #endregion
    private void Start()
    {
        // Plays the animation once, with Attack as the callback.
        gameObject.GetComponent<FrameAnimation>().playAnim("helpboom", false, Attack); //播放爆炸动画
    }
    /// <summary>
    /// The callback only removes the effect object.
    /// </summary>
    private void Attack()
    {
        Destroy(gameObject);
    }


    void Update()
    {

    }
}
