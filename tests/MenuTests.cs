/*
 * Drives the game's menu-side screens with the scripted input runner from GameTest: each test
 * seeds PlayerPrefs, reaches the menu or replay screen through ToMenu, Play, Jump or ToReplay, and
 * sends commands such as tap, wait, back, answer, net off and show through Run. It then checks
 * which screens are visible, the audio and light settings in force, the saved strings, and the
 * text Run returned. Calling Restart and then ToMenu shows which settings survive a relaunch. The
 * tests cover sound and shadow toggles, screen routing, sign-in and the leaderboard, Game Center
 * friend markers, the exit dialog, and the cross-promotion overlay shown after the splash.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Path prefixes for the bottom button rows of the menu and replay screens and for the settings
    /// toggles; tests append a child name and pass the result to tap.
    /// </summary>
    const string Bottom = "UI/Menu/BC/bottom_panel/";
    const string ReplayBottom = "UI/Replay/BC/bottom_panel/";
    const string Toggles = "UI/Settings/CC/";
    // The Game Center board's id, as MyGameCenterManager names it.
    static readonly string Board = (string)typeof(MyGameCenterManager)
        .GetField("m_leaderBoardID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);

    // A run that scores 1, then drowns at 49 (the sixth tile of the first block is water), under the given best.
    static void ToReplay(int highScore = 1000)
    {
        // The best is stored before Play so the replay screen has it to compare with. With the
        // default 1000 the run stays below it and the plain Replay screen opens; with 0 the run
        // beats it and PhotoShare appears on top.
        PlayerPrefs.SetInt("HighScore", highScore);
        Play();
        Jump(1);
        Jump(4);
        // Gives the drowning time to finish and the replay screen time to open.
        Run("wait 2");
    }

    [Fact]
    public void SettingsTogglesApplyAtOnceAndLastAcrossRuns()
    {
        ToMenu();
        AudioSource music = Get<AudioSource>("music");
        Run("tap " + Bottom + "settings_button", "tap " + Toggles + "music_button", "tap " + Toggles + "sfx", "wait 0.5");
        // Music fades rather than cutting: 0.5 s after the tap its volume is still mid-fade, while
        // the ambience controlled by the sfx toggle is already at zero.
        Assert.InRange(music.volume, 0.3f, 0.7f);
        Assert.Equal(0f, Get<AudioSource>("WaterAmbience").volume);
        Assert.True(Visible(Toggles + "music_button/music_off"));
        Assert.False(Visible(Toggles + "music_button/music_on"));
        Assert.True(Visible(Toggles + "sfx/sfx_off"));
        // After 1.1 s in total the fade has reached silence.
        Run("wait 0.6");
        Assert.Equal(0f, music.volume);

        // The muted state is read back from PlayerPrefs at launch, so both sources start silent
        // and both toggles start in their off state.
        Restart();
        ToMenu();
        Assert.Equal(0f, Get<AudioSource>("music").volume);
        Assert.Equal(0f, Get<AudioSource>("WaterAmbience").volume);
        Run("tap " + Bottom + "settings_button");
        Assert.True(Visible(Toggles + "music_button/music_off"));
        Assert.True(Visible(Toggles + "sfx/sfx_off"));

        // Turning sound back on gives no fade-in: full volume within 0.1 s.
        Run("tap " + Toggles + "music_button", "tap " + Toggles + "sfx", "wait 0.1");
        Assert.Equal(1f, Get<AudioSource>("music").volume);
        Assert.Equal(1f, Get<AudioSource>("WaterAmbience").volume);
        Assert.Equal("ENABLED", PlayerPrefs.GetString("Music"));
        Assert.Equal("ENABLED", PlayerPrefs.GetString("SFX"));
    }

    [Fact]
    public void SavedShadowSettingAppliesAndTheShadowButtonToggles()
    {
        // Seeded before the menu loads, so the light's shadows come from the saved value rather
        // than a toggle.
        PlayerPrefs.SetString("Shadow", "DISABLED");
        ToMenu();
        Light light = Get<Light>("Directional light");
        Assert.Equal(LightShadows.None, light.shadows);
        Run("tap " + Bottom + "settings_button");
        Assert.True(Visible(Toggles + "shadow/shadow_off"));

        Run("tap " + Toggles + "shadow");
        Assert.Equal(LightShadows.Hard, light.shadows);
        Assert.Equal("ENABLED", PlayerPrefs.GetString("Shadow"));
        Assert.True(Visible(Toggles + "shadow/shadow_on"));
        Run("tap " + Toggles + "shadow");
        Assert.Equal(LightShadows.None, light.shadows);
        Assert.Equal("DISABLED", PlayerPrefs.GetString("Shadow"));
        Assert.True(Visible(Toggles + "shadow/shadow_off"));
        Assert.False(Visible(Toggles + "shadow/shadow_on"));
        // This third tap leaves shadows enabled, so after the relaunch hard shadows must come back
        // from the saved value.
        Run("tap " + Toggles + "shadow");

        Restart();
        ToMenu();
        Assert.Equal(LightShadows.Hard, Get<Light>("Directional light").shadows);
    }

    [Fact]
    public void CreditsReturnToSettingsAndSettingsToTheScreenThatOpenedThem()
    {
        PlayerPrefs.SetInt("HighScore", 1000);
        ToMenu();
        Run("tap " + Bottom + "settings_button", "tap " + Toggles + "credits");
        Assert.True(Visible("UI/Credits"));
        Run("tap UI/Credits/BL/back_button_bg");
        Assert.True(Visible("UI/Settings"));
        Assert.False(Visible("UI/Credits"));
        Run("tap UI/Settings/BL/back_button_bg");
        Assert.True(Visible("UI/Menu"));
        Assert.False(Visible("UI/Settings"));

        // Starts a run; Jump(5) reaches the same water tile that ToReplay reaches with 1 + 4, so
        // the run ends on the replay screen.
        Run("tap UI/Menu/TC/bg");
        Jump(5);
        Run("wait 2", "tap " + ReplayBottom + "settings_button", "tap UI/Settings/BL/back_button_bg");
        // Settings opened from the replay screen go back to it, and the game state stays Replay
        // instead of returning to the menu.
        Assert.Equal(eGameState.Replay, Globals.eGameState);
        Assert.True(Visible("UI/Replay"));
        Assert.False(Visible("UI/Menu"));
    }

    [Fact]
    public void LeaderboardButtonSignsInOnceAndShowsTheBoard()
    {
        ToMenu();
        // The first tap both signs in and opens the board, and Run returns both messages.
        string shown = Run("tap " + Bottom + "leaderboard_button");
        Assert.Contains("Google Play: signed in as player@example.com", shown);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: no scores", shown);

        // Once signed in, a second tap opens the board without another sign-in.
        shown = Run("tap " + Bottom + "leaderboard_button");
        Assert.DoesNotContain("signed in", shown);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: no scores", shown);
    }

    [Fact]
    public void ARunsScoreReachesTheBoardOnlyWhenSignedIn()
    {
        // The first run ended before sign-in, so its score of 1 never reached the board.
        ToReplay();
        string shown = Run("tap " + ReplayBottom + "leaderboard_button");
        Assert.Contains("signed in as player@example.com", shown);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: no scores", shown);

        // A second run while signed in: it scores 2 and then lands on the same water tile (2 + 3 =
        // 5 tiles), and that score shows on the board.
        Run("tap " + ReplayBottom + "replay_button", "wait 3", "tap UI/Menu/TC/bg");
        Jump(2);
        Jump(3);
        Run("wait 2");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 1. player 2", Run("tap " + ReplayBottom + "leaderboard_button"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeaderboardWithoutInternetShowsTheNoInternetPopup(bool fromReplay)
    {
        if (fromReplay)
        {
            ToReplay();
        }
        else
        {
            ToMenu();
        }
        // With the network off, the leaderboard button shows a popup instead; "show" returns the
        // popup's title, body and button text, and no sign-in takes place.
        string shown = Run("net off", "tap " + (fromReplay ? ReplayBottom : Bottom) + "leaderboard_button", "show");
        Assert.Contains("popup: No Internet | Please connect To Internet |  [confirm_button]", shown);
        Assert.DoesNotContain("Leaderboard", shown);
        Assert.False(MyGooglePlayManager.Instance.IsConnectedToGooglePlay);
    }

    [Fact]
    public void GameCenterSignsInReportsTheBestAndMarksEachDistinctFriendScore()
    {
        // Two friends share a score of 30 and one has 56, so two distinct scores should produce
        // two markers.
        Social.AddFriend("f1", "Ann", Board, 30);
        Social.AddFriend("f2", "Bob", Board, 30);
        Social.AddFriend("f3", "Cy", Board, 56);
        PlayerPrefs.SetInt("HighScore", 42);
        ToMenu();
        // No markers exist before sign-in.
        Assert.DoesNotContain(Game.Roots, r => r.name == "friendOnLevel(Clone)");
        bool first = false, second = true;
        MyGameCenterManager.Instance.AuthenticateUser(ok => first = ok);
        MyGameCenterManager.Instance.AuthenticateUser(ok => second = ok);
        Assert.True(first);
        Assert.True(second); // already signed in
        Assert.Equal("local-player", MyGameCenterManager.Instance.UserID);

        // Reports the saved best of 42 under the local player's id, where LoadScores finds it.
        MyGameCenterManager.Instance.ReportScore();
        IScore[] scores = null;
        Social.LoadScores(Board, s => scores = s);
        Assert.Equal(42, scores.Single(s => s.userID == "local-player").value);

        GCFriendsOnLevel friends = Get<GCFriendsOnLevel>("FriendsOnLevel");
        // Calling this twice must not double the markers: there is still one per distinct score.
        // The expected z values 74 and 100 are 26 apart, the same gap as the scores 30 and 56. The
        // player's own 42 gets no marker.
        friends.SetFriendOnLevel();
        friends.SetFriendOnLevel();
        GameObject[] markers = Game.Roots.Where(r => r.name == "friendOnLevel(Clone)").ToArray();
        Assert.Equal(new[] { 74f, 100f }, markers.Select(m => m.transform.position.z));
        Assert.Equal(new[] { "30", "56" }, markers.Select(m => m.transform.Find("friend_score").GetComponent<SpriteText>().Text));
        Assert.Equal("Cy", markers[1].transform.Find("friend_name").GetComponent<SpriteText>().Text);
        Assert.All(markers, m => Assert.Equal(3, m.transform.childCount));
    }

    [Fact]
    public void GameCenterKeepsThePlayersOwnScoreWithoutFriends()
    {
        ToMenu();
        MyGameCenterManager.Instance.AuthenticateUser(ok => { });
        MyGameCenterManager.Instance.ReportScore();
        // With no friends added, the list still holds the player's own entry and nothing else.
        MyGameCenterManager.Instance.GetFriendDataList(scores => { });
        Assert.Equal("local-player", Assert.Single(MyGameCenterManager.Instance.FriendListWithScore).FriendProfile.id);
    }

    [Fact]
    public void BackOnTheMenuAsksToExitAndQuitsOnlyOnYes()
    {
        ToMenu();
        // Back on the menu raises a confirm dialog instead of leaving.
        Run("back");
        Assert.Equal("Are you sure you want to exit?", AndroidDialog.Current.message);
        Run("answer no", "wait 0.5");
        Assert.False(Game.Over);
        Assert.True(Visible("UI/Menu"));
        // Only a yes answer ends the game.
        Run("back", "answer yes");
        Assert.True(Game.Over);
    }

    [Fact]
    public void BackOnTheReplayAndGiftScreensAsksToExit()
    {
        ToReplay();
        Run("back");
        Assert.Equal("Are you sure you want to exit?", AndroidDialog.Current.message);
        Run("answer no");
        Assert.False(Game.Over);
        Assert.True(Visible("UI/Replay"));

        // The gift screen opened from the replay screen asks the same exit question on back.
        Run("tap UI/Replay/freegift/freegift_button", "back");
        Assert.True(Visible("UI/GiftSystem"));
        Assert.Equal("Are you sure you want to exit?", AndroidDialog.Current.message);
        Run("answer no");
        Assert.False(Game.Over);
        Run("back", "answer yes");
        Assert.True(Game.Over);
    }

    [Fact]
    public void BackOnTheReplayScreenFirstClosesTheSharedPicture()
    {
        ToReplay();
        // Sharing shows a picture over the replay screen. Back closes that picture first and
        // raises no dialog.
        Run("tap " + ReplayBottom + "share_button");
        Assert.True(Visible("UI/Replay/CC/bg_image"));
        Run("back");
        Assert.False(Visible("UI/Replay/CC/bg_image"));
        Assert.Null(AndroidDialog.Current);
        Assert.True(Visible("UI/Replay"));
    }

    [Theory]
    [InlineData(Bottom + "character_button", "UI/Character")]
    [InlineData("UI/BuyGold/TR/add", "UI/GoldShop")]
    [InlineData(Bottom + "settings_button", "UI/Settings")]
    public void BackLeavesAScreenForTheMenuThatOpenedIt(string button, string screen)
    {
        // Each case opens a screen from the menu; back must return to the menu without raising the
        // exit dialog.
        ToMenu();
        Run("tap " + button);
        Assert.True(Visible(screen));
        Run("back");
        Assert.True(Visible("UI/Menu"));
        Assert.False(Visible(screen));
        Assert.Null(AndroidDialog.Current);
    }

    [Fact]
    public void BackOnCreditsGoesToSettingsAndOnPhotoShareToReplay()
    {
        // With a best of 0 the run beats it, so PhotoShare opens over Replay, and back returns to
        // Replay.
        ToReplay(0);
        Assert.True(Visible("UI/PhotoShare"));
        Run("back");
        Assert.True(Visible("UI/Replay"));
        Assert.False(Visible("UI/PhotoShare"));

        // Back on credits goes up one level to settings, with no dialog.
        Run("tap " + ReplayBottom + "settings_button", "tap " + Toggles + "credits", "back");
        Assert.True(Visible("UI/Settings"));
        Assert.False(Visible("UI/Credits"));
        Assert.Null(AndroidDialog.Current);
    }

    [Fact]
    public void BackDuringPlayPausesAndBackOnPauseResumes()
    {
        Play();
        Run("back");
        Assert.True(Visible("UI/Pause"));
        Assert.False(Visible("UI/GamePlay"));
        // The pause screen freezes time completely.
        Assert.Equal(0f, Time.timeScale);
        Run("back");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
        Assert.True(Visible("UI/GamePlay"));
        // Resuming restores a gameplay speed of 1.2 rather than 1.
        Assert.Equal(1.2f, Time.timeScale);
    }

    [Fact]
    public void PromotionAfterTheSplashBlocksInputUntilItsLinkIsOpened()
    {
        // Seven seconds covers the splash and the loading of the promotion banner, whose image is
        // 128 pixels wide.
        Run("wait 7");
        Assert.True(Visible("CrossPromotion/Canvas"));
        Assert.Equal(128, Get<Image>("CrossPromotion/Canvas/Image").sprite.texture.width);
        // While the overlay is up, taps on the menu are refused and the game stays in the Menu
        // state.
        Assert.Contains("input is blocked", Run("tap UI/Menu/TC/bg"));
        Assert.Equal(eGameState.Menu, Globals.eGameState);

        // Opening the link hides the overlay and releases the input block, after which a tap
        // starts play.
        Assert.Contains("OpenURL https://store.example/apps/racing-game", Run("tap CrossPromotion/Canvas/open"));
        Assert.False(Visible("CrossPromotion/Canvas"));
        Assert.False(UIManager.instance.blockInput);
        Run("tap UI/Menu/TC/bg");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
    }

    [Fact]
    public void APromotionListOfOneEntryShowsThatEntry()
    {
        string root = Path.Combine(Path.GetTempPath(), "promo-" + System.Guid.NewGuid().ToString("N"));
        string folder = Path.Combine(root, "promo.example", "CrossPromotions", "Android");
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(WWW.root, "promo.example", "CrossPromotions", "Android", "banner_puzzle.png"), Path.Combine(folder, "banner_puzzle.png"));
        File.WriteAllText(Path.Combine(folder, "config_android.txt"),
            "puzzle_game,https://promo.example/CrossPromotions/Android/banner_puzzle.png,https://store.example/apps/puzzle-game\n");
        // Set before the splash wait, so the promotion list is read from the one-entry config.
        WWW.root = root;
        Run("wait 7");
        Assert.Contains("OpenURL https://store.example/apps/puzzle-game", Run("tap CrossPromotion/Canvas/open"));
        Directory.Delete(root, true);
    }

    [Fact]
    public void ClosedPromotionIsNotShownAgainWhenTheGameReloadsAfterPlay()
    {
        Run("wait 7");
        // Closing the overlay opens no link and releases the input block.
        Assert.DoesNotContain("OpenURL", Run("tap CrossPromotion/Canvas/close"));
        Assert.False(Visible("CrossPromotion/Canvas"));
        Assert.False(UIManager.instance.blockInput);

        // Play, pause and return to the menu; the four-second wait covers the reload, after which
        // the closed promotion must not come back.
        Run("tap UI/Menu/TC/bg", "tap UI/GamePlay/TC/pause_button", "tap UI/Pause/bg/menu_button", "wait 4");
        Assert.True(Visible("UI/Menu"));
        Assert.False(Visible("CrossPromotion/Canvas"));
        Assert.False(UIManager.instance.blockInput);
    }

    [Fact]
    public void PromotionIsNeverShownOffline()
    {
        // Offline, the banner is reported as not cached and the menu shows without the overlay or
        // any input block.
        Assert.Contains("Image Not cached", Run("net off", "wait 9"));
        Assert.True(Visible("UI/Menu"));
        Assert.False(Visible("CrossPromotion/Canvas"));
        Assert.False(UIManager.instance.blockInput);
    }
}
