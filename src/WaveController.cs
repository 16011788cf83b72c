/*
 * Runs play sessions. ChoosePanel sets the mode, then a StartWave (endless) or NextLevel (level)
 * message starts a coroutine that spawns each enemy group from ConfigManager.wavedata under the
 * "GameConller" object. Update compares ConfigManager.dieenemylist with the expected enemy count:
 * in level mode it opens LevelFinalTips once, and in endless mode it starts the next wave.
 * StopWave and StopLevel both go through ClearData, which destroys spawned objects, empties the
 * models and returns to ChoosePanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveController : MonoBehaviour
{
    public Mode mode;
    public int wave = 1;
    Transform cas;
    /// <summary>
    /// The expected kill count for the current wave or level. It is -1 until a wave starts, so no
    /// death count can equal it.
    /// </summary>
    private int enemynum=-1;
    private bool nw=true;
    /// <summary>
    /// Lets LevelFinalTips open once per level, and ClearData resets it.
    /// </summary>
    public bool cantip = true;
    public int wavenum = 0;
    public int levelnum = 0;
    public int locallevelwave = 0;
    public int alllevelwave = 0;

    MainModel mainmodel;
    SoliderModel solidermodel;
    AloneModel alonemodel;
    private float time;

    private void Awake()
    {
         mainmodel = Singleton<ModelManager>.Instance.GetModel<MainModel>();
        solidermodel = Singleton<ModelManager>.Instance.GetModel<SoliderModel>();
        alonemodel = Singleton<ModelManager>.Instance.GetModel<AloneModel>();
    }
    private void Start()
    {
        // Panels drive the flow with four messages: StartWave or NextLevel to begin, StopWave or
        // StopLevel to end.
        Singleton<MessageManager>.Instance.AddListenner(MessageType.StartWave, StartWave);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.StopWave, StopWave);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.NextLevel, NextLevel);
        Singleton<MessageManager>.Instance.AddListenner(MessageType.StopLevel, StopLevel);
    }

    void ClearData()
    {
        // Stopping coroutines first halts any running spawn loop, so no enemies appear after the
        // reset.
        StopAllCoroutines();
        // Zeroing wavenum makes the next startWave count as wave 1, which resets the death and
        // time counters.
        wavenum = 0;
        Singleton<ConfigManager>.Instance.InitCount();

        // Objects are destroyed before the lists are cleared, because clearing first would drop
        // the only references held here.
        for (int i = 0; i < Singleton<ConfigManager>.Instance.playerlist.Count; i++)
        {       
            Destroy(Singleton<ConfigManager>.Instance.playerlist[i]);
        }
        for (int i = 0; i < Singleton<ConfigManager>.Instance.enemylist.Count; i++)
        {
            Destroy(Singleton<ConfigManager>.Instance.enemylist[i]);
        }
        for (int i = 0; i < Singleton<ConfigManager>.Instance.dieenemylist.Count; i++)
        {
            Destroy(Singleton<ConfigManager>.Instance.dieenemylist[i]);
        }
        Singleton<ConfigManager>.Instance.playerlist.Clear();
        Singleton<ConfigManager>.Instance.enemylist.Clear();
        Singleton<ConfigManager>.Instance.dieenemylist.Clear();
        cantip = true;
        mainmodel.bottomlist.Clear();
        solidermodel.solideritemlist.Clear();
        alonemodel.alonelist.Clear();
        // RefreshToggle makes AlonePanel rebuild its slots from the now-empty alonelist, which
        // gives five empty slots.
        Singleton<MessageManager>.Instance.SendMessage(MessageType.RefreshToggle);
        Singleton<UIManager>.Instance.CloseAllUI();
        Singleton<UIManager>.Instance.OpenUI(PanelName.ChoosePanel);
    }

    private void StopLevel(object obj)
    {
        ClearData();
    }

    private void NextLevel(object obj)
    {
        StartCoroutine(nextLevel());
    }

    private void StopWave(object obj)
    {
        ClearData();
    }

    private void StartWave(object obj)
    {
        StartCoroutine(startWave());
    }

    IEnumerator nextLevel()
    {
        // levelnum counts levels started, while playerData.level selects the wave data.
        levelnum++;
        Singleton<ConfigManager>.Instance.deathcount = 0;
        Singleton<ConfigManager>.Instance.RefreshWaveData(Singleton<ConfigManager>.Instance.playerData.level);
        // enemynum is set before the 5 s delay, so Update knows the target while enemies are still
        // arriving.
        enemynum = Singleton<ConfigManager>.Instance.CalLocalEnemynum();
        yield return new WaitForSeconds(5);
        cas = GameObject.Find("GameConller").transform;
        // alllevelwave and locallevelwave expose spawn progress, for example group 2 of 3.
        alllevelwave = Singleton<ConfigManager>.Instance.wavedata.enemy.Count;
        for (int i = 0; i < Singleton<ConfigManager>.Instance.wavedata.enemy.Count; i++)
        {
            locallevelwave = i + 1;
            for (int j = 0; j < Singleton<ConfigManager>.Instance.wavedata.enemy[i].enemynumber; j++)
            {
                yield return new WaitForSeconds(0.2f);
                GameObject item = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "enemy_" + Singleton<ConfigManager>.Instance.wavedata.enemy[i].enemyname), cas);
                // The int overload of Random.Range makes y a whole number from -250 to 249, and
                // every enemy spawns at x 960.
                float y = UnityEngine.Random.Range(-250, 250);
                item.transform.localPosition = new Vector3(960, y, 0);
                Singleton<ConfigManager>.Instance.enemylist.Add(item);
            }
            yield return new WaitForSeconds(2);
        }
        // The level advances once the last group has spawned, not when it is cleared. A StopLevel
        // before that point stops the coroutine and leaves the level unchanged.
        Singleton<ConfigManager>.Instance.playerData.level++;
    }

    IEnumerator startWave()
    {
        wavenum++;
        // The death and time counters reset only on the first wave, so they keep adding up across
        // later endless waves.
        if (wavenum == 1)
        {
            Singleton<ConfigManager>.Instance.deathcount = 0;
            Singleton<ConfigManager>.Instance.time = 0;
        }
        Singleton<ConfigManager>.Instance.RefreshWaveData(wavenum);
        enemynum = Singleton<ConfigManager>.Instance.CalLocalEnemynum();
        yield return new WaitForSeconds(5);
        cas = GameObject.Find("GameConller").transform;
        for (int i = 0; i < Singleton<ConfigManager>.Instance.wavedata.enemy.Count; i++)
        {
            for (int j = 0; j < Singleton<ConfigManager>.Instance.wavedata.enemy[i].enemynumber; j++)
            {
                yield return new WaitForSeconds(0.2f);
                GameObject item = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "enemy_" + Singleton<ConfigManager>.Instance.wavedata.enemy[i].enemyname), cas);
                float y = UnityEngine.Random.Range(-250, 250);
                item.transform.localPosition = new Vector3(960, y, 0);
                Singleton<ConfigManager>.Instance.enemylist.Add(item);
            }
            yield return new WaitForSeconds(2);
        }
        // wave counts finished spawn runs and is separate from wavenum.
        wave++;
    }

    private void Update()
    {
        switch (mode)
        {
            case Mode.Level:
                {
                    // The count must be non-zero as well as equal to the target, so a list that is
                    // still empty does not open the panel.
                    if (Singleton<ConfigManager>.Instance.dieenemylist.Count != 0 && Singleton<ConfigManager>.Instance.dieenemylist.Count == enemynum && cantip)
                    {
                        cantip = false;
                        Singleton<UIManager>.Instance.OpenUI(PanelName.LevelFinalTips);
                    }
                }
                break;
            case Mode.Alone:
                {
                    // In endless mode the next wave starts as soon as the death list reaches the
                    // target. The list is then cleared so the new wave's count starts from 0.
                    if (Singleton<ConfigManager>.Instance.dieenemylist.Count != 0 && Singleton<ConfigManager>.Instance.dieenemylist.Count == enemynum && nw)
                    {
                        nw = false;
                        StartCoroutine(startWave());
                        nw = true;
                        Singleton<ConfigManager>.Instance.dieenemylist.Clear();
                    }
                }
                break;
        }
    }
}
