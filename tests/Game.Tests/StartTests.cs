/*
 * Plays the game from its first screen by passing typed commands to Run or RunIn, such as "click
 * name [index]", "tap x y", "wait seconds", "show [panel]" and "quit", then checks the printed
 * object trees those show commands leave in the output. Shows(output) is indexed over the bare
 * show commands in order, while Shows(output, panel) is indexed over the shows that named that
 * panel. Join flattens the single commands, arrays and Pick lists into one script. Each test
 * builds its whole script first, so the asserts read results only after the run has ended.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Start;

/// <summary>The jobs, each played from the start as a user types it.</summary>
public class StartTests
{
    /// <summary>
    /// Opening steps for any endless-mode test; clicking btn_alone is what sets the endless mode
    /// label checked in Mode_AloneIsEndlessAndLevelIsLevels.
    /// </summary>
    static readonly string[] Endless = { "click btn_alone" };

    /// <summary>
    /// Reads the first number shown after name in a dump, skipping an optional leading x, so
    /// "text_engine \"x10\"" gives 10. If name is absent, the group is empty and int.Parse throws,
    /// which fails the test.
    /// </summary>
    static int Number(string show, string name)
    {
        return int.Parse(Regex.Match(show, name + " \"x?(\\d+)").Groups[1].Value);
    }

    [Fact]
    public void Start_OpensChoosePanelWithTheNewPlayersData()
    {
        // The first bare show runs before any click, so it captures the choose panel alone; the
        // AlonePanel show comes after btn_alone opens that panel.
        string output = Run("show", "click btn_alone", "show AlonePanel(Clone)");
        Assert.Equal("Canvas\n  ChoosePanel(Clone)\n    btn_level\n    btn_alone", Shows(output)[0]);
        string alone = Shows(output, "AlonePanel(Clone)")[0];
        Assert.Contains("text_localmoney1 \"1000\"", alone);
        Assert.Contains("text_att \"0\"", alone);
        Assert.Contains("text_hp \"0\"", alone);
    }

    [Fact]
    public void Mode_AloneIsEndlessAndLevelIsLevels()
    {
        Assert.Contains("text_mode \"无尽模式\"", Run("click btn_alone", "show"));
        Assert.Contains("text_mode \"闯关模式\"", Run("click btn_level", "show"));
    }

    [Fact]
    public void Upgrades_TakeTheRisingCostUntilMoneyRunsShort()
    {
        // Money runs 1000 to 900 after one att and one hp upgrade; since one att upgrade alone
        // leaves 950 in the save test, each first upgrade costs 50. The eight further att clicks
        // should buy seven levels and then fail on the eighth.
        string output = Run(Join(Endless, "click btn_upatt", "click btn_uphp", "show",
            Enumerable.Repeat("click btn_upatt", 8).ToArray(), "show"));
        string first = Shows(output)[0];
        Assert.Contains("text_localmoney1 \"900\"", first);
        Assert.Contains("text_att \"1\"", first);
        Assert.Contains("text_hp \"1\"", first);
        Assert.DoesNotContain("Toast", first);
        // att costs 68, 86, 104, 122, 140, 158, 176 after the first: 46 is left, short of 194.
        string last = Shows(output)[1];
        Assert.Contains("text_localmoney1 \"46\"", last);
        Assert.Contains("text_att \"8\"", last);
        Assert.Contains("text_toast \"金币不足\"", last);
    }

    [Fact]
    public void SoliderScreen_ShowsPicksAndDropsSoldiers()
    {
        // The script steps through the soldier screen: pick item 5 (locked), pick item 1, drop it
        // from the list, leave, then pick four more and toggle item 2 off again.
        string output = Run(Join(Endless, "click btn_solider", "show SoliderPanel(Clone)",
            "click solideritem(Clone) 5", "click btn_choose", "show SoliderPanel(Clone)",
            "click solideritem(Clone) 1", "click btn_choose", "show SoliderPanel(Clone)",
            "click aloneitem(Clone)", "show SoliderPanel(Clone)",
            "click btn_choose", "click btn_return", "show",
            Pick(0, 2, 3, 4), "click btn_solider", "click solideritem(Clone) 2", "click btn_choose", "show SoliderPanel(Clone)"));
        var shows = Shows(output, "SoliderPanel(Clone)");
        // Eight soldier items are listed, and three of them carry a lock image.
        Assert.Equal(8, Count(shows[0], "solideritem(Clone)"));
        Assert.Equal(3, Count(shows[0], "img_lock"));
        Assert.Contains("text_lock \"已解锁\"", shows[0]);
        // A locked soldier shows its data but cannot be picked.
        Assert.Contains("text_lock \"未解锁\"", shows[1]);
        Assert.Contains("text_att \"23\"", shows[1]);
        Assert.Contains("text_hp \"207\"", shows[1]);
        // Five empty slots remain, so choosing the locked soldier added nothing to the list.
        Assert.Equal(5, Count(shows[1], "aloneitem1(Clone)"));
        Assert.DoesNotContain("img_dui", shows[1]);
        Assert.Contains("text_att \"2\"", shows[2]);
        Assert.Contains("img_dui", shows[2]);
        Assert.Equal(1, Count(shows[2], "aloneitem(Clone)"));
        Assert.Equal(4, Count(shows[2], "aloneitem1(Clone)"));
        Assert.Equal(0, Count(shows[3], "aloneitem(Clone)"));
        Assert.DoesNotContain("img_dui", shows[3]);
        string alone = Shows(output)[0];
        Assert.DoesNotContain("SoliderPanel", alone);
        // Back on the alone panel, one picked soldier fills one of the five slots and four stay
        // empty.
        Assert.Equal(1, Count(alone, "aloneitem2(Clone)"));
        Assert.Equal(4, Count(alone, "aloneitem1(Clone)"));
        // With five picked, a pick is still dropped from the list.
        Assert.Equal(4, Count(shows[4], "aloneitem(Clone)"));
        Assert.DoesNotContain("img_dui", shows[4]);
    }

    [Fact]
    public void BattleStart_NeedsAPickThenOpensTheField()
    {
        // The first btn_start has no pick, so it gives a toast; after Pick(0, 4), the second opens
        // the main panel with one bottom toggle per pick.
        string output = Run(Join(Endless, "click btn_start", "show", Pick(0, 4), "click btn_start", "show"));
        Assert.Contains("text_toast \"未选择兵种\"", Shows(output)[0]);
        string main = Shows(output)[1];
        Assert.Contains("MainPanel(Clone)", main);
        Assert.DoesNotContain("AlonePanel", main);
        Assert.Equal(2, Count(main, "bottomtoggle(Clone)"));
        Assert.Contains("text_engine \"x10\"", main);
        Assert.Contains("text_engine \"x30\"", main);
        Assert.Contains("text_wave \"第 1 波\"", main);
    }

    [Fact]
    public void Deploy_PutsThePickedSoldierOnTheFieldForItsEnergy()
    {
        // A tap before choosing a toggle only gives a toast. After toggle 0, the tap places one
        // soldier and its click marker, which is gone by 0.4 s. Toggle 1 shows a cost of 30 and
        // should be refused for lack of energy.
        string output = Run(Join(Endless, Pick(0, 4), "click btn_start", "tap 500 700", "show",
            "click bottomtoggle(Clone) 0", "tap 500 700", "show", "wait 0.4", "show", "wait 5", "show",
            "click bottomtoggle(Clone) 1", "tap 500 300", "show"));
        var shows = Shows(output);
        Assert.Contains("text_toast \"请选择兵种\"", shows[0]);
        Assert.DoesNotContain("player_", shows[0]);
        Assert.Equal(1, Count(shows[1], "player_tz(Clone)"));
        Assert.Contains("click(Clone)", shows[1]);
        Assert.Contains("text_engine \"20\"", shows[1]);
        Assert.DoesNotContain("click(Clone)", shows[2]);
        // The four spaces are part of the pattern, so only a text_engine line indented at least
        // that deep matches, and the first such line in the dump is read. After deploying, energy
        // shows 20; the range allows for either reading after about 5.4 s.
        Assert.InRange(Number(shows[3], "    text_engine"), 25, 26);
        Assert.Contains("text_toast \"能量不足\"", shows[4]);
        Assert.DoesNotContain("player_xm", shows[4]);
    }

    [Fact]
    public void EndlessWaves_ComeFromTheRightAndFollowEachOther()
    {
        // No enemy has appeared at 4 s, but one has by 6 s. After help and fire, 45 more seconds
        // let later waves arrive and enemies die.
        string output = Run(Join(Endless, Pick(0), "click btn_start", "wait 4", "show", "wait 2", "show",
            "click btn_help", "click btn_fire", "wait 45", "show"));
        var shows = Shows(output);
        Assert.DoesNotContain("enemy_", shows[0]);
        Assert.Contains("enemy_", shows[1]);
        Assert.Contains("text_wave \"第 1 波\"", shows[1]);
        Assert.Contains("text_time \"00 : 06\"", shows[1]);
        // The wave number is parsed from the label and must have moved past the first wave.
        Assert.True(int.Parse(Regex.Match(shows[2], "text_wave \"第 (\\d+) 波\"").Groups[1].Value) >= 2);
        Assert.True(Number(shows[2], "text_death") > 0);
        Assert.Contains("text_time \"00 : 5", shows[2]);
    }

    [Fact]
    public void Combat_SoldiersAndEnemiesHitEachOtherAndTheDeadAreCounted()
    {
        // Help sends soldiers without energy, so after 30 s both sides should be on the field and
        // deaths should be counted.
        string output = Run(Join(Endless, Pick(0), "click btn_start", "click btn_help", "wait 30", "show"));
        string show = Shows(output)[0];
        Assert.True(Number(show, "text_death") > 0);
        Assert.Contains("player_", show);
        // An enemy line directly followed by its img_hp fill line shows that enemies carry health
        // bars.
        Assert.Matches("enemy_\\w+\\(Clone\\)\n *img_hp fill", show);
    }

    [Fact]
    public void Base_FallsUnderEnemyFireAndEndsTheEndlessGame()
    {
        // With one pick and no deployment, the base is hit unopposed; at 15 s its fill has dropped
        // below 1, and by 57 s the endless result panel shows.
        string output = Run(Join(Endless, Pick(0), "click btn_start", "wait 15", "show MainPanel(Clone)", "wait 42", "show"));
        Assert.Matches("img_hpbg\n *img_hp fill 0\\.[0-9]", Shows(output, "MainPanel(Clone)")[0]);
        string result = Shows(output)[0];
        Assert.Contains("AloneFinalTips(Clone)", result);
        Assert.Contains("text_enemynum \"0\"", result);
        Assert.Contains("text_losenum \"0\"", result);
        // The panel's interstitial showed, so no failure toast.
        Assert.DoesNotContain("Toast", result);
    }

    [Fact]
    public void EndlessResult_ContinueClearsTheGameAndReturnsToChoosePanel()
    {
        // A soldier tapped in at x 0 is lost by 80 s, which gives losenum 1. Continue then returns
        // to the choose panel, and a fresh game is started to check that the wave and clock reset.
        string output = Run(Join(Endless, Pick(0), "click btn_start", "click bottomtoggle(Clone)", "tap 0 540",
            "wait 80", "show AloneFinalTips(Clone)", "click btn_continue", "show", "click btn_alone", "show",
            Pick(0), "click btn_start", "wait 0.5", "show MainPanel(Clone)"));
        Assert.Contains("text_losenum \"1\"", Shows(output, "AloneFinalTips(Clone)")[0]);
        string choose = Shows(output)[0];
        Assert.Contains("ChoosePanel(Clone)", choose);
        Assert.DoesNotContain("MainPanel", choose);
        Assert.DoesNotContain("AloneFinalTips", choose);
        Assert.DoesNotContain("player_", choose);
        Assert.DoesNotContain("enemy_", choose);
        // All five slots are empty again, so the earlier pick did not carry over into the new
        // game.
        Assert.Equal(5, Count(Shows(output)[1], "aloneitem1(Clone)"));
        // The next endless game starts again from the first wave, its clock at 0.
        string next = Shows(output, "MainPanel(Clone)")[0];
        Assert.Contains("text_wave \"第 1 波\"", next);
        Assert.Contains("text_time \"00 : 00\"", next);
    }

    [Theory]
    [InlineData("btn_return", "1100")]
    [InlineData("btn_three", "1300")]
    public void LevelWon_RewardsAndRaisesTheLevel(string button, string money)
    {
        // Level mode with help and fire wins within 40 s. The chosen button takes the reward, and
        // a second start shows the level label moved to 2.
        string output = Run(Join("click btn_level", Pick(4), "click btn_start", "show", "click btn_help", "click btn_fire",
            "wait 40", "show", "click " + button, "show", "click btn_level", "show AlonePanel(Clone)", Pick(4), "click btn_start", "show"));
        var shows = Shows(output);
        Assert.Contains("text_time \"第1关\"", shows[0]);
        Assert.Contains("LevelFinalTips(Clone)", shows[1]);
        Assert.Contains("ChoosePanel(Clone)", shows[2]);
        Assert.DoesNotContain("LevelFinalTips", shows[2]);
        // Going by the InlineData, btn_return adds 100 to the 1000 start, and btn_three adds 300,
        // three times as much.
        Assert.Contains("text_localmoney1 \"" + money + "\"", Shows(output, "AlonePanel(Clone)")[0]);
        Assert.Contains("text_time \"第2关\"", shows[3]);
    }

    [Theory]
    [InlineData("btn_retry", "1050")]
    [InlineData("btn_three", "1150")]
    public void LevelLost_RewardsTheRetry(string button, string money)
    {
        // With no help and no deployment, the level is lost by 70 s. Retry adds 50 to the 1000
        // start, and btn_three adds 150, again three times as much.
        string output = Run(Join("click btn_level", Pick(4), "click btn_start", "wait 70", "show",
            "click " + button, "show", "click btn_level", "show AlonePanel(Clone)"));
        Assert.Contains("LevelFinalTipsF(Clone)", Shows(output)[0]);
        Assert.Contains("ChoosePanel(Clone)", Shows(output)[1]);
        Assert.DoesNotContain("LevelFinalTipsF", Shows(output)[1]);
        Assert.Contains("text_localmoney1 \"" + money + "\"", Shows(output, "AlonePanel(Clone)")[0]);
    }

    [Fact]
    public void Help_SendsTheFirstFourSoldiersTwiceThenTheLastThree()
    {
        // Seven seconds after help, each of the first four kinds has two soldiers on the field,
        // the next three have one each, and xm, the picked soldier, has none because it was never
        // deployed.
        string show = Shows(Run(Join(Endless, Pick(0), "click btn_start", "click btn_help", "wait 7", "show")))[0];
        foreach (string kind in new[] { "tz", "l", "ey", "lh" })
        {
            Assert.Equal(2, Count(show, "player_" + kind + "(Clone)"));
        }
        foreach (string kind in new[] { "ly", "hx", "wy" })
        {
            Assert.Equal(1, Count(show, "player_" + kind + "(Clone)"));
        }
        Assert.Equal(0, Count(show, "player_xm(Clone)"));
    }

    [Fact]
    public void AirStrike_HitsEveryEnemyAndShowsExplosions()
    {
        // Seed 1 brings three l (hp 84) and two lh (hp 46) in the first wave.
        string output = Run(Join(Endless, Pick(0), "click btn_start", "wait 10", "click btn_fire", "wait 1.5", "show"));
        string show = Shows(output)[0];
        Assert.Contains("helpboom(Clone)", show);
        // Both fractions match a single 30-damage hit: (84 − 30) / 84 ≈ 0.643 and (46 − 30) / 46 ≈
        // 0.348. The patterns match by prefix, so longer decimals still match.
        Assert.Equal(3, Regex.Matches(show, "enemy_l\\(Clone\\)\n *img_hp fill 0.64").Count);
        Assert.Equal(2, Regex.Matches(show, "enemy_lh\\(Clone\\)\n *img_hp fill 0.35").Count);
    }

    [Fact]
    public void Ads_FailedAdsGiveToastsAndNoReward()
    {
        string folder = NewFolder();
        // This run, where ads are expected to fail, passes true; the save test passes false. Help
        // and fire each give one failed-ad toast and send no soldiers. The 35 waits of 2 s with
        // shows let the test find the first dump where the lose panel appears.
        string output = RunIn(folder, true, Join("click btn_level", Pick(4), "click btn_start", "click btn_help", "click btn_fire",
            "show", "wait 8", "show", Enumerable.Repeat("wait 2\nshow", 35).ToArray(), "click btn_three", "show", "quit"));
        var shows = Shows(output);
        Assert.Equal(2, Count(shows[0], "text_toast \"广告拉取失败\""));
        Assert.DoesNotContain("player_", shows[1]);
        // The result panel's interstitial fails too: its toast shows with the panel.
        Assert.Contains("text_toast \"广告拉取失败\"", shows.First(show => show.Contains("LevelFinalTipsF(Clone)")));
        Assert.Contains("text_toast \"完整观看视频才可获得奖励\"", shows.Last());
        Assert.Contains("LevelFinalTipsF(Clone)", shows.Last());
        // Quit writes the save file, and money still at 1000 shows that btn_three paid no reward
        // after the failed ad.
        Assert.Contains("\"money\":1000,", File.ReadAllText(Path.Combine(folder, "playerdata")));
    }

    [Fact]
    public void Toast_ShowsItsTextForThreeSeconds()
    {
        // The toast from the pick-less start is still up at 2.8 s and gone at 3.0 s.
        string output = Run(Join(Endless, "click btn_start", "wait 2.8", "show", "wait 0.2", "show"));
        Assert.Contains("Toast(Clone)\n    text_toast \"未选择兵种\"", Shows(output)[0]);
        Assert.DoesNotContain("Toast", Shows(output)[1]);
    }

    [Fact]
    public void Progress_IsSavedOnQuitAndLoadedAtTheNextStart()
    {
        string folder = NewFolder();
        // The first run spends 50 on one att upgrade and quits. The second run uses the same
        // folder and shows that money and the att level were loaded back.
        RunIn(folder, false, Join(Endless, "click btn_upatt", "quit"));
        string show = Shows(RunIn(folder, false, Join(Endless, "show")))[0];
        Assert.Contains("text_localmoney1 \"950\"", show);
        Assert.Contains("text_att \"1\"", show);
    }
}
