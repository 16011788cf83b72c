using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays named sprite sequences on this object's Image at a fixed 0.2 s per frame.
/// </summary>
public class FrameAnimation : MonoBehaviour
{
    public List<Sprite> frames = new List<Sprite>();
    /// <summary>
    /// 每帧持续时间0.2
    /// </summary>
    private float duration = 0.2f;
    public Sprite sprite;

    private bool loop;
    private Action actions;
    /// <summary>
    /// 动作集合
    /// </summary>
    public Dictionary<string,List<Sprite>> anims = new Dictionary<string, List<Sprite>>();
    private bool playOnload;
    private bool isPlaying;
    public float playTime;

    void Start()
    {

    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }

        playTime += Time.deltaTime;
        // Frame index comes from elapsed time. For example, playTime 0.45 gives frame 2.
        int frame = Mathf.FloorToInt(playTime / duration);

        if (loop)
        {
            // Wrapping takes whole cycles off both index and time so the remainder carries
            // over. With 3 frames at 0.65 s this gives frame 0 and playTime 0.05.
            if (frame >= frames.Count)
            {
                frame %= frames.Count; 
                playTime %= duration * frames.Count;
            }
            sprite = frames[frame];
            this.gameObject.GetComponent<Image>().sprite = sprite;
        }
        else
        {
            // Past the last frame, playback stops and the callback runs once. The Image keeps
            // showing the last frame.
            if (frame >= frames.Count)
            {
                isPlaying = false;
                if (actions != null)
                    actions();
                return;
            }
            else
            {
                sprite = frames[frame];
                this.gameObject.GetComponent<Image>().sprite = sprite;
            }
        }
    }

    /// <summary>
    /// 渲染帧
    /// </summary>
    public void renderFrame(bool isloop, Action action)
    {
        // An empty frame list leaves the current state untouched, so the passed callback is never
        // stored or called.
        if (frames.Count <= 0)
        {
            return;
        }
        isPlaying = true;
        playTime = 0;

        sprite = frames[0];
        this.gameObject.GetComponent<Image>().sprite = sprite;
        loop = isloop;
        actions = action;
    }

    /// <summary>
    /// 播放一个动画循环
    /// </summary>
    private void playLoop()
    {
        this.renderFrame(true,null);
    }

    /// <summary>
    /// 播放动画一次
    /// </summary>
    private void playOnce(Action action)
    {
        this.renderFrame(false,action);
    }

    /// <summary>
    /// 清空动画集合
    /// </summary>
    public void ClearAnim()
    {
        anims.Clear();
    }
    /// <summary>
    /// 将动作放入动作集合
    /// </summary>
    /// <param name="name"></param>
    /// <param name="frames"></param>
    public void addAnim(string name, List<Sprite> frames)
    {
        // Throws if name is already registered.
        anims.Add(name, frames);
    }
    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="name"></param>
    /// <param name="loop"></param>
    public void playAnim(string name, bool loop,Action action = null)
    {
        // The indexer throws for an unregistered name. An empty sequence keeps the previous frames
        // but still restarts playback.
        List<Sprite> sprites = anims[name];

        if (sprites.Count > 0)
        {
            frames = sprites;
        }

        if (loop)
        {
            playLoop();
        }
        else
        {
            playOnce(action);
        }
    }
    /// <summary>
    /// 暂停动作
    /// </summary>
    /// <param name="name"></param>
    public void stopAnim(string name)
    {
        // The name argument is not used. Whatever is playing stops, and a pending one-shot
        // callback is not called.
        isPlaying = false;
    }
}
