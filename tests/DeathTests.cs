using UnityEngine;
using Xunit;

public class DeathTests : TrackTest
{
    // Hazard z from host/Prefabs.cs: Beginner0 at 44, Beginner1 at 67, the named block at 90; the player stands on the
    // land tile two before it (or at from, hopping 7 at a time over the rows between) and jumps onto it. Elephant
    // (z 0): stand still until the camera is too far ahead.
    [Theory]
    [InlineData(null, 54, "watersplash", "MyCharacter", 1f)]
    [InlineData(null, 75, "falldown", "MyCharacter", 1f)]
    [InlineData("Easy0", 107, "sharkbite", "Shark", 1f)]
    [InlineData("Easy0", 94, "crocodilebite", "MyCharacter", 0f)]
    [InlineData("Hard0", 109, "cargohit", "CargoShip", 3f)]
    [InlineData("Medium0", 94, "sharkbite", "Hippo", 1f)]
    [InlineData("Medium0", 99, "pitfall", "MyCharacter", 1f)]
    [InlineData("Hard2", 110, "porcupinebite", "Porcupine", 1f, 91)]
    [InlineData("Hard1", 103, "rhinos_stomp", "Truck", 3f)]
    [InlineData("Hard0", 103, "rhinos_stomp", "MyCharacter", 0.2f)]
    [InlineData(null, 0, "cargohit", "MyCharacter", 0.2f)]
    public void EachHazardEndsTheRunWithItsPoseSoundAndScreenshotThenTheReplayScreen(string block, int hazard, string sound, string holder, float scaleY, int from = 0)
    {
        PlayerPrefs.SetInt("HighScore", 1000); // no new high score: every run ends on the replay screen
        Play();
        if (block != null)
        {
            GameObject prefab = Resources.Load("Platforms/" + block) as GameObject;
            Blocks.BeginnerBlock.Clear();
            Blocks.BeginnerBlock.AddRange(new[] { prefab, prefab, prefab });
        }
        Transform body = Game.Find("MyCharacter/Character").transform;
        Texture2D shot = Globals.ScreenShotTexture;
        if (hazard > 0)
        {
            StandOn(from == 0 ? hazard - 2 : from);
            while (hazard - Player.position.z > 7f)
            {
                Jump(7); // over a hazard row onto land
                Assert.Equal(eGameState.GamePlay, Globals.eGameState);
            }
            // The last jump, then run frame by frame to the death.
            Run(System.FormattableString.Invariant($"hold {(hazard - Player.position.z - 0.5f) / 7f}"));
        }
        for (int frame = 0; frame < 1500 && Globals.eGameState == eGameState.GamePlay; frame++)
        {
            Run("wait 0.02");
        }
        Assert.Equal(eGameState.ScreenShot, Globals.eGameState);
        Assert.True(Visible("UI/Screenshot"));
        Assert.NotSame(shot, Globals.ScreenShotTexture);
        Assert.True(AudioManager.audioList[sound].isPlaying);
        Assert.Equal(holder, body.parent.name);
        Assert.Equal(scaleY, body.localScale.y, 3);
        Run("wait 1.4");
        Assert.True(shot == null); // the texture the screenshot replaced is released
        Assert.False(Visible("UI/Replay"));
        Run("wait 0.2");
        Assert.True(Visible("UI/Replay"));
    }

    [Fact]
    public void ASinkingPlatformSteppedOffAndOnAgainStillEndsTheRun()
    {
        PlayerPrefs.SetInt("HighScore", 1000);
        Play();
        StandOn(73);
        Run("hold 0.2143", "wait 0.8"); // onto the sinking platform at z 75
        StepOffAndBack();
        Run("wait 1");
        Assert.Equal(eGameState.ScreenShot, Globals.eGameState);
        Assert.True(AudioManager.audioList["falldown"].isPlaying);
    }
}
