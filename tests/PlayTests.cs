/*
 * Drives scripted runs along the track and checks position, score, block placement, coins, high
 * score and pausing. TrackTest adds two ways to move the player: StandOn teleports onto a tile,
 * and HopTo jumps forward across land tiles it finds in BlockManager's blocksInScene. PlayTests
 * inherits both helpers. Game time only advances inside Run, Jump, Play and the other GameTest
 * calls, so each assertion reads the state left by the last of those calls. Tests set PlayerPrefs
 * values such as HighScore before Play when the run has to start from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Moves along the track for the run tests: jumps over land tiles, or a shortcut onto a tile.</summary>
public abstract class TrackTest : GameTest
{
    /// <summary>
    /// Looked up on every access rather than stored, so each use reaches whatever BlockManager
    /// exists after a scene reload.
    /// </summary>
    protected static BlockManager Blocks
    {
        get { return Get<BlockManager>("BlockManager"); }
    }

    /// <summary>
    /// Also looked up on every access; the standing height is 1, the same y the revive tests
    /// expect.
    /// </summary>
    protected static Transform Player
    {
        get { return Game.Find("MyCharacter").transform; }
    }

    // Puts the player on the land tile at z, skipping the track before it; the camera keeps its distance.
    protected static void StandOn(float z)
    {
        Player.position = new Vector3(0f, 1f, z);
        IsomatricCamera cam = Get<IsomatricCamera>("IsomatricCamera");
        cam.SaveLastPos(z);
        cam.ResetLastPos();
        // The short wait lets the game register the player on the tile; the tier test relies on
        // this to get the next block placed.
        Run("wait 0.1");
    }

    // Moves the player aside for a frame and back, so it leaves what it stands on and lands on it again.
    protected static void StepOffAndBack()
    {
        // A 2-unit sideways shift with a 0.02 s wait on each side gives one exit and one re-entry;
        // the coin test uses it to show a coin is not credited twice.
        Player.position += new Vector3(2f, 0f, 0f);
        Run("wait 0.02");
        Player.position -= new Vector3(2f, 0f, 0f);
        Run("wait 0.02");
    }

    // Jumps to the farthest land tile within 7 steps, again and again, until the player stands at z.
    protected static void HopTo(float z)
    {
        // Each pass must move the player forward or the assertion below fails, so the loop cannot
        // spin forever; it ends once z is reached or passed.
        while (Player.position.z < z)
        {
            float from = Player.position.z;
            float to = from;
            // Finds the farthest child named Platform within reach. Reach is the smaller of z and
            // from + 7: from 44 with z 56 the limit is 51, so tiles at 48, 50 and 51 yield 51, and
            // the next pass may reach up to 56.
            foreach (GameObject block in Blocks.blocksInScene)
            {
                foreach (Transform tile in block.transform)
                {
                    if (tile.name.StartsWith("Platform") && tile.position.z > to && tile.position.z <= Math.Min(z, from + 7f))
                    {
                        to = tile.position.z;
                    }
                }
            }
            // A gap of more than 7 steps ends the test here instead of looping.
            Assert.True(to > from, "no land within 7 steps of " + from);
            // The cast truncates, so this relies on tiles lying whole units apart; the next check
            // confirms the landing.
            Jump((int)(to - from));
            Assert.Equal(to, Player.position.z);
        }
    }
}

public class PlayTests : TrackTest
{
    [Fact]
    public void ARunJumpsTheHeldStepsScoresWholeUnitsAndTheCameraFollows()
    {
        // The run starts at z 44 and the score counts whole units from there. Holding for 2 s
        // lands at 51, which scores 7; one step to 52 scores 8; four more to 56 score 12.
        Play();
        Assert.True(Visible("UI/GamePlay"));
        Run("hold 2", "wait 1.5");
        Assert.Equal(51f, Player.position.z);
        Assert.Equal("7", Text("UI/GamePlay/TL/score"));
        Jump(1);
        Assert.Equal(52f, Player.position.z);
        Assert.Equal("8", Text("UI/GamePlay/TL/score"));
        Jump(4);
        Assert.Equal(56f, Player.position.z);
        Assert.Equal("12", Text("UI/GamePlay/TL/score"));
        // The camera has to stay between 1 and 18 units ahead of the player in z while following.
        Assert.InRange(Game.Find("IsomatricCamera").transform.position.z - Player.position.z, 1f, 18f);
        // The third block in the scene sits at z 90 and is a Beginner block.
        Block placed = Blocks.blocksInScene[2].GetComponent<Block>();
        Assert.Equal(90f, placed.transform.position.z);
        Assert.Equal(eBlockType.Beginner, placed.BlockType);
    }

    [Fact]
    public void BlockTiersClimbEveryNoOfBlocksForLevelAndOldBlocksReturnToTheirPool()
    {
        Play();
        BlockManager blocks = Blocks;
        blocks.noOfBlocksForLevel = 1; // a new tier group after every block
        // Both arrays are indexed by (int)BlockType, so their order must match the tier enum.
        List<GameObject>[] pools = { blocks.BeginnerBlock, blocks.EasyBlock, blocks.MediumBlock, blocks.HardBlock, blocks.SuperHardBlock };
        List<GameObject>[] all = { blocks.BeginnerBlockAll, blocks.EasyBlockAll, blocks.MediumBlockAll, blocks.HardBlockAll, blocks.SuperHardBlockAll };
        // Groups 3 and 5 draw one of two tiers; after SuperHard the climb goes on from group 4.
        string[] tiers = { "Beginner", "Easy", "Easy Medium", "Medium", "Medium Hard", "Hard", "SuperHard", "Medium" };
        int[] coinValues = { 1, 1, 2, 2, 4, 4, 5, 2 };
        for (int i = 0; i < tiers.Length; i++)
        {
            // Each new block is placed 23 units past the last one. Standing on the last block
            // triggers the placement, so the loop climbs one tier group per pass.
            float last = blocks.blocksInScene[blocks.blocksInScene.Count - 1].transform.position.z;
            StandOn(last); // every block starts with land; standing there places the next one
            Block placed = blocks.blocksInScene[blocks.blocksInScene.Count - 1].GetComponent<Block>();
            Assert.Equal(last + 23f, placed.transform.position.z);
            // Splitting on spaces lets "Easy Medium" accept either tier.
            Assert.Contains(placed.BlockType.ToString(), tiers[i].Split(' '));
            Assert.Equal(coinValues[i], blocks.coinValue);
            // The prefab the placed block came from, all[type][BlockNO], must have left its tier's
            // pool while in use.
            Assert.DoesNotContain(all[(int)placed.BlockType][placed.BlockNO], pools[(int)placed.BlockType]);
        }
        // Blocks drawn from the Beginner pool come back once they are left behind, so the pool is
        // full again.
        Assert.Equal(5, blocks.BeginnerBlock.Count);
        // No block may lie more than 40.25 units behind the player; older ones have been removed.
        Assert.All(blocks.blocksInScene, b => Assert.True(b.transform.position.z > Player.position.z - 40.25f));
    }

    [Fact]
    public void CollectingACoinAddsItsTierValueToTheSavedBalance()
    {
        Play();
        Blocks.blockGroup = 4; // the next block is Medium, its coin worth 2
        HopTo(56);
        // The coin is a root clone spawned with the Medium block.
        GameObject coin = Game.Roots.Find(go => go.name == "Coin(Clone)");
        Assert.Equal(0.95f, coin.transform.position.y, 3);
        Assert.Equal("2", coin.transform.Find("value").GetComponent<SpriteText>().Text);
        // The first-run balance is 100.
        Assert.Equal("~100", Text("UI/BuyGold/TR/currency_bal"));
        // Landing on the coin's tile credits its value: 100 + 2 = 102.
        HopTo(coin.transform.position.z);
        Assert.Equal(102, Coins);
        StepOffAndBack();
        Assert.Equal(102, Coins);
        Assert.Equal("~102", Text("UI/BuyGold/TR/currency_bal"));
        // The balance is saved, so it survives a restart and shows again on the menu.
        Restart();
        ToMenu();
        Assert.Equal("~102", Text("UI/BuyGold/TR/currency_bal"));
    }

    [Fact]
    public void ALowerLandingAfterAReviveKeepsTheBestScore()
    {
        // A high score of 1000 keeps this run from ever setting a new best.
        PlayerPrefs.SetInt("HighScore", 1000);
        Play();
        GameObject easy0 = Resources.Load("Platforms/Easy0") as GameObject;
        Blocks.BeginnerBlock.Clear();
        Blocks.BeginnerBlock.AddRange(new[] { easy0, easy0, easy0 }); // from z 90: LLL_C_LLLL__LLLL_K_LLLL
        // With the layout above, 104 is land; Jump(3) lands on 107, the K tile, scoring 107 - 44 =
        // 63.
        StandOn(104);
        Jump(3);
        Assert.Equal("63", Text("UI/GamePlay/TL/score"));
        // Revive puts the player back on 104, the last land stood on before the fall.
        Run("wait 2", "tap UI/Replay/revive/revive_button");
        Assert.Equal(104f, Player.position.z);
        Jump(1);
        Assert.Equal(105f, Player.position.z);
        // Landing on 105 would score only 61, but the shown score keeps the best of 63.
        Assert.Equal("63", Text("UI/GamePlay/TL/score"));
    }

    [Fact]
    public void AHigherScoreIsSavedShownForSharingAndMarkedOnTheNextRun()
    {
        Play();
        Assert.False(Visible("HighscoreText"));
        // The score at 69 is 69 - 44 = 25, which beats the empty high score.
        HopTo(69);
        Jump(7); // into the one tile of water at z 76: no landing on the land past it
        Run("wait 3");
        Assert.Equal(25, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Visible("UI/PhotoShare"));
        Assert.Equal("25", Text("UI/PhotoShare/CC/high_score"));
        // Run returns the output of the tap, and that output carries the share text with the
        // score.
        string shared = Run("tap UI/PhotoShare/CC/photo_image/share_button");
        Assert.Contains("Share intent: ", shared);
        Assert.Contains("My Top is 25.", shared);
        Assert.True(Visible("UI/Replay"));
        Restart();
        ToMenu();
        // On the next run the high-score marker stands at z 69, the last land of the best run.
        Assert.Equal(69f, Game.Find("HighscoreText").transform.position.z);
        Assert.Equal("Highscore : 25", Text("HighscoreText"));
    }

    [Fact]
    public void AScoreTyingTheHighScoreGoesToTheReplayScreenWithoutAPhotoShare()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Play();
        // This reaches z 51 and score 7, which only ties the stored 7; the three-step jump then
        // ends the run.
        Run("hold 2", "wait 1.5");
        Jump(3);
        Run("wait 3");
        Assert.Equal(eGameState.Replay, Globals.eGameState);
        Assert.False(Visible("UI/PhotoShare"));
        // A tie plays no high-score sound and leaves the saved value at 7.
        Assert.False(AudioManager.audioList["highscore_win"].isPlaying);
        Assert.Equal(7, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ThePauseButtonStopsTimeResumeContinuesAndMenuReloadsTheScene()
    {
        Play();
        Transform cam = Game.Find("IsomatricCamera").transform;
        Run("tap UI/GamePlay/TC/pause_button");
        Assert.True(Visible("UI/Pause"));
        // Pausing sets timeScale to 0, so the camera must not move during the wait.
        Assert.Equal(0f, Time.timeScale);
        float z = cam.position.z;
        Run("wait 1");
        Assert.Equal(z, cam.position.z);
        Run("tap UI/Pause/bg/resume_button", "wait 1");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
        Assert.True(cam.position.z > z);
        // Menu reloads the scene: the held camera Transform is destroyed, and Unity's overloaded
        // == makes it compare equal to null.
        Run("tap UI/GamePlay/TC/pause_button", "tap UI/Pause/bg/menu_button", "wait 3");
        Assert.NotEqual(0f, Time.timeScale);
        Assert.True(cam == null);
        Assert.True(Visible("UI/Menu"));
    }

    [Fact]
    public void TheBackKeyAndGoingToTheBackgroundPauseOnlyWhilePlaying()
    {
        ToMenu();
        // While on the menu, going to the background and back neither pauses nor changes the
        // state.
        Run("pause", "resume");
        Assert.Equal(eGameState.Menu, Globals.eGameState);
        Assert.Equal(1f, Time.timeScale);
        // Tapping the menu background starts play, and the back key then pauses.
        Run("tap UI/Menu/TC/bg", "back");
        Assert.True(Visible("UI/Pause"));
        Assert.Equal(0f, Time.timeScale);
        // A second back press resumes play.
        Run("back");
        Assert.Equal(eGameState.GamePlay, Globals.eGameState);
        Assert.NotEqual(0f, Time.timeScale);
        // Going to the background during play pauses, and the game stays paused after coming back.
        Run("pause", "resume");
        Assert.True(Visible("UI/Pause"));
        Assert.Equal(0f, Time.timeScale);
    }
}
