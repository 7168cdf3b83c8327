using UnityEngine;
using Xunit;

/// <summary>
/// Checks startup order: after one second only the splash exists, and by six seconds the menu shows
/// with the first-run balance of 100.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void LoaderThenSplashThenTheMenuWithTheFirstRunBalance()
    {
        Run("wait 1");
        Assert.NotNull(Game.Find("Splash"));
        Assert.Null(Game.Find("UI"));

        Run("wait 5");
        Assert.Equal(eGameState.Menu, Globals.eGameState);
        Assert.True(Visible("UI/Menu"));
        Assert.False(Visible("UI/GamePlay"));
        Assert.Equal("~100", Text("UI/BuyGold/TR/currency_bal"));
    }
}
