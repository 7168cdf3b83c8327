/*
 * Tests the replay screen that opens when a run ends in water: revive cost and position, the
 * single promo panel and its priority, free-gift waits and their reminder notification, forced ads
 * and rewarded videos. PlayToLastPlatform and Die give every test the same setup. A stored high
 * score of 1000 keeps the short runs from becoming new bests, the player lands at z 48, and a
 * brief hold then drowns it. Panel and Reminder assert that exactly one panel is visible or one
 * notification is pending, and return it. The ad tests hook Chartboost and AdColony callbacks to
 * record the audio volume while an ad plays.
 */
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class ReplayTests : GameTest
{
    /// <summary>
    /// Ends in a slash so child names can be appended directly.
    /// </summary>
    const string Replay = "UI/Replay/";
    const string ReviveButton = "tap UI/Replay/revive/revive_button";
    /// <summary>
    /// The promo panels, of which exactly one is expected to show after a death.
    /// </summary>
    static readonly string[] Panels = { "freegift", "buy_new_characters", "rateus", "reward_video_ad" };

    // Lands on the platform at z 48 (Beginner0), from where a one-step hop drowns at z 49.
    static void PlayToLastPlatform()
    {
        PlayerPrefs.SetInt("HighScore", 1000);
        Play();
        // Four steps from the start at 44 land on 48.
        Jump(4);
    }

    static string Die()
    {
        // A 0.05 s hold gives a one-step hop; the 4 s wait lets the replay screen appear. The Run
        // output is returned for tests that inspect it.
        return Run("hold 0.05", "wait 4");
    }

    static string Panel()
    {
        // Fails if no panel or more than one panel is visible.
        return Assert.Single(Panels, panel => Visible(Replay + panel));
    }

    static LocalNotificationTemplate Reminder()
    {
        return Assert.Single(AndroidNotificationManager.PendingNotifications);
    }

    static double SecondsUntil(DateTime time)
    {
        // Uses local time and goes negative once the time has passed.
        return (time - DateTime.Now).TotalSeconds;
    }

    [Fact]
    public void DeathOpensReplayWhereReviveReturnsToTheLastPlatformAndReplayRestarts()
    {
        PlayToLastPlatform();
        Die();
        Assert.Equal(eGameState.Replay, Globals.eGameState);
        // The score shown is 48 - 44 = 4.
        Assert.Equal("4", Text(Replay + "TL/score"));
        Assert.Equal("~ 5", Text(Replay + "revive/revive_button/revive_cost"));

        Run(ReviveButton, "wait 1");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
        // The first revive costs 5: 100 - 5 = 95.
        Assert.Equal(95, Coins);
        Assert.Equal(new Vector3(0f, 1f, 48f), Game.Find("MyCharacter").transform.position);

        Die();
        // Each revive doubles the cost of the next one.
        Assert.Equal("~ 10", Text(Replay + "revive/revive_button/revive_cost"));
        Run("tap UI/Replay/BC/bottom_panel/replay_button", "wait 3");
        Assert.Equal(eGameState.Menu, Globals.eGameState);
        Assert.Equal(0, Controller.CurrentScore);
        // Replay returns to the menu with the score reset and the player back on the start at 44.
        Assert.Equal(new Vector3(0f, 1f, 44f), Game.Find("MyCharacter").transform.position);
    }

    [Fact]
    public void ReviveCostDoublesUpToOneHundredAndAShortBalanceGoesToTheGoldShop()
    {
        // 255 is exactly 5 + 10 + 20 + 40 + 80 + 100, so six revives empty the balance.
        PlayerPrefs.SetInt("CoinBalance", 255);
        PlayToLastPlatform();
        foreach (int cost in new[] { 5, 10, 20, 40, 80, 100 })
        {
            int before = Coins;
            Die();
            Assert.Equal("~ " + cost, Text(Replay + "revive/revive_button/revive_cost"));
            Run(ReviveButton, "wait 1");
            Assert.Equal(eGameState.GamePlay, Globals.eGameState);
            Assert.Equal(before - cost, Coins);
        }

        // The cost stays at 100 once it reaches 100. With a balance of 0, the tap opens the gold
        // shop and takes no coins.
        Die();
        Assert.Equal("~ 100", Text(Replay + "revive/revive_button/revive_cost"));
        Run(ReviveButton);
        Assert.True(Visible("UI/GoldShop"));
        Assert.Equal(0, Coins);
        Run("tap UI/GoldShop/BL/back_button_bg");
        Assert.True(Visible("UI/Replay"));
        Assert.Equal(eGameState.Replay, Globals.eGameState);
    }

    [Fact]
    public void OnePromoPanelShowsByPriority()
    {
        // One collected gift with its time set to now keeps the free gift waiting.
        PlayerPrefs.SetInt("noOfgiftscollected", 1);
        PlayerPrefs.SetString("FreeGiftTime", DateTime.Now.ToString());
        PlayToLastPlatform();
        List<string> shown = new List<string>();
        for (int result = 1; result <= 20; result++)
        {
            // The balance is 99 only on the twentieth result.
            PlayerPrefs.SetInt("CoinBalance", result == 20 ? 99 : 1000);
            // Setting the gift time an hour back makes the gift ready on the fifth result only.
            DateTime giftTime = result == 5 ? DateTime.Now.AddHours(-1) : DateTime.Now;
            PlayerPrefs.SetString("FreeGiftTime", giftTime.ToString());
            Die();
            shown.Add(Panel());
            if (result < 20)
            {
                // The balance is reset before each revive so the doubling cost stays affordable.
                PlayerPrefs.SetInt("CoinBalance", 1000);
                Run(ReviveButton, "wait 1");
            }
        }

        for (int result = 1; result <= 20; result++)
        {
            // A ready gift wins on the fifth result. The twentieth shows rate-us; it is a multiple
            // of five, and the balance was 99 at that death. Other multiples of five offer
            // characters, and every remaining result offers the reward video.
            string expected = result == 5 ? "freegift" : result == 20 ? "rateus" : result % 5 == 0 ? "buy_new_characters" : "reward_video_ad";
            Assert.Equal(expected, shown[result - 1]);
        }
        Assert.Equal("   Free Gift", Text(Replay + "freegift/freegift_text"));

        // Offline, rate-us shows the No Internet popup and leaves its panel up.
        Run("net off", "tap UI/Replay/rateus/rateus_button");
        Assert.Equal("No Internet", Text("GenericPopup/CC/heading"));
        Assert.True(Visible(Replay + "rateus"));
        // Online, the tap opens the store page for the package and hides the panel.
        string output = Run("tap GenericPopup/CC/confirm_button", "net on", "tap UI/Replay/rateus/rateus_button");
        Assert.Contains("market://details?id=" + Globals.GooglePlayPackageName, output);
        Assert.False(Visible(Replay + "rateus"));

        PlayerPrefs.SetInt("CoinBalance", 1000);
        // The revive happens before the network goes off, so the next death is the first one
        // offline.
        Run(ReviveButton, "wait 1", "net off");
        Die();
        Assert.Equal("freegift", Panel());
        // Offline, the gift panel only counts down and offers no claim button.
        Assert.StartsWith("Free Gift in 00:0", Text(Replay + "freegift/freegift_text"));
        Assert.False(Visible(Replay + "freegift/freegift_button"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 180)]
    [InlineData(2, 360)]
    [InlineData(3, 900)]
    [InlineData(4, 1800)]
    [InlineData(5, 3600)]
    [InlineData(6, 7200)]
    [InlineData(9, 14400)]
    public void FreeGiftWaitGrowsWithGiftsCollected(int gifts, int seconds)
    {
        PlayerPrefs.SetInt("noOfgiftscollected", gifts);
        PlayToLastPlatform();
        Die();
        // The reminder fires after the wait for that many collected gifts, with up to 10 s allowed
        // to pass before the check.
        Assert.InRange(SecondsUntil(Reminder().fireDate), seconds - 10, seconds);
        // Only a wait of zero makes the gift claimable at once.
        Assert.Equal(seconds == 0, Visible(Replay + "freegift/freegift_button"));
    }

    [Fact]
    public void OneGiftBoxOpensAndItsCoinsAreCreditedOnReturn()
    {
        PlayToLastPlatform();
        Die();
        int firstReminder = Reminder().id;
        Run("tap UI/Replay/freegift/freegift_button");
        Assert.True(Visible("UI/GiftSystem"));

        // Only the first box tapped opens; the later tap on another box adds nothing.
        Run("tap UI/GiftSystem/Buttons/gb2Button", "wait 5", "tap UI/GiftSystem/Buttons/gb3Button");
        // The amount is shown with a leading tilde, which is stripped before parsing.
        int gift = int.Parse(Text("UI/GiftSystem/HowManyCoinsText").TrimStart('~'));
        Assert.InRange(gift, 30, 60);
        Assert.Equal(0, gift % 5);
        // Coins are not credited while the box screen is showing.
        Assert.Equal(100, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("noOfgiftscollected"));
        // After one collected gift, the next wait is 3 minutes, the same 180 s the theory expects.
        Assert.Equal("Next Free Gift in 00:03:00", Text("UI/GiftSystem/TC/TimeRemaining"));

        // Returning to the replay screen credits the gift and schedules a new reminder with a new
        // id.
        Run("wait 2.5");
        Assert.True(Visible("UI/Replay"));
        Assert.Equal(100 + gift, Coins);
        Assert.NotEqual(firstReminder, Reminder().id);
        Assert.InRange(SecondsUntil(Reminder().fireDate), 170, 180);
    }

    [Theory]
    [InlineData(2, "gameover_static_interstial")]
    [InlineData(6, "gameover_normal_vid")]
    [InlineData(20, "gameover_static_interstial")]
    [InlineData(0, null)]
    public void ForcedAdFollowsThePlayCountWithTheSoundOff(int played, string location)
    {
        PlayerPrefs.SetInt("noOftimesPlayed", played);
        List<string> shown = new List<string>();
        // Records the ad location with the volume at display time, so " 0" in the expected entry
        // means the sound was off.
        Chartboost.didDisplayInterstitial += at => shown.Add(at + " " + AudioListener.volume);
        PlayToLastPlatform();
        Die();
        // Each death adds one to the play count.
        Assert.Equal(played + 1, PlayerPrefs.GetInt("noOftimesPlayed"));
        Assert.Equal(location == null ? new string[0] : new[] { location + " 0" }, shown);
        // Volume is back to 1 after the ad.
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void RewardedVideoCreditsItsRewardWithTheSoundOff()
    {
        // One collected gift keeps the free gift waiting, so the reward-video panel shows.
        PlayerPrefs.SetInt("noOfgiftscollected", 1);
        PlayToLastPlatform();
        Die();
        List<float> volumes = new List<float>();
        Chartboost.didDisplayRewardedVideo += at => volumes.Add(AudioListener.volume);
        // The existing handler is kept and called after recording the volume, so the reward still
        // flows through it.
        Action<bool> finished = AdColony.OnVideoFinished;
        AdColony.OnVideoFinished = shown =>
        {
            volumes.Add(AudioListener.volume);
            finished(shown);
        };

        string output = Run("tap UI/Replay/reward_video_ad/video_button");
        // Exactly one of the three providers shows the video.
        Assert.Single(new[] { "Unity Ads video shown", "Chartboost: rewarded video shown", "AdColony: V4VC video shown" }, output.Contains);
        // The video adds 10 coins to the 100.
        Assert.Equal(110, Coins);
        Assert.True(Visible(Replay + "coin_earned_msg"));
        Assert.False(Visible(Replay + "reward_video_ad"));
        Assert.All(volumes, volume => Assert.Equal(0f, volume));
        Assert.Equal(1f, AudioListener.volume);
    }
}
