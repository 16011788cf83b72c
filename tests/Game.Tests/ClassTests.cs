/*
 * Checks the game's classes one at a time inside the test process, without the Host. Each test
 * starts with Scene.Reset, which empties the engine scene and the listed Singleton<> instances and
 * sets a fresh persistent folder and seed 1. It then builds the objects it needs by hand and moves
 * time with Engine.Step and Engine.Run. Director, an empty subclass, gives UnitySingleton a
 * concrete type to check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Director : UnitySingleton<Director>
{
}

/// <summary>The parts no screen reaches, through their own classes, and the rules the jobs rest on.</summary>
public class ClassTests
{
    [Fact]
    public void AdTest_LogsWhatEachAdDid()
    {
        Scene.Reset();
        GameObject go = new GameObject("test");
        Text log = (Text)go.AddComponent(typeof(Text));
        Test test = (Test)go.AddComponent(typeof(Test));
        test.log = log;
        Engine.Step();
        test.ShowVideo();
        test.ShowInterstitial();
        // With META_AD_NO_FILL at 1 the second pair of calls gets the no-fill outcome; it is
        // cleared straight after so it does not reach later tests.
        Environment.SetEnvironmentVariable("META_AD_NO_FILL", "1");
        test.ShowVideo();
        test.ShowInterstitial();
        Environment.SetEnvironmentVariable("META_AD_NO_FILL", null);
        // With fill, the video logs 视频成功 and the interstitial logs 插屏成功 then 插屏关闭; without fill,
        // the video logs 视频失败 and the interstitial logs only 插屏关闭.
        Assert.Equal("视频成功\n插屏成功\n插屏关闭\n视频失败\n插屏关闭\n", log.text);
    }

    [Fact]
    public void GameController_SpawnsOnItsTimerAndSlowsTimeAfterAScore()
    {
        Scene.Reset();
        GameObject canvas = Scene.Canvas();
        // A soldier for the spawned enemies to aim at.
        ConfigManager.Instance.playerlist.Add(new GameObject("target"));
        ConfigManager.Instance.playerlist[0].AddComponent(typeof(Player));
        GameController controller = (GameController)new GameObject("controller").AddComponent(typeof(GameController));
        controller.type01 = Resources.Load<GameObject>("Item/enemy_tz");
        controller.type01Count = 2;
        controller.type01spawnTime = 0.5f;
        controller.type01MaxNum = 3;
        controller.startWait = 1;
        controller.waveWait = 1;
        controller.MaxEnemyNum = 10;
        // startWait is 1 s, so 0.9 s brings no enemy and 0.2 s more, 1.1 s in all, brings the
        // first.
        Engine.Run(0.9f);
        Assert.Empty(ConfigManager.Instance.enemylist);
        Engine.Run(0.2f);
        Assert.Single(ConfigManager.Instance.enemylist);
        Assert.Equal(canvas.transform, ConfigManager.Instance.enemylist[0].transform.parent);
        Assert.InRange(ConfigManager.Instance.enemylist[0].transform.localPosition.x, 940, 960);
        // One type01spawnTime of 0.5 s later, the second of type01Count 2 is there.
        Engine.Run(0.5f);
        Assert.Equal(2, ConfigManager.Instance.enemylist.Count);
        // Five more seconds span several 1 s waveWaits, yet the count is 3, the type01MaxNum.
        Engine.Run(5);
        Assert.Equal(3, ConfigManager.Instance.enemylist.Count);

        // A score makes the next frame set timeScale to 0.5; 0.2 s of frames later it is back at 1
        // and ScoreLate reads 2.
        controller.Score = 1;
        Engine.Step();
        Assert.Equal(0.5f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, controller.ScoreLate);
    }

    [Fact]
    public void UnitySingleton_FindsOrMakesOneAndASecondCopyGoes()
    {
        FieldInfo instance = typeof(UnitySingleton<Director>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
        Scene.Reset();
        // Scene.Reset nulls only the listed Singleton<> fields, so this generic's static field is
        // nulled here, making Instance search or build again.
        instance.SetValue(null, null);
        Director made = Director.Instance;
        // With no Director in the scene, Instance builds one on a hidden, don't-save object and
        // returns that same one on the next call.
        Assert.Equal(HideFlags.HideAndDontSave, made.gameObject.hideFlags);
        Assert.Same(made, Director.Instance);

        Scene.Reset();
        instance.SetValue(null, null);
        GameObject first = new GameObject("first");
        Director placed = (Director)first.AddComponent(typeof(Director));
        // Cleared again after AddComponent, so the next Instance has to find the placed component
        // instead of reusing anything stored while it was added.
        instance.SetValue(null, null);
        Assert.Same(placed, Director.Instance);
        GameObject second = new GameObject("second");
        second.AddComponent(typeof(Director));
        // Assert.False and Assert.True use the object's bool conversion, false once destroyed:
        // after one frame the whole second object is gone and Instance still gives the first.
        Engine.Step();
        Assert.False(second);
        Assert.True(first);
        Assert.Same(placed, Director.Instance);
    }

    [Fact]
    public void Util_SavesAndLoadsInThePersistentFolder()
    {
        Scene.Reset();
        PlayerData data = new PlayerData { id = 7, money = 12, level = 3, att = 4, hp = 5, upattneed = 6, uphpneed = 8 };
        Util.SaveFileToPersistent("one", data);
        PlayerData loaded = null;
        Util.LoadFileFromPersistent("one", ref loaded);
        // Comparing both as JSON checks every serialized field at once, with no Equals needed on
        // PlayerData.
        Assert.Equal(JsonUtility.ToJson(data), JsonUtility.ToJson(loaded));
        // A name with no file leaves the ref untouched, so loaded still holds the values read
        // before.
        Util.LoadFileFromPersistent("none", ref loaded);
        Assert.Equal(12, loaded.money);

        Util.SaveListToPersistent("list", new[] { data, new PlayerData { id = 9 } });
        List<PlayerData> list = null;
        Util.LoadListFromPersistent("list", ref list);
        Assert.Equal(new[] { 7, 9 }, list.ConvertAll(p => p.id));
        // A file holding one object, not a list, loads as a list of that one object.
        Util.LoadListFromPersistent("one", ref list);
        Assert.Equal(new[] { 7 }, list.ConvertAll(p => p.id));

        Util.SaveStringToPersistent("text", "金币");
        string text = null;
        Util.LoadStringFromPersistent("text", ref text);
        Assert.Equal("金币", text);

        Assert.True(Util.FileExistInPersistent("text"));
        // Delete returns true only when a file was there; the second call finds none and returns
        // false.
        Assert.True(Util.DeleteFileFromPersistent("text"));
        Assert.False(Util.FileExistInPersistent("text"));
        Assert.False(Util.DeleteFileFromPersistent("text"));

        // SaveFile and LoadFile take a full path outside the persistent folder; saving null and
        // reading back gives an empty string, replacing the x the ref held.
        string file = Path.Combine(Start.NewFolder(), "absolute");
        Util.SaveFile(file, null);
        string read = "x";
        Util.LoadFile(file, ref read);
        Assert.Equal("", read);
    }

    [Fact]
    public void Util_PrintsPathsStacksAndKeepsTime()
    {
        Scene.Reset();
        GameObject parent = new GameObject("Canvas");
        GameObject child = new GameObject("child");
        child.transform.SetParent(parent.transform);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // The stub's Debug.Log writes to Console, so swapping Console.Out captures what PrintStack
        // prints; the finally restores it even if the call throws.
        Console.SetOut(output);
        try
        {
            Util.PrintStack(child.transform);
        }
        finally
        {
            Console.SetOut(console);
        }
        // The message gives the path from the top parent as names joined by slashes, then the call
        // stack, which names this test method.
        Assert.StartsWith("child的完整路径为：Canvas/child\nStack Info:", output.ToString());
        Assert.Contains("Util_PrintsPathsStacksAndKeepsTime", output.ToString());

        Assert.True(Enum.IsDefined(typeof(PanelType), Util.RandomType<PanelType>()));
        // A day after the epoch is 24 × 3600 × 1000 = 86,400,000, so timestamps count milliseconds
        // from the epoch, and the two calls convert each way.
        Assert.Equal(86400000, Util.GetTimestampByDateTime(new DateTime(1970, 1, 2)));
        Assert.Equal(new DateTime(1970, 1, 2), Util.TimestampToDateTime(86400000));
        Assert.InRange(Util.GetTimestampNow(), Util.GetTimestampByDateTime(DateTime.Now.AddMinutes(-1)), Util.GetTimestampByDateTime(DateTime.Now.AddMinutes(1)));
    }

    [Fact]
    public void UIManager_OpensAndClosesEachPanelTypeAsItSays()
    {
        Scene.Reset();
        GameObject canvas = Scene.Canvas();
        Singleton<ModelManager>.Instance.LoadAllModel();
        UIManager ui = Singleton<UIManager>.Instance;

        ui.OpenUI(PanelName.ChoosePanel);
        UIBase choose = ui.allpanel[PanelName.ChoosePanel];
        // Opening an open panel again adds no second entry to allpanel.
        ui.OpenUI(PanelName.ChoosePanel);
        Assert.Single(ui.allpanel);
        Assert.Same(canvas.transform, choose.transform.parent);
        Assert.True(ui.normolpanel.ContainsKey(PanelName.ChoosePanel));

        ui.OpenUI(PanelName.SoliderPanel);
        UIBase solider = ui.allpanel[PanelName.SoliderPanel];
        // SoliderPanel goes on the stacks and becomes the canvas's last child, drawn over the
        // rest; closing it hides it and empties the stacks.
        Assert.Same(solider, ui.stacks.Peek());
        Assert.Same(solider.transform, canvas.transform.GetChild(canvas.transform.childCount - 1));
        ui.CloseUI(PanelName.SoliderPanel);
        Assert.False(solider.gameObject.activeSelf);
        Assert.Empty(ui.stacks);

        // Made by hand and put in allpanel, so OpenUI takes this object with the Exclusive type
        // set here.
        UIBase loading = (UIBase)new GameObject("LoadingPanel").AddComponent(typeof(UIBase));
        loading.type = PanelType.Exclusive;
        ui.allpanel.Add(PanelName.LoadingPanel, loading);
        // An Exclusive panel hides the other open panels while open and shows them again when it
        // closes.
        ui.OpenUI(PanelName.LoadingPanel);
        Assert.False(choose.gameObject.activeSelf);
        Assert.True(loading.gameObject.activeSelf);
        ui.CloseUI(PanelName.LoadingPanel);
        Assert.True(choose.gameObject.activeSelf);
        Assert.False(loading.gameObject.activeSelf);

        // A Fixation panel ignores CloseUI; set back to Normal it hides and leaves normolpanel.
        choose.type = PanelType.Fixation;
        ui.CloseUI(PanelName.ChoosePanel);
        Assert.True(choose.gameObject.activeSelf);
        choose.type = PanelType.Normal;
        ui.CloseUI(PanelName.ChoosePanel);
        Assert.False(choose.gameObject.activeSelf);
        Assert.False(ui.normolpanel.ContainsKey(PanelName.ChoosePanel));

        ui.OpenUI(PanelName.ChoosePanel);
        ui.OpenUI(PanelName.LoadingPanel);
        // CloseAllUI hides every panel in allpanel, the Exclusive one too.
        ui.CloseAllUI();
        Assert.All(ui.allpanel.Values, panel => Assert.False(panel.gameObject.activeSelf));

        // After UnLoadAllResources a panel can still be loaded.
        Singleton<ResourcesManager>.Instance.UnLoadAllResources();
        Assert.NotNull(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.UIPanel, "Toast"));
        choose.DestroyThis();
        Engine.Step();
        Assert.False(choose);
    }

    [Fact]
    public void Waves_BringTheRotatingStrongEnemy()
    {
        Scene.Reset();
        ConfigManager config = Singleton<ConfigManager>.Instance;
        config.LoadAllFile();
        config.RefreshWaveData(0);
        Assert.Empty(config.wavedata.enemy);
        string[] strong = { "hx", "lh", "xm" };
        for (int wave = 1; wave <= 30; wave++)
        {
            config.RefreshWaveData(wave);
            List<EnemyItem> enemies = config.wavedata.enemy;
            int common = enemies.FindAll(e => e.enemyname == "l" || e.enemyname == "ey" || e.enemyname == "tz").Count;
            Assert.InRange(common, 1, 3);
            // The common kinds l, ey and tz fill the front of the list, so the strong enemy sits
            // right after them, at index common.
            EnemyItem rotating = enemies[common];
            // The strong kind rotates by wave % 3: wave 4 gives lh, wave 5 xm, wave 30 hx.
            Assert.Equal(strong[wave % 3], rotating.enemyname);
            Assert.InRange(rotating.enemynumber, 1, 2);
            // Each common group counts from 1 + wave % 5 to 3 + wave % 5: wave 7 gives 3 to 5,
            // wave 10 gives 1 to 3.
            Assert.All(enemies.GetRange(0, common), e => Assert.InRange(e.enemynumber, 1 + wave % 5, 3 + wave % 5));
            // There is one ly when the list has exactly one entry past the strong enemy, and none
            // otherwise.
            Assert.Equal(enemies.Count == common + 2 ? 1 : 0, enemies.FindAll(e => e.enemyname == "ly").Count);
            int total = 0;
            enemies.ForEach(e => total += e.enemynumber);
            Assert.Equal(total, config.CalLocalEnemynum());
        }
    }

    [Fact]
    public void Waves_StopComingWhenTheGameIsCleared()
    {
        Scene.Game();
        Singleton<UIManager>.Instance.OpenUI(PanelName.MainPanel);
        Singleton<MessageManager>.Instance.SendMessage(MessageType.StartWave);
        Engine.Run(5.3f);
        Assert.NotEmpty(ConfigManager.Instance.enemylist);
        Singleton<MessageManager>.Instance.SendMessage(MessageType.StopWave);
        Engine.Run(10);
        Assert.Empty(ConfigManager.Instance.enemylist);
        // The ?. and ?? 0 let the check pass when GameConller is not found at all, as well as when
        // it has no children.
        Assert.Equal(0, GameObject.Find("GameConller")?.transform.childCount ?? 0);
    }

    [Fact]
    public void FrameAnimation_LoopsOrPlaysOnceThenCallsBack()
    {
        Scene.Reset();
        GameObject go = new GameObject("anim");
        Image image = (Image)go.AddComponent(typeof(Image));
        FrameAnimation animation = (FrameAnimation)go.AddComponent(typeof(FrameAnimation));
        Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite() };
        animation.addAnim("walk", new List<Sprite>(sprites));
        int called = 0;
        animation.playAnim("walk", true);
        Engine.Run(0.7f);
        Assert.Same(sprites[0], image.sprite);
        // Played once with a callback: at 0.5 s the last frame shows and no callback has run, by
        // 0.7 s it has run once, and another second neither repeats it nor leaves the last frame.
        animation.playAnim("walk", false, () => called++);
        Engine.Run(0.5f);
        Assert.Same(sprites[2], image.sprite);
        Assert.Equal(0, called);
        Engine.Run(0.2f);
        Assert.Equal(1, called);
        Engine.Run(1);
        Assert.Equal(1, called);
        Assert.Same(sprites[2], image.sprite);
        animation.playAnim("walk", false, () => called++);
        // Stopping before the end drops the pending callback, so called stays 1.
        animation.stopAnim("walk");
        Engine.Run(1);
        Assert.Equal(1, called);
        // A name already added cannot be added again.
        Assert.Throws<ArgumentException>(() => animation.addAnim("walk", new List<Sprite>()));
    }

    [Fact]
    public void Messages_ReachEachListenerUntilRemoved()
    {
        Scene.Reset();
        MessageManager messages = Singleton<MessageManager>.Instance;
        List<string> heard = new List<string>();
        // Each listener gets the SendMessage arguments as one object[], so first prints element 0
        // and second the count: 540f gives first 540 and second 1, then 1f, 2f give second 2.
        Action<object> first = arr => heard.Add("first " + ((object[])arr)[0]);
        Action<object> second = arr => heard.Add("second " + ((object[])arr).Length);
        messages.AddListenner(MessageType.Click, first);
        messages.AddListenner(MessageType.Click, second);
        messages.SendMessage(MessageType.Click, 540f);
        messages.RemoveListenner(MessageType.Click, first);
        messages.SendMessage(MessageType.Click, 1f, 2f);
        // A type with no listeners is sent without throwing and reaches none of the Click
        // listeners.
        messages.SendMessage(MessageType.StopWave);
        Assert.Equal(new[] { "first 540", "second 1", "second 2" }, heard);
    }
}
