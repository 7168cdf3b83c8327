// The scenes the scripts load by name: the first scene, the splash and the game. Each is built from blank
// objects carrying the project's components under the names and paths the scripts look up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;
using Effect = GameNotificationEffect.EffectTransition.eTransitionState;

static class Scenes
{
    /// <summary>
    /// The scene loaded first; its name must match the registration in Register, whose builder
    /// makes one GoToSplash object and nothing else.
    /// </summary>
    public const string First = "GoToSplash";

    // Where the player starts: on the first tile of the first block, which BlockManager puts at z 44; HighscoreText
    // and GCFriendsOnLevel put their markers at z score + 44.
    public const int PlayerStartZ = 44;

    /// <summary>
    /// Pairs each scene name with the builder that makes it; the builders are only handed to Engine
    /// here, and none of them runs during Register itself.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("GoToSplash", () => Obj(null, "GoToSplash").AddComponent<GoToSplash>());
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    static void Splash()
    {
        // The SplashController sits on the root, with the MAD HOP logo text and the two fades
        // built under it.
        GameObject splash = Obj(null, "Splash");
        splash.AddComponent<SplashController>();
        Text(splash, "logo", "MAD HOP");
        // Both fades last 2 seconds; the fade-in object starts hidden and the fade-out object
        // shown, the same pair UI builds later, where the fade-out lasts only 1 second.
        Hide(FadeObject(splash, "fadein_white", true, 2f).gameObject);
        FadeObject(splash, "fadeout_white", false, 2f);

        // These three outlive the splash (DontDestroyOnLoad), so the game scene must not hold them again.
        GameObject promo = Obj(null, "CrossPromotion");
        CrossPromotion cross = promo.AddComponent<CrossPromotion>();
        // The Canvas starts hidden, and the image and both buttons are created beneath it through
        // the Canvas/ paths.
        Hide(Obj(promo, "Canvas"));
        Add<Image>(promo, "Canvas/Image");
        // The only click listeners this file wires: open calls OpenURL and close calls ClosePromo
        // on the CrossPromotion just added.
        Add<Button>(promo, "Canvas/open").onClick.AddListener(cross.OpenURL);
        Add<Button>(promo, "Canvas/close").onClick.AddListener(cross.ClosePromo);

        Obj(null, "AdColony").AddComponent<CustomAdColonyManager>();
        Obj(null, "LocalNotificationManager").AddComponent<CustomLocalNotificationManager>();
    }

    /// <summary>
    /// Builds the game scene in an order the calls depend on: managers and sound, the popup and
    /// platform objects, the 3D world, the video screen, then the UI that is handed that screen,
    /// and last the GUI camera and frame counter.
    /// </summary>
    static void GamePlay()
    {
        Obj(null, "UIManager").AddComponent<UIManager>();

        GameObject music = Obj(null, "music");
        Audio(music);
        // MusicManager gets a list of two new AudioClips, so its list of sounds is not empty.
        music.AddComponent<MusicManager>().sounds = new List<AudioClip> { new AudioClip(), new AudioClip() };

        GameObject audioManager = Obj(null, "AudioManager");
        audioManager.AddComponent<AudioManager>();
        foreach (string sound in new[] { "buttonclick", "watersplash", "jump", "jump_long", "highscore_win", "coin_collect",
            "elephant", "death", "sharkbite", "rhinos_stomp", "falldown", "cargohit", "pitfall", "porcupinebite", "crocodilebite" })
        {
            // Each sound becomes its own AudioSource child named exactly as listed; a sound left
            // out of this list has no object under AudioManager to be found by name.
            Add<AudioSource>(audioManager, sound);
        }

        Popup();
        Obj(null, "IOS_Social_Native").AddComponent<SocialNativeIOS>();
        Obj(null, "Android_Social_Native").AddComponent<SocialNativeAndroid>();
        Obj(null, "Chartboost").AddComponent<CustomChartboost>();

        World();
        // Built before UI because UI stores this screen in GameController.VideoRecordScreen.
        VideoRecordingScreen video = VideoRecording();
        UI(video);

        // At (0, 100, -10) this camera faces the UI root at (0, 100, 0), 100 units above the world
        // built near y 0; GenericPopup at z -1 lies between them.
        GameObject guiCamera = Obj(null, "GUICamera", 0f, 100f, -10f);
        guiCamera.AddComponent<Camera>().orthographicSize = 5f;
        guiCamera.AddComponent<GUICamera>();
        // The frame counter exists but is set not to draw itself.
        Obj(null, "FPS").AddComponent<FPS>().ShowOnScreen = false;
    }

    // Everything in the 3D world: the player, camera, track start, managers and effects.
    static void World()
    {
        GameObject light = Obj(null, "Directional light", 0f, 20f, 0f);
        light.transform.localEulerAngles = new Vector3(50f, -30f, 0f);
        light.AddComponent<Light>();
        light.AddComponent<Shadow>();

        GameObject ambience = Obj(null, "WaterAmbience");
        Audio(ambience);
        ambience.AddComponent<EnvironmentalSFX>();
        // RandomiseMusic gets a one-clip list, so there is only one clip for it to choose.
        ambience.AddComponent<RandomiseMusic>().sounds = new List<AudioClip> { new AudioClip() };

        // The player stands on the first tile: its 1-high box rests on the tiles' top at y 0.5.
        GameObject player = Tag(Obj(null, "MyCharacter", 0f, 1f, PlayerStartZ), "Player");
        player.AddComponent<Rigidbody>();
        Box(player, 0.5f, 1f, Prefabs.Depth / 2f, 0f, false);
        Audio(player);
        Obj(player, "Character");
        // At local y 1.2 on a player at y 1 the bar sits at world y 2.2, above the top of the
        // player's box at 1.5.
        Obj(player, "speed_indicator", 0f, 1.2f, 0f).AddComponent<UIProgressBar>();
        // Play turns the player round (180 degrees), which puts this local +z trigger 6 units behind it.
        GameObject destroyer = Obj(player, "CoinDestroyer", 0f, 0f, 6f);
        // Gravity is off on this child's own Rigidbody so it stays with the player instead of
        // falling by itself.
        destroyer.AddComponent<Rigidbody>().useGravity = false;
        Box(destroyer, 30f, 10f, 1f, 0f, true);
        destroyer.AddComponent<CoinDestroyer>();
        // The controller goes on only after every child of the player, Character, speed_indicator
        // and CoinDestroyer, already exists.
        player.AddComponent<MyCharacterController>();

        // The camera rig runs 10 units ahead of the player on z, at x and y 0 as its Dead() lerp keeps it.
        GameObject rig = Obj(null, "IsomatricCamera", 0f, 0f, PlayerStartZ + 10f);
        IsomatricCamera cam = rig.AddComponent<IsomatricCamera>();
        cam.maxDistance = 18f;
        cam.lerpSpeed = 2f;
        // Local (8, 12, -4) on the unrotated rig at z 54 puts the eye at world (8, 12, 50).
        GameObject eye = Obj(rig, "Main Camera", 8f, 12f, -4f);
        eye.transform.localEulerAngles = new Vector3(40f, -60f, 0f);
        eye.AddComponent<Camera>();
        eye.AddComponent<Thinksquirrel.Utilities.CameraShake>();

        BlockManager blocks = Obj(null, "BlockManager").AddComponent<BlockManager>();
        // All five tiers get the same block count, Prefabs.TierCount.
        blocks.noOfBeginnerBlocks = Prefabs.TierCount;
        blocks.noOfEasyBlocks = Prefabs.TierCount;
        blocks.noOfMediumBlocks = Prefabs.TierCount;
        blocks.noOfHardBlocks = Prefabs.TierCount;
        blocks.noOfSuperHardBlocks = Prefabs.TierCount;

        Obj(null, "CoinGenerator").AddComponent<CoinGenerator>().coin = Prefabs.Coin;

        Particles(null, "NewHighScoreVFX");
        Particles(null, "WaterSplashVFX");
        Particles(null, "PitSplashVFX");
        Anim(Obj(null, "Soul"));

        // The z 44 here is PlayerStartZ, the z that a score of 0 maps to under score + 44.
        GameObject highscore = Obj(null, "HighscoreText", 0f, 1.2f, 44f);
        highscore.AddComponent<SpriteText>();
        highscore.AddComponent<HighscoreText>();

        GameObject friends = Obj(null, "FriendsOnLevel");
        friends.AddComponent<FriendOnLevel>();
        friends.AddComponent<GCFriendsOnLevel>();

        // A multiplayer opponent, off until a test or the multiplayer code wakes it, one lane to the right.
        GameObject other = Hide(Obj(null, "OtherCharacter", 1.1f, 1f, PlayerStartZ));
        other.AddComponent<Rigidbody>();
        Box(other, 0.5f, 1f, 0.5f, 0f, false);
        Obj(other, "Character");
        other.AddComponent<OtherCharacterController>();
    }

    static VideoRecordingScreen VideoRecording()
    {
        GameObject video = Obj(null, "Video_Recording");
        // Four buttons under BR, one per name, before the screen component goes on.
        foreach (string name in new[] { "everyplay_button", "recording_start_button", "recording_stop_button", "recorded_video_button" })
        {
            Button(video, "BR/" + name);
        }
        // Returned so GamePlay can pass the component on to UI.
        return video.AddComponent<VideoRecordingScreen>();
    }

    static void Popup()
    {
        // At z -1 the popup is 9 units from GUICamera at z -10, one unit nearer to it than the UI
        // root at z 0.
        GameObject popup = Obj(null, "GenericPopup", 0f, 100f, -1f);
        Button(popup, "CC/confirm_button");
        Text(popup, "CC/confirm_button/confirm_text", "OK");
        Button(popup, "CC/yes_button");
        Text(popup, "CC/yes_button/text", "YES");
        Button(popup, "CC/no_button");
        Text(popup, "CC/no_button/text", "NO");
        // The heading and both message lines start empty.
        Text(popup, "CC/heading", "");
        Text(popup, "CC/msg1", "");
        Text(popup, "CC/msg2", "");
        popup.AddComponent<GenericPopup>();
    }

    // The EZ GUI root with every screen GameController and the screens' Awake look up; all start active so each
    // Awake runs at load, and GameController.Start then shows the menu alone.
    static void UI(VideoRecordingScreen video)
    {
        GameObject ui = Obj(null, "UI", 0f, 100f, 0f);
        // GameController is added first, before any screen exists, and is given the video screen
        // right away.
        ui.AddComponent<GameController>().VideoRecordScreen = video;
        Hide(FadeObject(ui, "fadein_white", true, 2f).gameObject);
        // A one-second fade into the menu: the cross promotion comes up when it ends, about 6.4 s after start.
        FadeObject(ui, "fadeout_white", false, 1f);

        GameObject menu = Obj(ui, "Menu");
        ActionButton(menu, "TC/bg");
        // The tap text carries Blink on its own object.
        Text(menu, "TC/bg/tap_text", "TAP TO PLAY").gameObject.AddComponent<Blink>();
        // The character button's own object also carries an Animation.
        Anim(Button(menu, "BC/bottom_panel/character_button").gameObject);
        Button(menu, "BC/bottom_panel/video_recording_button");
        Button(menu, "BC/bottom_panel/settings_button");
        Button(menu, "BC/bottom_panel/leaderboard_button");
        Button(menu, "TL/multiplayer_button");
        Obj(menu, "CC").AddComponent<ScaleToFit>();
        // Each screen component goes on after everything under it is built, the order used for
        // every screen in this file.
        menu.AddComponent<MainMenuScreen>();

        CharacterScreen(ui);

        GameObject gameplay = Obj(ui, "GamePlay");
        Button(gameplay, "TC/pause_button");
        // The score starts as "0" while top_score starts empty.
        Text(gameplay, "TL/score", "0");
        Text(gameplay, "TL/top_score", "");
        gameplay.AddComponent<GameplayScreen>();

        GameObject pause = Obj(ui, "Pause");
        Text(pause, "bg/title", "PAUSED");
        ActionButton(pause, "bg/resume_button");
        Button(pause, "bg/menu_button");
        pause.AddComponent<PauseScreen>();

        ReplayScreen(ui);
        GoldShop(ui);

        GameObject credits = Obj(ui, "Credits");
        Button(credits, "BL/back_button_bg");
        Text(credits, "CC/text", "MAD HOP");
        credits.AddComponent<CreditScreen>();

        GameObject settings = Obj(ui, "Settings");
        // Each pair is a button name and a label stem: music_button with music yields
        // CC/music_button/music_on reading MUSIC ON and CC/music_button/music_off reading MUSIC
        // OFF, while sfx gives CC/sfx/sfx_on and CC/sfx/sfx_off.
        foreach (string[] toggle in new[] { new[] { "music_button", "music" }, new[] { "sfx", "sfx" }, new[] { "shadow", "shadow" } })
        {
            Button(settings, "CC/" + toggle[0]);
            Text(settings, "CC/" + toggle[0] + "/" + toggle[1] + "_on", toggle[1].ToUpperInvariant() + " ON");
            Text(settings, "CC/" + toggle[0] + "/" + toggle[1] + "_off", toggle[1].ToUpperInvariant() + " OFF");
        }
        Button(settings, "BL/back_button_bg");
        Button(settings, "CC/credits");
        Button(settings, "CC/fb_login");
        Text(settings, "CC/fb_login/text", "LOGIN");
        settings.AddComponent<SettingScreen>();

        GameObject leaderboard = Obj(ui, "Leaderboard");
        leaderboard.AddComponent<LeaderboardScreen>();
        // One friend row only, row0, with its index, image, name and score beneath it;
        // MyFriendData goes on after they exist.
        GameObject row = Obj(leaderboard, "CC/friend_list/row0");
        Text(row, "index", "");
        Button(row, "image");
        Text(row, "name", "");
        Text(row, "score", "");
        row.AddComponent<MyFriendData>();

        GameObject screenshot = Obj(ui, "Screenshot");
        Text(screenshot, "TC/score", "");
        screenshot.AddComponent<ScreenShotScreen>();

        GameObject gifts = Obj(ui, "GiftSystem");
        Audio(gifts);
        Text(gifts, "TC/TimeRemaining", "");
        // A single coins label for this screen, whose Animation all three gift boxes share.
        Animation coinsText = CoinsText(gifts);
        // i runs from 1 to 3, making GiftBox1 to GiftBox3 and the buttons Buttons/gb1Button to
        // Buttons/gb3Button.
        for (int i = 1; i <= 3; i++)
        {
            GiftBox(gifts, i, coinsText);
            Button(gifts, "Buttons/gb" + i + "Button");
        }
        gifts.AddComponent<GiftSystem>();

        GameObject timer = Obj(ui, "TimerCountDown");
        Text(timer, "CC/msg1", "");
        timer.AddComponent<TimeCountDown>();

        GameObject photo = Obj(ui, "PhotoShare");
        Button(photo, "BL/back_button");
        Button(photo, "CC/photo_image/share_button");
        Button(photo, "CC/photo_image/bg_image/image");
        Text(photo, "CC/high_score", "");
        Add<GameNotificationEffect>(photo, "CC/photo_image").effects =
            new[] { Fade(Effect.FadeIn, 0f, 1f, 2f) };
        photo.AddComponent<PhotoShareScreen>();

        GameObject golden = Obj(ui, "GoldenGiftSystem");
        Audio(golden);
        // The golden screen has one box, i = 1, which GiftBox places at x -2, and its own coins
        // label.
        GiftBox(golden, 1, CoinsText(golden));
        golden.AddComponent<GoldenGiftbox>();

        GameObject scoring = Obj(ui, "Multiplayer_Scoring");
        ScoreManager scores = scoring.AddComponent<ScoreManager>();
        // Four rank labels reading 1 to 4 and four player groups at y 0, -1, -2 and -3 from 1 - i;
        // each group joins m_scoreGroupList in rank order, so index 0 is player1.
        for (int i = 1; i <= 4; i++)
        {
            Text(scoring, "TL/score_list/ranking_list/rank" + i, i.ToString());
            GameObject group = Obj(scoring, "TL/score_list/players/player" + i, 0f, 1 - i, 0f);
            // The image button's object also carries a Renderer.
            Button(group, "image").gameObject.AddComponent<Renderer>();
            Text(group, "score", "0");
            group.AddComponent<OpponentScoreData>();
            scores.m_scoreGroupList.Add(group);
        }

        GameObject buyGold = Obj(ui, "BuyGold");
        Button(buyGold, "TR/add");
        Text(buyGold, "TR/currency_bal", "");
        buyGold.AddComponent<BuyGoldScreen>();
    }

    /// <summary>
    /// Builds the character screen; every character entry points back to the one
    /// CharacterSelectionScreen added here.
    /// </summary>
    static void CharacterScreen(GameObject ui)
    {
        GameObject screen = Obj(ui, "Character");
        Button(screen, "BL/back_button_bg");
        Button(screen, "BC/play_button");
        Button(screen, "BC/unlock_button");
        Text(screen, "BC/unlock_button/unlock/cost", "");
        Text(screen, "CC/name_text", "");
        CharacterSelectionScreen selection = screen.AddComponent<CharacterSelectionScreen>();

        // One entry per line of data/character, named by the character, 3 units apart on x.
        GameObject list = Obj(screen, "CC/character_list");
        ListScroller scroller = list.AddComponent<ListScroller>();
        // Each line's first field names its entry, and entries sit 3 apart: with four lines they
        // are at x 0, 3, 6 and 9.
        List<string[]> characters = Kit.Data("data/character");
        for (int i = 0; i < characters.Count; i++)
        {
            GameObject entry = Obj(list, characters[i][0], 3f * i, 0f, 0f);
            Art(entry, "Body");
            entry.AddComponent<MenuCharacter>().m_characterSelectionScreenObj = selection;
            // Overwritten on each pass, so it ends on the last entry; with no data lines it is
            // never set.
            scroller.lastCharacter = entry.transform;
        }
    }

    /// <summary>
    /// Builds the replay screen; its score starts as "0" and the other texts, apart from COINS
    /// EARNED, start empty.
    /// </summary>
    static void ReplayScreen(GameObject ui)
    {
        GameObject replay = Obj(ui, "Replay");
        Text(replay, "TL/score", "0");
        Button(replay, "revive/revive_button");
        Text(replay, "revive/revive_button/revive_cost", "");
        Text(replay, "revive/revive_txt", "");
        Button(replay, "rateus/rateus_button");
        Button(replay, "CC/bg_image/image");
        Button(replay, "CC/bg_image/bg");
        // Four bottom-panel buttons, each created under BC/bottom_panel by its name.
        foreach (string name in new[] { "replay_button", "leaderboard_button", "settings_button", "share_button" })
        {
            Button(replay, "BC/bottom_panel/" + name);
        }
        Button(replay, "freegift/freegift_button");
        Text(replay, "freegift/freegift_text", "");
        Button(replay, "buy_new_characters/character_button");
        Button(replay, "reward_video_ad/video_button");
        Text(replay, "coin_earned_msg/text", "COINS EARNED");
        replay.AddComponent<ReplayScreen>();
    }

    /// <summary>
    /// Builds the gold shop: two social buttons with empty coin totals, then the store of bundle
    /// cards.
    /// </summary>
    static void GoldShop(GameObject ui)
    {
        GameObject shop = Obj(ui, "GoldShop");
        Button(shop, "BL/back_button_bg");
        Button(shop, "CC/social/store_panel/fb_like");
        Text(shop, "CC/social/store_panel/fb_like/total_coins", "");
        Button(shop, "CC/social/store_panel/twitter_follow");
        Text(shop, "CC/social/store_panel/twitter_follow/total_coins", "");

        // One card per line of data/goldshop, named by the bundle.
        GameObject store = Obj(shop, "CC/store");
        List<string[]> bundles = Kit.Data("data/goldshop");
        for (int i = 0; i < bundles.Count; i++)
        {
            // Cards stack downward 1.5 apart: the first line's card is at y 0 and the third line's
            // at y -3.
            GameObject card = Obj(store, bundles[i][0], 0f, -1.5f * i, 0f);
            Text(card, "name", bundles[i][0]);
            // Each buy button's object carries CoinsProductID; the price and total texts beside it
            // start empty.
            Button(card, "buy_button").gameObject.AddComponent<CoinsProductID>();
            Text(card, "buy_button/price_text", "");
            Text(card, "total_coins", "");
        }
        shop.AddComponent<GoldShopScreen>();
    }

    // The "HowManyCoinsText" label a gift screen fills in, with the animation its boxes play.
    static Animation CoinsText(GameObject screen)
    {
        SpriteText text = Text(screen, "HowManyCoinsText", "");
        // The coin splash effect sits under the label, which also carries HowManyCoinsPlayVFX.
        Particles(text.gameObject, "CoinSplashVFX");
        text.gameObject.AddComponent<HowManyCoinsPlayVFX>();
        return Anim(text.gameObject);
    }

    /// <summary>
    /// Builds gift box i: a holder at x 2 * (i - 2), so -2, 0 and 2 for boxes 1 to 3, with its own
    /// Animation, holding the art giftbox i, its cap and a second Animation.
    /// </summary>
    static void GiftBox(GameObject screen, int i, Animation coinsText)
    {
        GameObject holder = Obj(screen, "GiftBox" + i, 2f * (i - 2), 0f, 0f);
        Anim(holder);
        GameObject box = Art(holder, "giftbox" + i);
        Art(box, "giftbox_cap");
        Anim(box);
        // The box script runs at speed 2 and holds the shared coins label's Animation.
        GiftBoxScript script = box.AddComponent<GiftBoxScript>();
        script.speed = 2f;
        script.howManyCoinsText = coinsText;
    }
}
