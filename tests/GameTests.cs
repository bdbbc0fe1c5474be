using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void PoolHandsOutInactiveCopiesAndRefillsADestroyedSlot()
    {
        // This test does not call Load, so it resets the static engine itself before building
        // objects.
        Engine.Reset();
        Pool pool = new GameObject("Pool").AddComponent<Pool>();
        pool.CreatePool(new GameObject("Bullet"), 2);
        // Pooled copies are found by the name Unity gives an instantiated clone, and all copies
        // must start inactive.
        List<GameObject> copies = Engine.objects.Where(o => o.name == "Bullet(Clone)").ToList();
        Assert.Equal(new[] { false, false }, copies.Select(c => c.activeSelf));

        GameObject first = pool.GetObject();
        // Copies are handed out in creation order, and a third request with both copies out
        // returns null.
        Assert.Same(copies[0], first);
        Assert.True(first.activeSelf);
        Assert.Same(copies[1], pool.GetObject());
        Assert.Null(pool.GetObject());

        UnityEngine.Object.DestroyObject(first);
        // The destroyed slot yields null once, and only the next request hands out a new active
        // copy that is not the destroyed object.
        Assert.Null(pool.GetObject());
        GameObject refill = pool.GetObject();
        Assert.True(refill && refill != first && refill.activeSelf);
    }

    [Fact]
    public void SoundStartsMainMusicAndPlaysEachEffectOnTheEffectSource()
    {
        Load();
        Assert.Equal(new AudioPlay(scene.sound.mainBGM, 1f, 0.65f), scene.sound.BGMSource.played.Single());
        Assert.Equal(1f, scene.sound.SFXSource.volume);
        // Every public sound method declared on SoundManager whose name ends in Sound is called,
        // and each must add its clip to the effect source last.
        foreach (MethodInfo effect in typeof(SoundManager).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(m => m.Name.EndsWith("Sound")))
        {
            // Methods that take a parameter are given the argument 1.
            effect.Invoke(scene.sound, effect.GetParameters().Length == 0 ? null : new object[] { 1 });
            // The clip name is derived from the method name: lower-case the first letter, drop the
            // trailing Sound and any Clip, then add Clip. For example, ClickSound gives "c" +
            // "lick" + "Clip", which is clickClip.
            string clip = char.ToLower(effect.Name[0]) + effect.Name.Substring(1, effect.Name.Length - 6).Replace("Clip", "") + "Clip";
            Assert.StartsWith(clip, Effects().Last());
        }
        // The gold pickup effect is the one play expected at volume 0.4.
        Assert.Equal(0.4f, scene.sound.SFXSource.played.Last(p => p.clip == scene.sound.pickGoldClip).volume);
    }

    [Fact]
    public void SavedSoundOffSilencesBothSources()
    {
        Load(1, data => { data.bgmOff = true; data.sfxOff = true; });
        Assert.Equal(0f, scene.sound.BGMSource.played.Single().volume);
        Assert.Equal(0f, scene.sound.SFXSource.volume);
    }

    [Fact]
    public void ALaterSoundManagerDestroysItsOwnObject()
    {
        Load();
        GameObject copy = new GameObject("SoundManager");
        copy.AddComponent<SoundManager>();
        // The second manager is only gone after a frame is stepped. Assert.False relies on Unity's
        // bool conversion of a destroyed object.
        Engine.Step(0.02f);
        Assert.False(copy);
        Assert.Same(scene.sound, SoundManager.Instance);
    }

    [Fact]
    public void FadeRunsOnUnscaledTimeThenPlaysTheChosenMusic()
    {
        Load();
        // With timeScale at zero, the fade can only advance if it runs on unscaled time.
        Time.timeScale = 0f;
        scene.sound.FadeOutAndPlayMusic(false);
        Engine.Step(0.6f);
        // Partway through the fade, the volume has dropped to between 0.3 and 0.4, and no new
        // music has started yet.
        Assert.InRange(scene.sound.BGMSource.volume, 0.3f, 0.4f);
        Assert.Single(scene.sound.BGMSource.played);
        Engine.Step(0.8f);
        // Passing false to the fade selects ingameBGM, which starts once the fade finishes.
        Assert.Equal(new AudioPlay(scene.sound.ingameBGM, 1f, 0.65f), scene.sound.BGMSource.played.Last());
    }

    [Fact]
    public void TapToStartFillsThePlayerAndStartsTheRunAfterASecond()
    {
        Load(1, data => data.wearHatNumber = 2);
        Click("TapToStart");
        Assert.All(new[] { "Player", "Jail", "HealthBar", "PuffBar" }, name => Assert.True(Shown(name)));
        // The saved hat 2 raises the cards at index 2 and 3 to level 1 at the tap.
        Assert.Equal(new[] { 0, 0, 1, 1, 0, 0 }, scene.cardManager.cardProperty.Select(c => c.level));
        Assert.Equal("157/157", TextOf("HealthText"));
        Assert.Equal("1", TextOf("PuffNumberText"));

        // The run starts between 0.96 and 1.02 seconds after the tap.
        Engine.Step(0.96f);
        Assert.False(scene.gameManager.isGameStart);
        Engine.Step(0.06f);
        Assert.True(scene.gameManager.isGameStart);
        Assert.InRange(Object("Player").transform.position.x, -7f, -6.5f);
        Assert.True(Object("Background").transform.position.x < -2f);
    }

    [Fact]
    public void HatCardAbilityGivesThreeRandomCardsForHat74AndNoneWithoutAHat()
    {
        Load();
        scene.gameManager.ApplyHatCardAbility();
        // With the default saved hat, no card levels are added. Hat 74 adds three levels in total,
        // spread at random.
        Assert.Equal(0, scene.cardManager.cardProperty.Sum(c => c.level));
        scene.data.wearHatNumber = 74;
        scene.gameManager.ApplyHatCardAbility();
        Assert.Equal(3, scene.cardManager.cardProperty.Sum(c => c.level));
    }

    [Fact]
    public void ActivateOnEnableOpensItsTweenOnceAtTheFirstFrame()
    {
        Engine.Reset();
        // Build alone leaves the main menu hidden. It appears only at Engine.Load, and a later
        // frame does not hide it again.
        MainScene.Build(1);
        Assert.False(Shown("MainMenu"));
        Engine.Load();
        Assert.True(Shown("MainMenu"));
        Engine.Step(0.1f);
        Assert.True(Shown("MainMenu"));
    }

    [Theory]
    [InlineData(1, "- 탭을 눌러 시작 -", "아니오")]
    [InlineData(0, "-点击开始-", "否")]
    public void FixedLabelsAreInTheLanguage(int languageNum, string tapToStart, string noQuit)
    {
        Load(languageNum);
        Assert.Equal(tapToStart, TextOf("tapToStartText"));
        Assert.Equal(noQuit, TextOf("noQuit"));
        // Every public field of Translate names a Text object, and the language must give each of
        // them a non-empty text.
        Assert.All(typeof(Translate).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), label => Assert.NotEqual("", TextOf(label.Name)));
    }

    [Fact]
    public void TutorialExportsTheEnglishAndWalksTheFirstSteps()
    {
        Load();
        // Loading writes tutorial.txt, boxcard.txt and shop.txt to the base directory, one
        // CRLF-ended line per entry. A line break inside an entry is written as [n].
        string tutorialFile = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tutorial.txt"));
        Assert.StartsWith("Welcome![n]Survive and go far.\r\nTouch the screen to move.\r\n", tutorialFile);
        Assert.EndsWith("Press start when ready.\r\nCollect hat sets for a bonus!\r\n", tutorialFile);
        Assert.Equal("Booster\r\nShield\r\nMagnet\r\n", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "boxcard.txt")));
        string shopFile = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "shop.txt"));
        Assert.StartsWith("Straw Hat 1\r\n", shopFile);
        Assert.Contains("Starter Pack\r\n20,000 gold and a hat box[n]Once only\r\n$1.99\r\n", shopFile);
        Assert.EndsWith("Extra Puff\r\nBonus Life\r\n", shopFile);
        Assert.Equal("点击屏幕移动。", scene.tutorial.tutorialList[1].engExplanation[0]);

        Assert.True(TutorialManager.puffTutorial);
        Assert.True(Shown("Tutorial0"));
        Click("Tutorial0");
        Assert.Equal("준비되면 시작을 누르세요.", TextOf("Tutorial0Text"));
        // MainScene.Click returns text ending in "does not respond" for a button with no effect,
        // and Click asserts null instead.
        Assert.EndsWith("does not respond", MainScene.Click("Tutorial0"));
        Click("TutorialStart");
        Assert.False(Shown("Tutorial0"));
        // Tutorial1 appears between 2.9 and 3.1 seconds after start and pauses time until it is
        // clicked.
        Engine.Step(2.9f);
        Assert.False(Shown("Tutorial1"));
        Engine.Step(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Click("Tutorial1");
        Assert.Equal(1f, Time.timeScale);
        Engine.Step(3f);
        Click("Tutorial2");
        Engine.Step(3f);
        Assert.False(TutorialManager.puffTutorial);
        Click("Tutorial3");
        Engine.Step(2f);
        Assert.Equal(new Vector3(3f, 0f, 0f), Object("Box(Clone)").transform.position);

        scene.tutorial.Tutorial_4_Boxcard0();
        Click("Tutorial4");
        scene.tutorial.Tutorial_5_Boxcard1();
        Assert.Equal("방패", TextOf("Boxcard1Text"));
        Click("Tutorial5");
        Assert.False(Shown("Tutorial4") || Shown("Tutorial5"));
        // Only five of the clicks above play clickClip.
        Assert.Equal(5, Effects().Count(clip => clip == "clickClip"));
    }

    [Fact]
    public void TutorialResumesAtTheShopStepAndStepSevenTakesTwoClicks()
    {
        // A save with tutorial[0] set skips the first tutorial part and resumes at the shop step.
        Load(0, data => data.tutorial[0] = true);
        Assert.False(Shown("Tutorial0"));
        Click("Tutorial6");
        Assert.Equal("在实验室研究突变。", TextOf("Tutorial7Text"));
        // Tutorial7 needs a second click: the first one only swaps its text.
        Click("Tutorial7");
        Assert.Equal("集齐帽子套装获得加成!", TextOf("Tutorial7Text"));
        Assert.True(Shown("Tutorial7"));
        Click("Tutorial7");
        Assert.False(Shown("Tutorial7"));
        scene.tutorial.TutorialButton_7();
        // Across the clicks and the direct TutorialButton_7 call, only two effects are recorded.
        Assert.Equal(2, Effects().Count);
        Click("Tutorial8");
        Assert.False(Shown("Tutorial8"));
        Assert.True(scene.data.tutorial[1]);
    }

    [Fact]
    public void ChineseComesFromTheShippedTableAndMissingTextStaysEnglish()
    {
        // GettranslateCN looks the English text up in the table and returns the English itself
        // when no entry exists. otfile writes the given text unchanged into the base directory.
        Assert.Equal("最大生命", myo.GettranslateCN("Max Health"));
        Assert.Equal("20,000金币和帽子箱\n限购一次", myo.GettranslateCN("20,000 gold and a hat box\nOnce only"));
        Assert.Equal("Booster", myo.GettranslateCN("Booster"));
        myo.otfile("otfile.txt", "한\r\n中");
        Assert.Equal("한\r\n中", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "otfile.txt")));
    }
}
