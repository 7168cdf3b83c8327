using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers the character shop, the gold shop and the generic popup. ToCharacters and ToShop open
/// their screens from the menu; Buy taps a bundle's buy button and returns the Run output.
/// Purchases go through BillingStore, which treats a purchase as unpaid unless
/// AnswerPaidForTest(true) is set. The tests that switch it on turn it off again in finally, so
/// later tests still see unpaid purchases. Balances are read through Coins, starting from the
/// first-run 100.
/// </summary>
public class ShopTests : GameTest
{
    const string Characters = "UI/Character/";
    const string Shop = "UI/GoldShop/";
    const string Like = "tap UI/GoldShop/CC/social/store_panel/fb_like";
    const string Follow = "tap UI/GoldShop/CC/social/store_panel/twitter_follow";
    /// <summary>
    /// The only amounts the golden gift box may give, in ascending order to match the sorted draws.
    /// </summary>
    static readonly int[] Bands = { 100, 300, 500, 1000, 2000 };

    static void ToCharacters()
    {
        ToMenu();
        Run("tap UI/Menu/BC/bottom_panel/character_button", "wait 0.5");
    }

    static void ToShop()
    {
        ToMenu();
        Run("tap UI/BuyGold/TR/add", "wait 0.1");
    }

    static string Buy(string bundle)
    {
        return Run("tap UI/GoldShop/CC/store/" + bundle + "/buy_button");
    }

    [Fact]
    public void UnlockingTheCentredCharacterPlaysWithItsModelAndVoice()
    {
        ToCharacters();
        Assert.True(Visible("UI/Character"));
        Assert.Equal("Dog", Text(Characters + "CC/name_text"));
        // The Dog costs 100, exactly the starting balance.
        Assert.Equal("~100", Text(Characters + "BC/unlock_button/unlock/cost"));
        Assert.False(Visible(Characters + "BC/play_button"));

        Run("tap UI/Character/BC/unlock_button", "wait 3");
        Assert.Equal(0, Coins);
        // Buying the Dog stores the character name under its purchase key.
        Assert.Equal("Dog", PlayerPrefs.GetString("CharacterPurchased_Dog"));
        Assert.NotNull(Game.Find("MyCharacter/Character/Dog(Clone)"));
        // The Dog's unlock brings four character-specific sound clips.
        Assert.Equal(4, Get<MyCharacterController>("MyCharacter").characterSpecificAudioSFX.Count);
    }

    [Fact]
    public void PlayingAnOwnedCharacterLoadsItsModel()
    {
        // Boy is owned with nothing to spend, so the screen centres Boy and hides the unlock
        // button.
        PlayerPrefs.SetString("SelectedCharacter", "Dog");
        PlayerPrefs.SetString("CharacterPurchased_Boy", "Boy");
        PlayerPrefs.SetInt("CoinBalance", 0);
        ToCharacters();
        Assert.Equal("Boy", Text(Characters + "CC/name_text"));
        Assert.False(Visible(Characters + "BC/unlock_button"));

        Run("tap UI/Character/BC/play_button", "wait 3");
        Assert.Equal(eGameState.Menu, Globals.eGameState);
        Assert.NotNull(Game.Find("MyCharacter/Character/Boy(Clone)"));
    }

    [Fact]
    public void DraggingTheListCentresAnotherCharacterWithItsNameAndPrice()
    {
        ToCharacters();
        Run("drag -200");

        // The centred character is the one whose list entry lies within 1.5 units of x 0.
        CharacterData centred = CharacterShopManager.Instance.CharacterList.Find(c =>
            Mathf.Abs(Game.Find(Characters + "CC/character_list/" + c.CharacterName).transform.position.x) < 1.5f);
        // A price above 100 shows the drag moved away from the Dog.
        Assert.True(centred.CharacterGoldValue > 100);
        Assert.Equal(centred.CharacterNickName, Text(Characters + "CC/name_text"));
        Assert.Equal("~" + centred.CharacterGoldValue, Text(Characters + "BC/unlock_button/unlock/cost"));
    }

    [Fact]
    public void TheFirstAffordableUnownedCharacterIsOffered()
    {
        // With the Dog owned and 150 coins, the Horse at 150 is offered.
        PlayerPrefs.SetString("CharacterPurchased_Dog", "Dog");
        PlayerPrefs.SetInt("CoinBalance", 150);
        ToCharacters();
        Assert.Equal("Horse", Text(Characters + "CC/name_text"));
        Assert.Equal("~150", Text(Characters + "BC/unlock_button/unlock/cost"));
    }

    [Fact]
    public void UnlockWithAShortBalanceGoesToTheGoldShopAndBack()
    {
        ToCharacters();
        // The balance is set after the screen opens, one coin short of the Dog.
        PlayerPrefs.SetInt("CoinBalance", 99);
        Run("tap UI/Character/BC/unlock_button");
        Assert.True(Visible("UI/GoldShop"));
        Assert.Equal(99, Coins);
        // An empty purchase key means the Dog stays unowned.
        Assert.Equal("", PlayerPrefs.GetString("CharacterPurchased_Dog"));

        Run("tap UI/GoldShop/BL/back_button_bg");
        Assert.True(Visible("UI/Character"));
        Run("tap UI/Character/BL/back_button_bg");
        Assert.True(Visible("UI/Menu"));
    }

    [Fact]
    public void GoldShopListsBundlesWithStorePricesAndAnUnpaidBuyChangesNothing()
    {
        ToShop();
        Assert.True(Visible("UI/GoldShop"));
        Assert.False(Visible("GenericPopup"));
        Assert.Equal("$1.99", Text(Shop + "CC/store/Bag of Coins/buy_button/price_text"));
        Assert.Equal("~300", Text(Shop + "CC/store/Bag of Coins/total_coins"));
        Assert.Equal("$2.99", Text(Shop + "CC/store/Golden Gift Box/buy_button/price_text"));
        // The gift box has no fixed coin total.
        Assert.Equal("", Text(Shop + "CC/store/Golden Gift Box/total_coins"));

        // An unpaid purchase names its product in the output. The popup heading was set to
        // Processing, the popup is hidden again, and the coins stay at 100.
        Assert.Contains("purchase of coins_tier2 not paid", Buy("Bag of Coins"));
        Assert.Equal("Processing....", Text("GenericPopup/CC/heading"));
        Assert.False(Visible("GenericPopup"));
        Assert.Equal(100, Coins);
        Assert.True(Visible("UI/GoldShop"));
    }

    [Fact]
    public void PaidBundleCreditsItsCoins()
    {
        BillingStore.AnswerPaidForTest(true);
        try
        {
            ToShop();
            Buy("Sack of Coins");
            // The Sack of Coins adds 700 to the starting 100.
            Assert.Equal(800, Coins);
            Assert.Equal("~800", Text("UI/BuyGold/TR/currency_bal"));
            Assert.False(Visible("GenericPopup"));
        }
        finally
        {
            BillingStore.AnswerPaidForTest(false);
        }
    }

    [Fact]
    public void GoldenGiftBoxAddsABandThenReturnsToTheShopAfterSevenSeconds()
    {
        BillingStore.AnswerPaidForTest(true);
        try
        {
            ToShop();
            Buy("Golden Gift Box");
            Assert.Equal(eGameState.GoldenGiftScreen, Globals.eGameState);
            Assert.True(Visible("UI/GoldenGiftSystem"));
            // The gift is whatever the purchase added to the 100.
            int gift = Coins - 100;
            Assert.Contains(gift, Bands);
            Assert.Equal("~" + gift, Text("UI/GoldenGiftSystem/HowManyCoinsText"));

            // The box screen lasts 7 s: it is still shown at 6.9 s and gone by 7.1 s.
            Run("wait 6.9");
            Assert.True(Visible("UI/GoldenGiftSystem"));
            Run("wait 0.2");
            Assert.True(Visible("UI/GoldShop"));
            Assert.Equal(100 + gift, Coins);
        }
        finally
        {
            BillingStore.AnswerPaidForTest(false);
        }
    }

    [Fact]
    public void GoldenGiftBoxDrawsOnlyItsBands()
    {
        ToMenu();
        HashSet<int> drawn = new HashSet<int>();
        // Sampled 1000 times, so every band should appear; the sorted set has to equal Bands
        // exactly.
        for (int i = 0; i < 1000; i++)
        {
            int before = Coins;
            Controller.GoldenGiftBoxObj.CalculateAndGiveCoins();
            drawn.Add(Coins - before);
        }
        Assert.Equal(Bands, drawn.OrderBy(coins => coins));
    }

    [Fact]
    public void WithoutInternetBuyAndLikeShowNoInternetAndOkClosesIt()
    {
        ToShop();
        Run("net off");
        foreach (string tap in new[] { "tap UI/GoldShop/CC/store/Pile of Coins/buy_button", Like })
        {
            // Offline, no purchase is attempted for either tap.
            Assert.DoesNotContain("purchase", Run(tap));
            Assert.True(Visible("GenericPopup"));
            Assert.Equal("No Internet", Text("GenericPopup/CC/heading"));
            Assert.True(Visible("GenericPopup/CC/confirm_button"));
            Run("tap GenericPopup/CC/confirm_button");
            Assert.False(Visible("GenericPopup"));
            Assert.Equal(100, Coins);
        }
    }

    [Fact]
    public void LikeAndFollowPayTwentyCoinsOnceAndNotAgainOnTheNextRun()
    {
        ToShop();
        Assert.Contains("facebook", Run(Like));
        Assert.Contains("twitter", Run(Follow));
        Run(Like, Follow);
        // Each action pays 20 only once: 100 + 20 + 20 = 140 after two rounds of taps.
        Assert.Equal(140, Coins);
        Assert.False(Visible(Shop + "CC/social/store_panel/fb_like/total_coins"));

        // The rewards are saved, so after a restart the labels stay hidden and taps add nothing.
        Restart();
        ToShop();
        Assert.False(Visible(Shop + "CC/social/store_panel/fb_like/total_coins"));
        Assert.False(Visible(Shop + "CC/social/store_panel/twitter_follow/total_coins"));
        Run(Like, Follow);
        Assert.Equal(140, Coins);
    }

    [Theory]
    [InlineData(GenericPopup.PopupType.None, null, null)]
    [InlineData(GenericPopup.PopupType.Confirm, "confirm_button", "")]
    [InlineData(GenericPopup.PopupType.YesNo, "yes_button", "yes")]
    [InlineData(GenericPopup.PopupType.YesNo, "no_button", "no")]
    public void PopupShowsTheButtonsOfItsTypeAndPassesTheAnswer(GenericPopup.PopupType type, string button, string answer)
    {
        ToMenu();
        string received = null;
        // An earlier popup is replaced by the next one, so only the second heading and callback
        // count.
        GenericPopup.ShowPopup("Earlier", "", "", "", GenericPopup.PopupType.YesNo, status => { });
        GenericPopup.ShowPopup("Title", "line", "", "OK", type, status => received = status);
        Assert.Equal("Title", Text("GenericPopup/CC/heading"));
        Assert.Equal(type == GenericPopup.PopupType.Confirm, Visible("GenericPopup/CC/confirm_button"));
        Assert.Equal(type == GenericPopup.PopupType.YesNo, Visible("GenericPopup/CC/yes_button"));
        Assert.Equal(type == GenericPopup.PopupType.YesNo, Visible("GenericPopup/CC/no_button"));

        if (button != null)
        {
            Run("tap GenericPopup/CC/" + button);
        }
        // Confirm answers with an empty string, yes and no answer with their names, and None never
        // answers.
        Assert.Equal(answer, received);
        // The popup stays up only when no button was tapped.
        Assert.Equal(button == null, Visible("GenericPopup"));
    }
}
