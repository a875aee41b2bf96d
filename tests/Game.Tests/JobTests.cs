// One test a job of JOBS.md, then the rules that the jobs rest on: each starts Play in its scene and
// types commands as a player would, then reads the scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test clears the static flags the scripts keep, starts Play at a scene and feeds it text
/// commands (press, move, wait, release, key) as a player would. It then checks both what Play
/// printed and the live scene objects. Start and Type capture the console, so each call returns the
/// lines printed during it, such as "level 6", "sound End" or "quit". Play, Engine, Time and
/// PlayerPrefs are all static, which is why the assembly attribute stops tests from running at the
/// same time.
/// </summary>
public class JobTests
{
    // Play from a scene, with the game's static switches as a new run has them.
    static string Start(int scene, bool touch = false)
    {
        // These flags are static, so without this a dialog finished or a boss continued in an
        // earlier test could carry into this run.
        LevelSuccessScript.IsDialogComplete = false;
        Monster.IsContinue = Monster.AnimationMode = false;
        return Capture(() => Play.Start(touch, scene));
    }

    static string Type(params string[] lines)
    {
        // Each argument becomes one command line, run in order, and the result is everything
        // printed while they run.
        return Capture(() => Play.Run(new StringReader(string.Join("\n", lines))));
    }

    static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        // The writer stays installed until the next Capture replaces it, so later output from
        // asserts' reads goes nowhere visible.
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    // Press on the bow, aim at a screen point, hold, let go.
    static string Shoot(int x, int y, string hold = "1")
    {
        // The point 50,140 is where the bow is pressed. For example, Shoot(400, 140) sends press
        // 50 140, move 400 140, wait 1, release.
        return Type("press 50 140", "move " + x + " " + y, "wait " + hold, "release");
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// If no active object has that name, Find gives null and this throws a NullReferenceException.
    /// </summary>
    static string Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }
    /// <summary>
    /// The dictionary indexer throws if the parameter was never set, so tests that only need to
    /// know it was set use ContainsKey instead.
    /// </summary>
    static int Anim(GameObject g, string name) { return g.GetComponent<Animator>().values[name]; }
    /// <summary>
    /// Counts every object in Engine.objects by name, inactive ones too, whereas Find sees only
    /// objects active in the hierarchy.
    /// </summary>
    static int Count(string name) { return Engine.objects.Count(g => g.name == name); }
    /// <summary>
    /// Destroy only queues these walkers with the current time, so every caller then waits before
    /// reading the scene.
    /// </summary>
    static void RemoveLowerLane() { foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy").Where(g => g.transform.position.y < -1.3f)) UnityEngine.Object.Destroy(g); }

    [Theory]
    [InlineData(0, 350, 320, "level 1")]
    [InlineData(0, 350, 220, "level 15")]
    [InlineData(0, 350, 120, "quit")]
    [InlineData(15, 350, 120, "level 0")]
    [InlineData(14, 350, 220, "level 1")]
    [InlineData(14, 50, 40, "level 0")]
    public void J1_MenuButtonsLoadTheirScenesAndExitQuits(int scene, int x, int y, string printed)
    {
        Start(scene);
        Assert.Contains(printed, Type("press " + x + " " + y, "release", "wait 0.1"));
    }

    [Fact]
    public void J2_SoundButtonFlipsPrefsPauseAndImagesAndSceneZeroStartsAsSaved()
    {
        Start(0);
        Type("press 720 420", "release", "wait 0.2");
        Assert.Equal("false", PlayerPrefs.GetString("sound"));
        Assert.True(AudioListener.pause);
        Assert.Equal("sound_btn_selected", Find("sound_btn").guiTexture.texture.name);
        // By J1's rows this loads scene 15 and then returns to 0, so the asserts below check that
        // a freshly started scene 0 takes its sound state from the saved "false".
        Type("press 350 220", "release", "press 350 120", "release", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(AudioListener.pause);
        Assert.Equal("sound_btn_selected", Find("sound_btn").guiTexture.texture.name);
        Type("press 720 420", "release", "wait 0.2");
        Assert.Equal("true", PlayerPrefs.GetString("sound"));
        Assert.False(AudioListener.pause);
        Assert.Equal("sound_btn_normal", Find("sound_btn").guiTexture.texture.name);
    }

    [Fact]
    public void J3_LevelSelectOpensUnlockedLevelsOnlyAndEscapeLeavesScene10()
    {
        Start(1, true);
        // While level-unlock is 1 this press loads nothing, and the scene stays 1.
        Type("press 150 250", "release", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("level-unlock"));
        Assert.Equal("locked", Find("Btn5").guiTexture.texture.name);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("level 2", Type("press 150 360", "release", "wait 0.1"));
        Start(9);
        Assert.DoesNotContain("level 0", Type("key Escape"));
        Start(10);
        Assert.Contains("level 0", Type("key Escape"));
    }

    [Fact]
    public void J4_TopButtonsWorkUntilADialogIsUpAndDialogButtonsReloadOrExit()
    {
        Start(2);
        Assert.Contains("level 0", Type("press 740 440", "release"));
        Start(6);
        Assert.Contains("level 6", Type("press 660 440", "release"));
        Type("wait 9");
        Assert.Equal(0f, Time.timeScale);
        // With a dialog up and time frozen, both top buttons are pressed and the scene must still
        // be 6.
        Type("press 740 440", "release", "press 660 440", "release");
        Assert.Equal(6, Application.loadedLevel);
        Assert.Contains("level 6", Type("press 300 230", "release"));
        Assert.Equal(1f, Time.timeScale);
        Type("wait 9");
        Assert.Contains("level 0", Type("press 460 230", "release"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(2, true)]
    [InlineData(8, false)]
    public void J5_AHeldShotLeavesTheTipAtForceTimesChargeAndTurnsAlongItsFlight(int scene, bool touch)
    {
        Start(scene, touch);
        // Scene 8 first shows the boss dialog, which must be dismissed before the bow answers.
        if (scene == 8) Type("wait 2", "press 320 230", "release");
        Type("press 50 140", "move 400 140", "wait 0.5");
        float charge = Find("ArrowHealthBarr").transform.Find("red").localScale.x;
        // Half a second of holding fills the red bar to about half.
        Assert.InRange(charge, 0.45f, 0.55f);
        Assert.Equal("head4", Sprite("squirrel_head"));
        Assert.Contains("sound Arrow", Type("release"));
        Assert.Equal("head1", Sprite("squirrel_head"));
        // A touch shot makes arrow1 and a mouse shot arrow11. The moving head is the first child.
        Transform head = Find(touch ? "arrow1(Clone)" : "arrow11(Clone)").transform.GetChild(0);
        Vector2 v = head.rigidbody2D.velocity;
        Assert.Equal(-3f, head.position.x, 2);
        // Speed is 10 times the charge: a charge of 0.5 gives 5.
        Assert.Equal(10f * charge, (float)Math.Sqrt(v.x * v.x + v.y * v.y), 2);
        Assert.Equal(3f, Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg, 1);
        Type("wait 0.2");
        v = head.rigidbody2D.velocity;
        // The head faces opposite its flight. If the flight angle is 2°, the left side is 542 and
        // z must be 182. The extra 360 keeps both sides in the same turn when the angle is
        // negative.
        Assert.Equal(Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg + 360f + 180f, head.eulerAngles.z + 360f, 1);
    }

    [Fact]
    public void NoShotWhileTimeIsFrozen()
    {
        Start(2);
        Type("wait 0.1");
        // Time is frozen directly, without a dialog, so a full shot must give neither sound nor
        // arrow.
        Time.timeScale = 0f;
        Assert.DoesNotContain("sound Arrow", Shoot(400, 140));
        Assert.Null(Find("arrow11(Clone)"));
    }

    [Fact]
    public void AnArrowInTheStaticTargetSticksAndItsTailGoesAfter5s()
    {
        Start(7);
        Shoot(450, 240);
        Type("wait 0.5");
        GameObject tail = Find("arrow_tail");
        // Once stuck, the tail has no parent, and over the next second its x stays put. Five
        // seconds after that, it is gone.
        Assert.Null(tail.transform.parent);
        Vector3 stuck = tail.transform.position;
        Type("wait 1");
        Assert.Equal(stuck.x, tail.transform.position.x);
        Type("wait 4");
        Assert.Null(Find("arrow_tail"));
    }

    [Fact]
    public void J6_WalkersBatterTheWallUntilItGoesThenWalkOn()
    {
        // Both outputs are joined, so "interstitial" may be printed at start or during the first 6
        // s.
        Assert.Contains("interstitial", Start(2) + Type("wait 6"));
        GameObject wall = Find("wall4");
        GameObject[] walkers = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.All(walkers, w => Assert.Equal(0f, w.rigidbody2D.velocity.x));
        Assert.All(walkers, w => Assert.Equal(1, Anim(w, "hit_active")));
        Transform red = wall.transform.Find("power_scale").Find("red");
        Assert.True(red.parent.gameObject.activeSelf);
        Type("wait 6");
        // POWER is static on wall_collide, and the wall's red bar shows the same value.
        Assert.InRange(wall_collide.POWER, 0.3f, 0.5f);
        Assert.Equal(wall_collide.POWER, red.localScale.x);
        Assert.Equal("wall42", Sprite("wall4"));
        Type("wait 11");
        Assert.Null(Find("wall4"));
        // Once the wall is gone, the walkers walk left at 1 again and stop their hit animation.
        Assert.All(walkers, w => Assert.Equal(-1f, w.rigidbody2D.velocity.x));
        Assert.All(walkers, w => Assert.Equal(0, Anim(w, "hit_active")));
    }

    [Theory]
    [InlineData(2, 0.03f)]
    [InlineData(3, 0.04f)]
    [InlineData(4, 0.1f)]
    public void EachBlowAddsTheWalkersPower(int scene, float blow)
    {
        Start(scene);
        RemoveLowerLane();
        Type("wait 0.1");
        // Steps of 0.02 s for up to 10 s, stopping at the first nonzero POWER, so the value read
        // is a single upper-lane walker's first blow.
        for (int i = 0; i < 500 && wall_collide.POWER == 0f; i++) Type("wait 0.02");
        Assert.Equal(blow, wall_collide.POWER, 4);
    }

    [Fact]
    public void AFlyingObjectMoversWallGoes5sAfterItsCollision()
    {
        Start(5);
        GameObject walker = Find("Rabit");
        // The first hit_active marks the walker's collision with the wall, and the 5 s are counted
        // from there.
        for (int i = 0; i < 500 && !walker.GetComponent<Animator>().values.ContainsKey("hit_active"); i++) Type("wait 0.02");
        Type("wait 4.9");
        Assert.NotNull(Find("wall4"));
        Type("wait 0.2");
        Assert.Null(Find("wall4"));
    }

    [Fact]
    public void J7_AWalkerCarriesAFruitOffAndTheLastFruitTakenFailsTheLevel()
    {
        Start(2);
        RemoveLowerLane();
        Type("wait 41");
        GameObject walker = Find("Rabit");
        Assert.Equal(180f, walker.transform.eulerAngles.y);
        Assert.Equal(1f, walker.rigidbody2D.velocity.x);
        Assert.True(walker.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("crass", Sprite("fruite2"));
        Assert.Equal("nut", Sprite("fruite1"));
        Type("wait 7");
        Assert.Null(Find("Rabit"));
        // The walker has left with a fruit, yet no fail dialog has been made.
        Assert.Null(Find("LevelFailObj(Clone)"));

        // Every walker of a single (2) or a "before" level (3) sees the last fruit go: one dialog.
        foreach (int scene in new[] { 2, 3 })
        {
            Start(scene);
            string output = Type("wait 30");
            Assert.Null(GameObject.FindWithTag("fruits"));
            Assert.Equal(1, Count("LevelFailObj(Clone)"));
            // Exactly one printed line may be "sound End", even with several walkers.
            Assert.Single(output.Split('\n'), l => l == "sound End");
            Assert.Equal(0f, Time.timeScale);
        }
    }

    [Fact]
    public void EnemyReturnTurnsCreaturesBack()
    {
        Start(3);
        // After 2 s at (2, -1.2, 0), every active Enemy must face back, with y at 180.
        Find("EnemyReturn").transform.position = new Vector3(2f, -1.2f, 0f);
        Type("wait 2");
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), w => Assert.Equal(180f, w.transform.eulerAngles.y));
    }

    [Fact]
    public void J8_ArrowsKillWalkersAndTheManAtHisThird()
    {
        Start(3);
        Type("wait 6");
        Transform red = Find("man11").transform.Find("Man1PowerScale").Find("Man1Red");
        foreach (float bar in new[] { 0.3f, 0.6f })
        {
            Shoot(300, 160);
            Type("wait 0.3");
            // The man's bar grows by 0.3 a hit. The third hit kills him and fills the bar.
            Assert.Equal(bar, red.localScale.x);
        }
        Shoot(300, 160);
        Assert.Contains("sound Jin2Death", Type("wait 0.3"));
        Assert.Equal(1f, red.localScale.x);
        Type("wait 1");
        Assert.Null(Find("man11"));
        Assert.NotNull(Find("Man12"));

        Start(2);
        Type("wait 6");
        Shoot(300, 160);
        Assert.Contains("sound RabitDeath", Type("wait 0.3"));
        // A single shot puts exactly one rabbit into its death animation, and a second later that
        // rabbit is gone.
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Enemy").Count(w => w.GetComponent<Animator>().values.ContainsKey("dad_active")));
        Type("wait 1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));

        Start(4);
        Type("wait 6");
        Shoot(300, 160);
        Type("wait 0.3");
        // The rabbit with MoveDadObjCp keeps child f4 and has lost f3 after the hit.
        Transform dad = Find("Rabit").GetComponent<MoveDadObjCp>().transform;
        Assert.NotNull(dad.Find("f4"));
        Assert.Null(dad.Find("f3"));
        Assert.Equal(1, Anim(dad.gameObject, "dad_active"));
    }

    [Fact]
    public void J9_BeesDieOnAnArrowTurnBackOnTheFruitAndBeeReturnFailsTheLevel()
    {
        Start(6);
        Type("wait 3.6");
        Shoot(250, 290);
        Assert.Contains("sound DeathBee", Type("wait 0.3"));
        Type("wait 0.4");
        Assert.Null(Find("bee"));
        Type("wait 1");
        GameObject big = Find("BeeBig");
        Assert.Equal(180f, big.transform.eulerAngles.y);
        // The first active child is taken here as the fruit the big bee carries off.
        Assert.True(big.transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(Find("LevelFailObj(Clone)"));
        string output = Type("wait 2.5");
        Assert.Equal(180f, Find("bee2").transform.eulerAngles.y);
        Assert.NotNull(Find("LevelFailObj(Clone)"));
        Assert.Contains("sound End", output);
        Assert.Equal(0f, Time.timeScale);

        Start(6);
        Type("wait 0.02");
        GameObject bee = Find("bee2");
        // Moved onto the fruits, bee2 must within 3 s turn (y 180), fly right at 0.8 and carry one
        // of the two fruits, leaving one.
        bee.transform.position = new Vector3(0f, 0f, 0f);
        Type("wait 3");
        Assert.Equal(180f, bee.transform.eulerAngles.y);
        Assert.Equal(0.8f, bee.rigidbody2D.velocity.x);
        Assert.True(bee.transform.GetChild(0).gameObject.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("fruits"));
    }

    [Fact]
    public void J10_TheBossWaitsForItsDialogSendsWavesAndDiesAtSixteenArrows()
    {
        Start(8);
        Type("wait 2");
        Assert.NotNull(Find("LevelMonsterObj(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        string output = Type("press 320 230", "release");
        Assert.Null(Find("LevelMonsterObj(Clone)"));
        // Dismissing the boss dialog sets both continue flags and both animation flags on Monster
        // and BigMonster.
        Assert.True(Monster.IsContinue && Monster.AnimationMode && BigMonster.IsContinue && BigMonster.AnimationMode);
        output += Type("wait 1.6");
        Transform boss = Find("Monster").transform;
        Assert.Equal(6, boss.children.Count(c => c.name.EndsWith("(Clone)")));
        Transform red = boss.Find("MonsterPower").Find("RedPower");
        for (int arrows = 1; arrows <= 16; arrows++)
        {
            output += Shoot(730, 400) + Type("wait 0.7");
            // The integer division steps the bar every fourth arrow. Arrows 1 to 3 give 0, 4 to 7
            // give 0.3, 8 to 11 give 0.6, 12 to 15 give 0.9, and the sixteenth gives 1.
            Assert.Equal(arrows == 16 ? 1f : arrows / 4 * 0.3f, red.localScale.x, 4);
        }
        Assert.Equal(16, output.Split('\n').Count(l => l == "sound MonsterArrow"));
        // Of the 16 hits, 3 play the electric sound.
        Assert.Equal(3, output.Split('\n').Count(l => l == "sound MonsterElectric"));
        Assert.Contains("sound MonsterDeath", output);
        Assert.Contains("sound End", Type("wait 1.2"));
        Assert.Null(Find("Monster"));
        Assert.NotNull(Find("LevelComplateObj(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("level 9", Type("press 300 230", "release"));
        Assert.Equal(8, PlayerPrefs.GetInt("level-unlock"));
    }

    [Fact]
    public void AnArrowThatMeetsTwoMinionsAtOnceKillsOneAndPlayGoesOn()
    {
        Start(8);
        Type("wait 2", "press 320 230", "release", "wait 1.6");
        // A 0.6 s hold aims this shot so it meets two minions together. Only one of the six clones
        // may die.
        Assert.Contains("sound DeathBona2", Shoot(730, 400, "0.6") + Type("wait 0.8"));
        Type("wait 1.5");
        Assert.Equal(5, Find("Monster").transform.children.Count(c => c.name.EndsWith("(Clone)")));
    }

    [Fact]
    public void J10_ClearingTheMonsterOfScene13LoadsTheEnd()
    {
        Start(13);
        Type("wait 6");
        Shoot(300, 60);
        // In scene 13, clearing the monster loads level 14 within 1.5 s.
        Assert.Contains("level 14", Type("wait 1.5"));
    }

    [Fact]
    public void J11_WallTextCountsDownFrom17()
    {
        Start(2);
        GUIText text = Find("WallText").GetComponent<GUIText>();
        Type("wait 0.02");
        Assert.Equal("Wall destroy :0 : 17", text.text);
        Type("wait 1.5");
        // 1.52 s after start, the count reads two lower.
        Assert.Equal("Wall destroy :0 : 15", text.text);
    }

    [Fact]
    public void J12_TheTurretAimsAtTheHelicopterAndFiresEvery2s()
    {
        Start(7);
        Assert.Contains("Time started", Type("wait 2.02"));
        GameObject bomb = Find("machine_bomb(Clone)");
        // Positions are compared as text, so Vector3's formatted rounding decides the match.
        Assert.Equal(new Vector3(-1.5f, -1.5f, 0f).ToString(), bomb.transform.position.ToString());
        Assert.Equal(4f, bomb.rigidbody2D.velocity.x, 3);
        Assert.Equal(3f, bomb.rigidbody2D.velocity.y, 3);
        // The turret aims along the bomb's velocity: atan2(3, 4) is 36.87°, a speed of 5.
        Assert.Equal(36.87f, Find("gun").transform.eulerAngles.z, 1);
        Type("wait 2");
        Assert.Equal(2, Count("machine_bomb(Clone)"));
    }

    [Fact]
    public void J13_TheRabbitDriftsLeftAt02()
    {
        Start(7);
        Type("wait 0.02");
        float x = Find("rabbit").transform.position.x;
        Type("wait 1");
        // 0.2 per second, checked to three decimals.
        Assert.Equal(x - 0.2f, Find("rabbit").transform.position.x, 3);
    }
}
