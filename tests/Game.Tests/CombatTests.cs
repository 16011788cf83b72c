/*
 * Builds the field as Scene.Game does, opens MainPanel, places fighters from their Item prefabs
 * and steps frames to see who hits whom. Soldiers go under the canvas at local x -960, and enemies
 * go under GameConller at 960. Each is also added to ConfigManager's list for its side. Health is
 * read from the first child's Image fillAmount, where 1 means untouched. RunUntil steps up to 30
 * frames for each second allowed and returns true as soon as the check holds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The fighters' rules, each kind on a field made as the game makes it.</summary>
public class CombatTests
{
    GameObject canvas;

    void Field()
    {
        canvas = Scene.Game();
        Singleton<UIManager>.Instance.OpenUI(PanelName.MainPanel);
        Engine.Step();
    }

    GameObject Soldier(string kind)
    {
        GameObject soldier = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Item/player_" + kind), canvas.transform, false);
        soldier.transform.localPosition = new Vector3(-960, 0, 0);
        ConfigManager.Instance.playerlist.Add(soldier);
        return soldier;
    }

    GameObject Enemy(string kind)
    {
        GameObject enemy = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Item/enemy_" + kind), GameObject.Find("GameConller").transform);
        enemy.transform.localPosition = new Vector3(960, 0, 0);
        ConfigManager.Instance.enemylist.Add(enemy);
        return enemy;
    }

    static Image Bar(GameObject fighter)
    {
        return fighter.transform.GetChild(0).GetComponent<Image>();
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            Engine.Step();
            if (done())
            {
                return true;
            }
        }
        return false;
    }

    [Theory]
    [InlineData("tz")]
    [InlineData("l")]
    [InlineData("ey")]
    [InlineData("lh")]
    [InlineData("xm")]
    [InlineData("ly")]
    [InlineData("hx")]
    [InlineData("wy")]
    public void SoldierKind_HitsTheNearestEnemy(string kind)
    {
        Field();
        Soldier(kind);
        GameObject far = Enemy("tz");
        // The far enemy is moved to x 1400, 440 beyond the near one, so a hit on the near one and
        // none on the far shows the nearest is chosen.
        far.transform.localPosition = new Vector3(1400, 0, 0);
        GameObject near = Enemy("tz");
        Image nearBar = Bar(near), farBar = Bar(far);
        // !near covers a near enemy already destroyed, whose bar can no longer be read.
        Assert.True(RunUntil(() => !near || nearBar.fillAmount < 1, 30));
        Assert.Equal(1, farBar.fillAmount);
    }

    [Theory]
    [InlineData("l")]
    [InlineData("ey")]
    [InlineData("tz")]
    [InlineData("hx")]
    [InlineData("lh")]
    [InlineData("xm")]
    [InlineData("ly")]
    public void EnemyKind_HitsTheNearestSoldierElseTheBase(string kind)
    {
        Field();
        room room = GameObject.Find("img_myroom").GetComponent<room>();
        GameObject enemy = Enemy(kind);
        GameObject soldier = Soldier("wy");
        Image bar = Bar(soldier);
        soldier.transform.localPosition = new Vector3(-600, 0, 0);
        Assert.True(RunUntil(() => bar.fillAmount < 1, 20));
        Assert.Equal(1, room.img_hp.fillAmount);
        // Taken out of playerlist as well as destroyed, so the enemy has no soldier left; the
        // base's bar then drops, its hp background shows, and the enemy lives on.
        ConfigManager.Instance.playerlist.Clear();
        UnityEngine.Object.Destroy(soldier);
        Assert.True(RunUntil(() => room.img_hp.fillAmount < 1, 20));
        Assert.True(room.img_hpbg.gameObject.activeSelf);
        Assert.True(enemy);
    }

    [Fact]
    public void Enemies_TakeThePlayersAttOnTopAndTheDeadAreCounted()
    {
        Field();
        ConfigManager.Instance.playerData.att = 10;
        GameObject enemy = Enemy("tz");
        GameObject other = Enemy("l");
        Engine.Step();
        enemy.GetComponent<Enemy>().BeAtt(6);
        Engine.Step();
        // Damage is the hit plus playerData.att: 6 + 10 = 16 of a tz's 65, so the bar is 49/65,
        // about 0.754.
        Assert.Equal((65 - 16) / 65f, Bar(enemy).fillAmount, 3);
        enemy.GetComponent<Enemy>().BeAtt(40);
        // The first 40 brings damage to 16 + 50 = 66, past 65; the second lands on a dead enemy,
        // and both counts stay at 1.
        enemy.GetComponent<Enemy>().BeAtt(40);
        Assert.DoesNotContain(enemy, ConfigManager.Instance.enemylist);
        Assert.Contains(enemy, ConfigManager.Instance.dieenemylist);
        Assert.Equal(1, ConfigManager.Instance.tzcount);
        Assert.Equal(1, ConfigManager.Instance.deathcount);
        // The dead enemy leaves the list at once but its object only after the next step, and the
        // other enemy stays.
        Engine.Step();
        Assert.False(enemy);
        Assert.True(other);
    }

    [Fact]
    public void AirStrike_HitsEveryEnemyEvenWhenOneDies()
    {
        Field();
        ConfigManager.Instance.playerData.att = 16;
        GameObject first = Enemy("lh"), second = Enemy("lh"), third = Enemy("l");
        Engine.Step();
        Engine.Click("btn_fire", 0);
        // With att 16 the strike takes 46, att plus 30, from each enemy: the l keeps 38 of 84,
        // about 0.452, and both lh die without the strike skipping the l after them.
        Engine.Run(1.1f);
        Assert.False(first);
        Assert.False(second);
        Assert.Equal((84 - 46) / 84f, Bar(third).fillAmount, 3);
    }

    [Fact]
    public void Soldiers_LostAreCountedAndLeaveTheField()
    {
        Field();
        GameObject soldier = Soldier("tz");
        soldier.GetComponent<Player>().BeAtt(65);
        soldier.GetComponent<Player>().BeAtt(65);
        // The lost soldier leaves playerlist and is counted at once; its object goes only after a
        // step.
        Assert.Empty(ConfigManager.Instance.playerlist);
        Assert.Equal(1, ConfigManager.Instance.losecount);
        Engine.Step();
        Assert.False(soldier);
    }

    [Fact]
    public void Deploy_PutsTheSoldierAtTheTappedHeight()
    {
        Field();
        Singleton<ModelManager>.Instance.GetModel<MainModel>().bottomlist.Add("l", 15);
        Engine.Step();
        Engine.Step();
        Engine.Click("bottomtoggle(Clone)", 0);
        Engine.Tap(300, 700);
        GameObject soldier = ConfigManager.Instance.playerlist[0];
        Assert.Equal("player_l(Clone)", soldier.name);
        // The soldier lands at x 0 whatever the tapped x, 300 here, and at the tapped y, 700;
        // comparing F2 strings lets float error that rounds away pass.
        Assert.Equal(new Vector3(0, 700, 0).ToString(), soldier.transform.position.ToString());
    }
}
