/*
 * Exercises single game components: video recording buttons, multiplayer score rows, the opponent
 * character, the countdown and the revive offer, themes and random scenery, moving obstacles, the
 * notification effect, blinking text, screen scaling, the FPS counter, action-button ray states,
 * friend rows, the gold button and local notifications. Most tests reach the menu, call component
 * methods directly instead of tapping, advance time with Run("wait ..."), and then read
 * transforms, texts, flags or private fields. Moving objects are sampled every 0.0167 s, about
 * sixty times a second, so that wraps and turns can be counted frame by frame. The last theory
 * checks the pure weekday calculation without running the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Step = GameNotificationEffect.EffectTransition.eTransitionState;

public class PartsTests : GameTest
{
    /// <summary>
    /// Prefixes for the recording buttons and the multiplayer score list; tests append child names.
    /// </summary>
    const string Rec = "Video_Recording/BR/";
    const string Rows = "UI/Multiplayer_Scoring/TL/score_list/";

    /// <summary>
    /// The tap text's current alpha, sampled frame by frame by the blink test.
    /// </summary>
    static float Alpha()
    {
        return Get<SpriteText>("UI/Menu/TC/bg/tap_text").Color.a;
    }

    // A copy of a registered track block, far ahead of the player so it is not recycled.
    static GameObject PlaceBlock(string name)
    {
        GameObject block = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Platforms/" + name));
        // The block sits at z 300 so the player never reaches it and the game does not recycle it
        // during the test.
        block.transform.position = new Vector3(0f, 0f, 300f);
        // The copy is tied to the player character by hand through this field.
        block.GetComponent<Block>().playerCharacter = Game.Find("MyCharacter").transform;
        return block;
    }

    [Fact]
    public void RecordingStartAndStopFlipTheButtonsAndStopOffersTheRecording()
    {
        ToMenu();
        // Enabling the option shows only the start button.
        Controller.VideoRecordScreen.EnableRecordingOption(true);
        Assert.True(Visible(Rec + "recording_start_button"));
        Assert.False(Visible(Rec + "recording_stop_button"));
        Assert.False(Visible(Rec + "recorded_video_button"));

        Assert.Contains("Everyplay: recording started", Run("tap " + Rec + "recording_start_button"));
        Assert.False(Visible(Rec + "recording_start_button"));
        Assert.True(Visible(Rec + "recording_stop_button"));
        Assert.False(Visible(Rec + "recorded_video_button"));

        // Stopping swaps the buttons back and offers the recording for sharing; the recorded-video
        // button then plays it.
        Assert.Contains("Everyplay: sharing the last recording", Run("tap " + Rec + "recording_stop_button"));
        Assert.True(Visible(Rec + "recording_start_button"));
        Assert.False(Visible(Rec + "recording_stop_button"));
        Assert.Contains("Everyplay: playing the last recording", Run("tap " + Rec + "recorded_video_button"));
    }

    [Fact]
    public void RecordingOptionsHideWithTheMenuAndShowTheRecordingStateInTheNextGame()
    {
        ToMenu();
        Controller.VideoRecordScreen.EnableRecordingOption(true);
        // Starting play hides the recording panel but does not stop the recording.
        Run("tap " + Rec + "recording_start_button", "tap UI/Menu/TC/bg");
        Assert.False(Visible("Video_Recording"));
        Assert.True(Everyplay.IsRecording);

        // Returning to the menu and waiting out the reload; re-enabling the option then shows the
        // stop button, because recording is still on.
        Run("tap UI/GamePlay/TC/pause_button", "tap UI/Pause/bg/menu_button", "wait 3");
        Controller.VideoRecordScreen.EnableRecordingOption(true);
        Assert.False(Visible(Rec + "recording_start_button"));
        Assert.True(Visible(Rec + "recording_stop_button"));
    }

    [Fact]
    public void ScoreRowsShowTheirCountAndSortByScore()
    {
        ToMenu();
        ScoreManager scores = Controller.ScoreManagerObj;
        // Exactly three rows and three player entries are shown; the fourth stays hidden.
        scores.EnableObject(3);
        Assert.True(Visible(Rows + "ranking_list/rank3"));
        Assert.True(Visible(Rows + "players/player3"));
        Assert.False(Visible(Rows + "ranking_list/rank4"));
        Assert.False(Visible(Rows + "players/player4"));

        // Scores go to players 1 to 3 in order, so player 2 holds the top score of 30.
        uint[] given = { 10, 30, 20 };
        for (int i = 0; i < 3; i++)
        {
            Get<OpponentScoreData>(Rows + "players/player" + (i + 1)).SetScore(given[i]);
        }
        Assert.Equal("30", Text(Rows + "players/player2/score"));
        scores.SortCurrentList();
        // Sorting stacks rows by descending score, one unit apart: player 2 (30) at y 0, player 3
        // (20) at -1, player 1 (10) at -2.
        Assert.Equal(new[] { 0f, -1f, -2f }, new[] { 2, 3, 1 }.Select(i => Game.Find(Rows + "players/player" + i).transform.localPosition.y));

        // Shrinking to two rows hides the third and resets shown scores, so player 2 now reads 0.
        scores.EnableObject(2);
        Assert.Equal("0", Text(Rows + "players/player2/score"));
        Assert.False(Visible(Rows + "players/player3"));
    }

    [Fact]
    public void OpponentLoadsJumpsLandsAndRevivesOnItsLastPlatform()
    {
        ToMenu();
        GameObject other = Game.Find("OtherCharacter");
        other.SetActive(true);
        OtherCharacterController opponent = other.GetComponent<OtherCharacterController>();
        // A short wait lets the activated object run its setup before a model is loaded; the
        // loaded model then starts on idle.
        Run("wait 0.2");
        opponent.LoadCharacter("Dog");
        Animation model = Get<Animation>("OtherCharacter/Character/Dog(Clone)");
        Assert.Equal("idle", model.lastPlayed);

        // After this update and 1.5 s the opponent has landed at z 46 and its last animation is
        // landing.
        opponent.UpdatePosition(120f);
        Run("wait 1.5");
        Assert.Equal(46f, other.transform.position.z);
        Assert.Equal("landing", model.lastPlayed);

        // A further update sends it to a spot where it falls below y 0.
        opponent.UpdatePosition(180f);
        Run("wait 1.5");
        Assert.True(other.transform.position.y < 0f);
        // Death hides the opponent and leaves a Soul object, which removes itself within four
        // seconds.
        opponent.ActivateDeath();
        Assert.False(other.activeSelf);
        Assert.Contains(Game.Roots, r => r.name == "Soul(Clone)");
        Run("wait 4");
        Assert.DoesNotContain(Game.Roots, r => r.name == "Soul(Clone)");

        // Reviving puts it back on its last landed platform, z 46, and not where it fell.
        opponent.RevivedPlayer();
        Assert.True(other.activeSelf);
        Assert.Equal(46f, other.transform.position.z);
    }

    [Fact]
    public void MultiplayerCountdownStartsPlayOnBlocksInFixedOrder()
    {
        ToMenu();
        Run("tap UI/Menu/TL/multiplayer_button");
        // The state is set by hand and the screens refreshed, so the countdown screen shows
        // without a real match.
        Globals.eGameState = eGameState.TimerCountDown;
        Controller.EnableGameState();
        // A three-second countdown: it reads 3, then 2 after another second, and play begins once
        // it runs out. Multiplayer play hides the pause button.
        Controller.TimerCountDownObj.ResetTimer(3f);
        Run("wait 0.1");
        Assert.Equal("3", Text("UI/TimerCountDown/CC/msg1"));
        Run("wait 1");
        Assert.Equal("2", Text("UI/TimerCountDown/CC/msg1"));
        Assert.Equal(eGameState.TimerCountDown, Globals.eGameState);
        Run("wait 2");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
        Assert.True(Visible("UI/GamePlay"));
        Assert.False(Visible("UI/TimerCountDown"));
        Assert.False(Visible("UI/GamePlay/TC/pause_button"));

        // These jumps cover 79 tiles in all and bring the player to z 123.
        foreach (int steps in new[] { 4, 3, 5, 3, 5, 4, 5, 4, 5, 3, 3, 4, 4, 7, 2, 5, 5, 6, 2 })
        {
            Jump(steps);
        }
        BlockManager blocks = Get<BlockManager>("BlockManager");
        Assert.Equal(123f, Game.Find("MyCharacter").transform.position.z);
        // Multiplayer blocks come in a fixed order: after these jumps the scene and the queue of
        // beginner blocks hold exactly these names in this order.
        Assert.Equal(new[] { "Beginner2", "Beginner3", "Easy0", "Easy1" }, blocks.blocksInScene.Select(b => b.name.Replace("(Clone)", "")));
        Assert.Equal(new[] { "Beginner4", "Beginner0", "Beginner1" }, blocks.BeginnerBlock.Select(b => b.name));
    }

    [Fact]
    public void MultiplayerReviveIsOfferedForFiveSecondsOnlyWhenAffordable()
    {
        // Four coins is below the cost, so the replay screen shows neither a revive offer, a
        // replay button nor the gold bar.
        PlayerPrefs.SetInt("CoinBalance", 4);
        ToMenu();
        Run("tap UI/Menu/TL/multiplayer_button");
        Controller.ShowReplay(0f);
        Run("wait 0.1");
        Assert.True(Visible("UI/Replay"));
        Assert.False(Visible("UI/Replay/revive"));
        Assert.False(Visible("UI/Replay/BC/bottom_panel/replay_button"));
        Assert.False(Visible("UI/BuyGold"));

        // With five coins the offer appears. At 2.1 s it reads 3 sec, which fits five seconds
        // counted down and rounded up (5 - 2.1 = 2.9).
        PlayerPrefs.SetInt("CoinBalance", 5);
        Controller.ShowReplay(0f);
        Run("wait 2.1");
        UIButton revive = Get<UIButton>("UI/Replay/revive/revive_button");
        Assert.True(Visible("UI/Replay/revive"));
        Assert.True(revive.controlIsEnabled);
        Assert.Equal("Revive - 3 sec", Text("UI/Replay/revive/revive_txt"));
        // At 5.1 s the offer is still shown but its button is disabled.
        Run("wait 3");
        Assert.True(Visible("UI/Replay/revive"));
        Assert.False(revive.controlIsEnabled);
    }

    [Theory]
    [InlineData("green", true)]
    [InlineData("snow", false)]
    [InlineData("desert", true)]
    [InlineData("city", false)]
    public void EachThemeShowsItsVariants(string theme, bool water)
    {
        ToMenu();
        Transform look = Game.Find("Beginner0(Clone)/Theme").transform;
        // Before the theme is changed, the first block shows only its GreenWater animal.
        Assert.Equal(new[] { "GreenWater" }, look.Find("Animal").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        // Theme name and water flag are set before SetTheme, which applies them.
        look.GetComponent<PrefabTheme>().themeName = theme;
        look.Find("Animal").GetComponent<ObstacleSelection>().waterObstacle = water;
        look.GetComponent<PrefabTheme>().SetTheme(theme);

        // The variant prefix is the theme with its first letter capitalized, so "snow" gives
        // "Snow".
        string variant = char.ToUpperInvariant(theme[0]) + theme.Substring(1);
        // The left bank uses the theme's Dark texture and the right bank the plain one.
        Assert.Equal(theme + "Dark", look.Find("BankLeft").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(theme, look.Find("BankRight").GetComponent<Renderer>().material.mainTexture.name);
        Transform props = look.Find("Props");
        int which = props.GetComponent<ObjectSelection>().whichObj;
        // A whichObj of 0 or 1 shows the Obj1 prop and 2 or more the Obj2 prop, for example
        // SnowObj2 when whichObj is 3.
        Assert.Equal(new[] { variant + "Obj" + (which < 2 ? 1 : 2) }, props.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.InRange(props.localPosition.x, -9f, -5f);
        // The water flag chooses between the Water and Land animal variants.
        Assert.Equal(new[] { variant + (water ? "Water" : "Land") }, look.Find("Animal").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void SceneryIsPlacedAtRandomOnItsSideWithinItsRanges()
    {
        ToMenu();
        // Props are placed on the left between -9 and -5 and differ between the two blocks, so
        // their position is random.
        float[] props = new[] { "Beginner0(Clone)", "Beginner1(Clone)" }.Select(b => Game.Find(b + "/Theme/Props").transform.localPosition.x).ToArray();
        Assert.All(props, x => Assert.InRange(x, -9f, -5f));
        Assert.NotEqual(props[0], props[1]);
        foreach (string block in new[] { "Beginner0(Clone)", "Beginner1(Clone)" })
        {
            Transform bush = Game.Find(block + "/Bush").transform;
            Assert.InRange(bush.localPosition.x, -9f, -6f);
            Assert.InRange(bush.localScale.x, 0.8f, 1.2f);
            Transform tree = bush.Find("Tree(Clone)");
            Assert.InRange(tree.localPosition.x, -0.5f, 0f);
            Assert.InRange(tree.localScale.x, 0.8f, 1.2f);
            Assert.NotNull(tree.GetChild(0).GetComponent<MeshFilter>().mesh);

            // Stones go on the right between 6 and 9 at z 10, scaled 0.5 to 1.
            Transform stone = Game.Find(block + "/Stone").transform;
            Assert.InRange(stone.localPosition.x, 6f, 9f);
            Assert.Equal(10f, stone.localPosition.z);
            Assert.InRange(stone.localScale.x, 0.5f, 1f);
            // Adding 360 and taking the remainder maps a negative yaw into 0 to 360, and rounding
            // absorbs float error, so -90 counts as 270.
            Assert.Contains((float)Math.Round((stone.localEulerAngles.y + 360f) % 360f), new[] { 0f, 90f, 180f, 270f });
        }
    }

    [Fact]
    public void CargoShipsMoveTogetherAndWrapAtBothEnds()
    {
        ToMenu();
        Transform group = PlaceBlock("Medium0").transform.Find("CargoShips");
        Run("wait 0.1");
        // Only active ships are counted; all of them share one speed.
        CargoShip[] ships = group.GetComponentsInChildren<CargoShip>(false);
        Assert.Single(ships.Select(s => s.speed).Distinct());
        bool left = ships[0].left;
        foreach (bool turned in new[] { false, true })
        {
            if (turned)
            {
                // The second pass reverses every ship to check wrapping at the other end.
                Array.ForEach(ships, s => s.SetDirection(!left));
            }
            float[] before = ships.Select(s => s.transform.localPosition.x).ToArray();
            int[] wraps = new int[3];
            // 420 frames is about seven seconds. A ship must stay within ±6.1, and a jump of more
            // than 6 units between frames counts as a wrap to the far end. Each ship wraps once or
            // twice in either direction.
            for (int i = 0; i < 420; i++)
            {
                Run("wait 0.0167");
                for (int k = 0; k < 3; k++)
                {
                    float x = ships[k].transform.localPosition.x;
                    Assert.InRange(x, -6.1f, 6.1f);
                    wraps[k] += Math.Abs(x - before[k]) > 6f ? 1 : 0;
                    before[k] = x;
                }
            }
            Assert.All(wraps, w => Assert.InRange(w, 1, 2));
        }
    }

    [Fact]
    public void PorcupinesFromEitherStartTurnAtBothEndsAndStayBetweenThem()
    {
        ToMenu();
        List<LionObstacle> lions = new List<LionObstacle>();
        for (int i = 0; i < 20; i++)
        {
            // Twenty copies, 23 units apart, give enough samples that both starting directions
            // appear.
            GameObject block = PlaceBlock("Hard0");
            block.transform.position += new Vector3(0f, 0f, 23f * i);
            lions.Add(block.transform.Find("Porcupyne").GetComponent<LionObstacle>());
        }
        Run("wait 2.1");
        List<bool> startedLeft = lions.Select(l => l.left).ToList();
        Assert.Contains(true, startedLeft);
        Assert.Contains(false, startedLeft);

        int[] turns = new int[lions.Count];
        // 840 frames is about fourteen seconds. The moving child stays within ±3.05, and each
        // change in the left flag is a turn; every porcupine turns two or three times.
        for (int f = 0; f < 840; f++)
        {
            List<bool> before = lions.Select(l => l.left).ToList();
            Run("wait 0.0167");
            for (int k = 0; k < lions.Count; k++)
            {
                Assert.InRange(lions[k].transform.GetChild(0).localPosition.x, -3.05f, 3.05f);
                turns[k] += before[k] != lions[k].left ? 1 : 0;
            }
        }
        Assert.All(turns, t => Assert.InRange(t, 2, 3));
    }

    [Fact]
    public void NotificationEffectIdlesFliesAndTranslatesOnEveryActivation()
    {
        ToMenu();
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(10f, 0f, 0f);
        GameNotificationEffect effect = new GameObject("effect").AddComponent<GameNotificationEffect>();
        // Idle for 0.5 s, then fly and then translate toward the target at speed 10.
        effect.effects = new[]
        {
            new GameNotificationEffect.EffectTransition { state = Step.StayIdle, idleTime = 0.5f },
            new GameNotificationEffect.EffectTransition { state = Step.Fly, flyTarget = new Vector3(0f, 2f, 0f), flySpeed = 10f },
            new GameNotificationEffect.EffectTransition { state = Step.Translate, translateTarget = target, translateSpeed = 10f },
        };
        int done = 0;
        for (int run = 1; run <= 2; run++)
        {
            effect.Activate(() => done++);
            // 0.3 s in, the idle phase still holds the effect at the origin, even on the second
            // run, so each activation starts from there.
            Run("wait 0.3");
            Assert.Equal(Vector3.zero, effect.transform.position);
            Run("wait 2");
            Assert.Equal(run, done);
            // Each activation calls its callback once, and after 2.3 s the effect has come to rest
            // near (9, 2, 0).
            Assert.InRange(Vector3.Distance(new Vector3(9f, 2f, 0f), effect.transform.position), 0f, 0.1f);
        }
    }

    [Fact]
    public void BlinkFadesTheTapTextBetweenItsLimits()
    {
        ToMenu();
        // The floor of the fade is lowered to 0.6; a one-second wait lets the blink settle before
        // sampling.
        Get<Blink>("UI/Menu/TC/bg/tap_text").MinFadeValue = 0.6f;
        Run("wait 1");
        List<float> alphas = new List<float>();
        // About three seconds of samples; the alpha must swing between the 0.6 floor and full
        // opacity.
        for (int i = 0; i < 180; i++)
        {
            Run("wait 0.0167");
            alphas.Add(Alpha());
        }
        Assert.InRange(alphas.Min(), 0.58f, 0.62f);
        Assert.InRange(alphas.Max(), 0.98f, 1.02f);
    }

    [Theory]
    [InlineData(640, 1136, ScreenOrientation.Portrait, 1f, 5.917f)]
    [InlineData(768, 1024, ScreenOrientation.Portrait, 1.125f, 5f)]
    [InlineData(1136, 640, ScreenOrientation.LandscapeLeft, 1.183f, 5f)]
    public void MenuAndGuiCameraScaleByTheScreenRatio(int width, int height, ScreenOrientation orientation, float scale, float size)
    {
        // Each case pins the expected menu scale and GUI camera size for one screen size; the
        // finally block restores 640×1136 portrait for the next test.
        Screen.width = width;
        Screen.height = height;
        Screen.orientation = orientation;
        try
        {
            ToMenu();
            Assert.Equal(scale, Game.Find("UI/Menu/CC").transform.localScale.x, 3);
            Assert.Equal(size, Get<Camera>("GUICamera").orthographicSize, 3);
        }
        finally
        {
            Screen.width = 640;
            Screen.height = 1136;
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    [Fact]
    public void FpsCountsFramesPerRealSecond()
    {
        ToMenu();
        FPS fps = Get<FPS>("FPS");
        fps.ShowOnScreen = true;
        // Time runs at half speed, yet the reading must stay near 60, so frames are counted per
        // real second.
        Time.timeScale = 0.5f;
        Run("wait 2.5");
        // Reads the private text the counter shows and parses the number after its prefix.
        string shown = (string)typeof(FPS).GetField("m_strFPS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fps);
        Assert.InRange(int.Parse(shown.Substring("FPS: ".Length)), 59, 61);
    }

    [Fact]
    public void ActionButtonSetsTheRayOnlyWhenItTakesTheTapOrWhileARepeatingOneIsHeld()
    {
        ToMenu();
        UIActionBtn play = Get<UIActionBtn>("UI/Menu/TC/bg");
        // A disabled button ignores the tap, leaves the ray inactive and does not start play.
        play.controlIsEnabled = false;
        Run("tap UI/Menu/TC/bg");
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, UIManager.instance.RayActive);
        Assert.Equal(eGameState.Menu, Globals.eGameState);

        play.controlIsEnabled = true;
        // A repeating button keeps the ray constant while pressed and drops it on release.
        play.repeat = true;
        POINTER_INFO pointer = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
        play.OnInput(ref pointer);
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Constant, UIManager.instance.RayActive);
        pointer.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
        play.OnInput(ref pointer);
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, UIManager.instance.RayActive);

        // A normal enabled tap sets a momentary ray and starts play.
        play.repeat = false;
        Run("tap UI/Menu/TC/bg");
        Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, UIManager.instance.RayActive);
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
    }

    [Fact]
    public void FriendRowShowsItsInfoAndPicture()
    {
        ToMenu();
        const string row = "UI/Leaderboard/CC/friend_list/row0/";
        MyFriendData friend = Get<MyFriendData>("UI/Leaderboard/CC/friend_list/row0");
        Texture2D picture = new Texture2D(200, 120);
        Color red = new Color(1f, 0f, 0f), blue = new Color(0f, 0f, 1f);
        // A 200×120 picture, red on its left half and blue on its right.
        picture.SetPixels(Enumerable.Range(0, 200 * 120).Select(i => i % 200 < 100 ? red : blue).ToArray());
        // The row shows the given index, name and score and uses this same texture object, now 50
        // pixels wide; sampling at x 10 and 40 still finds red then blue, so the halves keep their
        // sides.
        friend.SetInfo(2, "Ann", "120", picture);
        Assert.Equal(new[] { "2", "Ann", "120" }, new[] { "index", "name", "score" }.Select(t => Text(row + t)));
        Assert.Same(picture, Get<UIButton>(row + "image").Texture);
        Assert.Equal(50, picture.width);
        Assert.Equal(new[] { red, blue }, new[] { picture.GetPixel(10, 25), picture.GetPixel(40, 25) });

        // An address with no image still updates the row's texts.
        friend.SetInfo(3, "Bob", "90", "https://promo.example/none.png");
        Assert.Equal(new[] { "3", "Bob", "90" }, new[] { "index", "name", "score" }.Select(t => Text(row + t)));
        // A real banner address loads its 128-pixel image within 0.1 s.
        friend.SetInfo(4, "Cy", "80", "https://promo.example/CrossPromotions/Android/banner_puzzle.png");
        Run("wait 0.1");
        Assert.Equal(128, Get<UIButton>(row + "image").Texture.width);
    }

    [Fact]
    public void AddGoldButtonCanBeSwitchedOff()
    {
        ToMenu();
        // While switched off, tapping the add button leaves the game on the menu; switched back
        // on, the same tap opens the gold shop.
        BuyGoldScreen.AddGoldButton_SetControlIsEnabled(false);
        Run("tap UI/BuyGold/TR/add");
        Assert.Equal(eGameState.Menu, Globals.eGameState);
        BuyGoldScreen.AddGoldButton_SetControlIsEnabled(true);
        Run("tap UI/BuyGold/TR/add");
        Assert.True(Visible("UI/GoldShop"));
    }

    [Fact]
    public void LocalNotificationsGetIdsAndCancelOneOrAll()
    {
        AndroidLocalNotification notes = AndroidLocalNotification.Instance;
        // Each schedule call returns its own id; cancelling one id leaves the others in scheduling
        // order, and cancelling all empties the list.
        int first = notes.ScheduleLocalNotification("Reminder", "one", 60);
        int second = notes.ScheduleLocalNotification("Reminder", "two", 120);
        int third = notes.ScheduleLocalNotification("Reminder", "three", 180);
        Assert.Equal(3, new[] { first, second, third }.Distinct().Count());
        notes.CancelLocalNotification(second);
        Assert.Equal(new[] { "one", "three" }, AndroidNotificationManager.PendingNotifications.Select(n => n.message));
        notes.CancelAllNotification();
        Assert.Empty(AndroidNotificationManager.PendingNotifications);
    }

    [Theory]
    [InlineData("2024-01-01 15:30", DayOfWeek.Wednesday, "2024-01-03 08:00")]
    [InlineData("2024-01-01 06:00", DayOfWeek.Monday, "2024-01-08 08:00")]
    [InlineData("2024-01-06 23:59", DayOfWeek.Monday, "2024-01-08 08:00")]
    public void NextDateForADayIsTheNextSuchWeekdayAtEight(string start, DayOfWeek day, string expected)
    {
        // A Monday afternoon asking for Wednesday gives that week's Wednesday at eight. A Monday
        // before eight asking for Monday still gives the next Monday, so the start day never
        // counts. A Saturday near midnight gives the coming Monday.
        Assert.Equal(DateTime.Parse(expected), CustomLocalNotificationManager.GetNextDateForDay(DateTime.Parse(start), day));
    }
}
