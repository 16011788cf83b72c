/*
 * Spawns enemies in timed waves onto the canvas and briefly slows the game each time Score rises.
 * The coroutine started in Start waits startWait seconds. It then places each enemy at x 960 with
 * a random y and registers it in ConfigManager's enemy list. Update compares Score against
 * ScoreLate, halves timeScale for 0.1 real seconds, and restores normal speed once HitEndTime
 * passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public int Score;
    [System.NonSerialized]
    public int ScoreLate = 1;

    private Transform cas;
    [System.NonSerialized]
    public float HitEndTime; 

    [Header("第一种敌人")]
    public GameObject type01;
    public int type01Count;// 每次要生成的类型1的敌人的数量
    public float type01spawnTime; // 波出现后出现类型1的敌人的持续出现时间
    public int type01MaxNum; //每波最大出现数量 
    public int type01EnemyNum; // 每波出现类型1 的敌人的总数量  


    [Header("开始游戏后玩家的准备时间")]
    public float startWait; 
    [Header("生成下一波敌人的等待时间")]
    public float waveWait ; 

    [Header("场上最大怪物总数量")]
    public int MaxEnemyNum;    
    public int EnemyNum;

    private void Awake()
    {
        cas = FindObjectOfType<Canvas>().transform;
    }
    private void Start()
    {
        StartCoroutine(spawnWaves());
    }

    private void Update()
    {
        // Real time is used because scaled time runs at half speed during the slowdown.
        if (HitEndTime<Time.realtimeSinceStartup)
        {
            Time.timeScale = 1;
        }
        if (Score>=ScoreLate)
        {
            // One slowdown is triggered per check even if Score jumped. With ScoreLate 4 and Score
            // going from 3 to 5, it slows once and sets ScoreLate to 6.
            ScoreLate = Score+1;
            Time.timeScale = 0.5f;
            HitEndTime = Time.realtimeSinceStartup + 0.1f;
        }
    }

    IEnumerator spawnWaves()
    {
        yield return new WaitForSeconds(startWait);
        while (EnemyNum <= MaxEnemyNum)
        {
            Quaternion spawnRotation = Quaternion.identity;
            for (int i = 0; i < type01Count; i++)
            {
                if (type01EnemyNum < type01MaxNum)
                {
                    // With int arguments, Random.Range excludes the maximum, so y runs from -250
                    // to 249.
                    float randy = Random.Range(-250,250);
                    GameObject obj = Object.Instantiate(type01, cas, false);
                    obj.transform.localPosition = new Vector3(960,randy,0);
                    Singleton<ConfigManager>.Instance.enemylist.Add(obj);
                    type01EnemyNum++;
                    EnemyNum++;
                }
                // This wait runs whether or not an enemy spawned, so one wave lasts type01Count
                // times type01spawnTime, plus waveWait.
                yield return new WaitForSeconds(type01spawnTime);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

}
