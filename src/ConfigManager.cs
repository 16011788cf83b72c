/*
 * Holds shared game state as a singleton: saved player data, soldier stats read from a JSON
 * resource, live lists of spawned player and enemy objects, per-kind counters, elapsed time and
 * the current wave. LoadAllFile must run before the other members are used, since it fills
 * playerData, soliderDatalist and wavedata. RefreshWaveData replaces the wave with random enemy
 * groups, and CalLocalEnemynum totals them. The two SearchNearest overloads pick the closest
 * target from these lists by straight-line distance.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class ConfigManager : Singleton<ConfigManager>
{
    /// <summary>
    /// Player units on the field; MainPanel adds each spawned unit here and SearchNearest(Enemy)
    /// scans it.
    /// </summary>
    public List<GameObject> playerlist=new List<GameObject>();
    public List<GameObject> dieenemylist=new List<GameObject>();
    public List<GameObject> enemylist=new List<GameObject>();
    public int deathcount;
    public int losecount;
    public int eycount;
    public int lcount;
    public int lhcount;
    public int lycount;
    public int tzcount;
    public int xmcount;
    public int hxcount;
    public int wycount;
    /// <summary>
    /// Seconds of play, advanced each frame by MainPanel.Update and shown as its timer.
    /// </summary>
    public float time=0;
    public List<SoliderData> soliderDatalist=new List<SoliderData>();
    public PlayerData playerData;
    public WaveData wavedata;
    /// <summary>
    /// Called once from GameCenter.Awake; InitWaveData gives an empty wave, so CalLocalEnemynum
    /// returns 0 until RefreshWaveData runs.
    /// </summary>
    public void LoadAllFile()
    {
        ParsePlayerData();
        ParseSoliderData();
        InitCount();
        InitWaveData();

    }

    private void InitWaveData()
    {
     wavedata=new WaveData();
     wavedata.enemy=new List<EnemyItem>();
    }

    /// <summary>
    /// Zeroes every counter field; time is not reset here.
    /// </summary>
    public void InitCount()
    {
        losecount = 0;
        eycount = 0;
        lcount = 0;
        lhcount = 0;
        lycount = 0;
        tzcount = 0;
        xmcount = 0;
        hxcount = 0;
        wycount = 0;
        deathcount = 0;
    }
    private void ParsePlayerData()
    {
      PlayerData playdata=new PlayerData();
      // A saved "playerdata" file overwrites the defaults; otherwise a new player starts with 1000
      // money at level 1. GameCenter writes this object back on quit.
      if (Util.FileExistInPersistent("playerdata"))
      {
          Util.LoadFileFromPersistent<PlayerData>("playerdata",ref playdata);
      }
      else
      {
            playdata.money = 1000;
            playdata.level = 1;
            playdata.att = 0;
            playdata.hp = 0;
            playdata.id = 10001;
            playdata.upattneed = 50;
            playdata.uphpneed = 50;
      }

      playerData=playdata;
    }

    /// <summary>
    /// Sums enemynumber over all groups, e.g. groups of 3, 4 and 2 give 9.
    /// </summary>
    public int CalLocalEnemynum()
    {
       Debug.Log(wavedata.enemy.Count);
       int result=0;
       for (int i = 0; i < wavedata.enemy.Count; i++)
       {
           result += wavedata.enemy[i].enemynumber;
       }

       return result;

    }

    /// <summary>
    /// For wave &lt;= 0 nothing is built and the previous wavedata stays. Integer Random.Range
    /// excludes its maximum, so Range(1, 4) gives 1 to 3: that many groups of "l", "ey" or "tz",
    /// each with 1 to 3 plus wave % 5 members. For wave 7 each such group has 3 to 5.
    /// </summary>
    public void RefreshWaveData(int wave)
    {
        WaveData wave1=new WaveData();
        if (wave > 0)
        {
            int number = Random.Range(1, 4);
            for (int i = 0; i < number; i++)
            {
                EnemyItem item = new EnemyItem();
                int randnum = Random.Range(1, 4);
                if (randnum == 1)
                {
                    item.enemyname = "l";
                    int randnuml = Random.Range(1, 4);
                    item.enemynumber = randnuml +(wave%5);
                }
                else if (randnum == 2)
                {
                    item.enemyname = "ey";
                    int randnuml = Random.Range(1, 4);
                    item.enemynumber = randnuml+(wave%5);
                }
                else if (randnum == 3)
                {
                    item.enemyname = "tz";
                    int randnuml = Random.Range(1, 4);
                    item.enemynumber = randnuml+(wave%5);
                }
                wave1.enemy.Add(item);

            }

            // One extra group chosen by wave % 3, with 1 or 2 members; wave 7 gives 7 % 3 = 1, so
            // "lh".
            if (wave%3==0)
            {
                EnemyItem item = new EnemyItem();
                item.enemyname = "hx";
                int randnuml = Random.Range(1, 3);
                item.enemynumber = randnuml;
                wave1.enemy.Add(item);
            }else if(wave%3==1)
            {
                EnemyItem item = new EnemyItem();
                item.enemyname = "lh";
                int randnuml = Random.Range(1, 3);
                item.enemynumber = randnuml;
                wave1.enemy.Add(item);
            } else if(wave%3==2)
            {
                EnemyItem item = new EnemyItem();
                item.enemyname = "xm";
                int randnuml = Random.Range(1, 3);
                item.enemynumber = randnuml;
                wave1.enemy.Add(item);
            }

            // Range(1, 10) yields 1 to 9, so a single "ly" joins with a 1 in 9 chance.
            if (Random.Range(1, 10)==5)
            {
                EnemyItem item = new EnemyItem();
                item.enemyname = "ly";
                item.enemynumber = 1;
                wave1.enemy.Add(item);
            }
            
         
            wavedata = wave1;
        }
    }
    private void ParseSoliderData()
    {
       // Reads the "soliderdata" text asset from the Config resource folder as a JSON array and
       // replaces the whole list.
       string jsondata=Singleton<ResourcesManager>.Instance.ResourcesLoad<TextAsset>(ResourcesType.Config, "soliderdata").ToString();
       soliderDatalist = JsonConvert.DeserializeObject<List<SoliderData>>(jsondata);
    }

    /// <summary>
    /// Requires a non-empty enemylist. Starting from 10000, each closer enemy lowers the bound; if
    /// none is nearer than 10000, index 0 is returned.
    /// </summary>
    public GameObject SearchNearest(Player player)
    {
        float minnum = 10000;
        int key = 0;
        for (int i = 0; i < enemylist.Count; i++)
        {
            if ((enemylist[i].transform.position - player.transform.position).magnitude < minnum)
            {
                minnum = (enemylist[i].transform.position - player.transform.position).magnitude;
                key = i;
            }
        }
        return enemylist[key];
    }

    private GameObject room;
    /// <summary>
    /// With no player units the enemy targets the scene object "img_myroom", cached in room.
    /// </summary>
    public GameObject SearchNearest(Enemy enemy)
    {
        if (playerlist.Count==0)
        {
            room = GameObject.Find("img_myroom");
            return room;
        }
        float minnum = 10000;
        int key = 0;
        for (int i = 0; i < playerlist.Count; i++)
        {

            if ((playerlist[i].transform.position - enemy.transform.position).magnitude < minnum)
            {
                minnum = (playerlist[i].transform.position - enemy.transform.position).magnitude;
                key = i;
            }
        }
        return playerlist[key];
    }
}


/// <summary>
/// Progress saved under "playerdata" by GameCenter and reloaded by ParsePlayerData.
/// </summary>
public class PlayerData
{
    public int id;
    public int money;
    public int level;
    public int att;
    public int hp;
    public int upattneed;
    public int uphpneed;
}

/// <summary>
/// One soldier type from the JSON config; name is appended to "player_" to find its prefab.
/// </summary>
public class SoliderData
{
    public string name;
    public int islock;
    public int att;
    public int def;
    public int hp;
    public int need;
}

/// <summary>
/// One group in a wave: a short enemy kind name and how many of it.
/// </summary>
public class EnemyItem
{
    public  string enemyname;
    public int enemynumber;
}

/// <summary>
/// The list starts empty, so RefreshWaveData can add groups at once.
/// </summary>
public class WaveData
{
    public List<EnemyItem> enemy=new List<EnemyItem>();
}


/// <summary>
/// Same shape as WaveData, but its list starts null until assigned.
/// </summary>
public class LevelData
{
    public List<EnemyItem> enemy;
}
