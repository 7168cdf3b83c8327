/*
 * Drives the game's UI and session flow from one root object. Start finds the player, camera,
 * block manager, music and every UI panel under this transform, shows the main menu and starts a
 * fade one second later. Globals.eGameState holds the current state: callers set it, then call
 * EnableGameState, which shows the matching panel, hides the rest and records the screen that
 * Escape goes back through. AddScore keeps the best value reported, and DisplayReplayScreen turns
 * it into analytics, a leaderboard submission, a possible new high score and the next screen.
 * Coins live in PlayerPrefs and are reread on each access.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public VideoRecordingScreen VideoRecordScreen;
 	
    //Game objects 
    private MyCharacterController playerCharacter;
    private BlockManager blockManager;
    
    // sprites fade
    private GameNotificationEffect fadeInWhite;
    private GameNotificationEffect fadeOutWhite;
	private GameNotificationEffect companyLogo;
	
    private IsomatricCamera cam;

    /// <summary>
    /// Each panel is a child of this transform, found by path in Start. EnableGameState toggles
    /// them as a set, so a new panel needs its own SetActive line in every case of that switch.
    /// </summary>
    private GameObject menu;
    private GameObject character;
    private GameObject gameplay;
    private GameObject pause;
    private GameObject replay;
    private GameObject goldshop;
    private GameObject credits;
    private GameObject settings;
    private GameObject leaderboard;
    private GameObject screenshot;
    private GameObject buyGold;
    private GameObject giftSystem;
    private GameObject photoshare;
    private GameObject goldenGiftSystem;
    private GameObject timerCountDown;

    private FriendOnLevel m_friendOnLevel;
    
    private SpriteText stScore;
    /// <summary>
    /// Highest value passed to AddScore in this run. Reset sets it back to 0, and Replay reloads
    /// the scene, which also starts it at 0.
    /// </summary>
    private int currentScore = 0;
    
    /// <summary>
    /// Cached copy of the PlayerPrefs CoinBalance value. It is reread before each use, so the
    /// stored preference holds the real balance, not this field.
    /// </summary>
    private int coin_bal = 0;
    private int characterCost = 100;
    private SpriteText stCoins;
    private ParticleSystem newHighScoreVFX;

    private SpriteText stTopScoreText;

    private string tempSelectedCharacter;

    /// <summary>
    /// Screen whose GoToBackScreen runs when Escape is released. Only EnableGameState assigns it.
    /// </summary>
    private IMenuScreen m_currentMenuScreen;

    private MusicManager musicManager;

    private ScoreManager m_scoreManager;

    #region Game loop

    void Awake()
    {
    }

	void Start () 
	{
        // GameObject.Find returns null when no active object has that name, and the chained
        // GetComponent call then throws. These scene objects must therefore exist and be active
        // when Start runs.
        playerCharacter = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();

        cam = GameObject.Find("IsomatricCamera").GetComponent<IsomatricCamera>();
        blockManager = GameObject.Find("BlockManager").GetComponent<BlockManager>();
        musicManager = GameObject.Find("music").GetComponent<MusicManager>();

        //fade effect for the transition or notification
        fadeInWhite = transform.Find("fadein_white").GetComponent<GameNotificationEffect>();
        fadeOutWhite = transform.Find("fadeout_white").GetComponent<GameNotificationEffect>();

        stCoins = transform.Find("BuyGold/TR/currency_bal").GetComponent<SpriteText>();

        stTopScoreText = transform.Find("GamePlay/TL/top_score").GetComponent<SpriteText>();

        // Shows the saved balance. On a first run this is 100, because CoinBalance defaults to
        // 100.
        stCoins.Text = Globals.GoldSymbol + CoinBalance.ToString();

        menu = transform.Find("Menu").gameObject;
        character = transform.Find("Character").gameObject;
        gameplay = transform.Find("GamePlay").gameObject;
        stScore = transform.Find("GamePlay/TL/score").GetComponent<SpriteText>();
        pause = transform.Find("Pause").gameObject;
        replay = transform.Find("Replay").gameObject;
        goldshop = transform.Find("GoldShop").gameObject;
        credits = transform.Find("Credits").gameObject;
        settings = transform.Find("Settings").gameObject;
        leaderboard = transform.Find("Leaderboard").gameObject;
        screenshot = transform.Find("Screenshot").gameObject;
        giftSystem = transform.Find("GiftSystem").gameObject;
        timerCountDown = transform.Find("TimerCountDown").gameObject;
        photoshare = transform.Find("PhotoShare").gameObject;
        goldenGiftSystem = transform.Find("GoldenGiftSystem").gameObject;

        m_scoreManager = transform.Find("Multiplayer_Scoring").GetComponent<ScoreManager>();

        buyGold = transform.Find("BuyGold").gameObject;
        
        newHighScoreVFX = GameObject.Find("NewHighScoreVFX").particleSystem;

        // The state must be set before EnableGameState reads it. Every panel field above must
        // already be assigned, or the switch throws on a null reference.
        Globals.eGameState = eGameState.Menu;
        EnableGameState();

        // Invoke finds FadeToGame by this string after one second, so renaming the method also
        // means updating the string.
        Invoke("FadeToGame", 1f);
	}

    

    private void FadeToGame()
    {
       // The callback runs when the fade finishes. Cross-promotion is shown only when its
       // singleton exists and the LoadedSplash preference equals 1.
       fadeOutWhite.Activate(delegate
       {
            if (CrossPromotion.Instance != null && PlayerPrefs.GetInt("LoadedSplash") == 1)
            {
                CrossPromotion.Instance.ShowPromotion();
            }

		});
    }

	void Update () 
	{
        // GetKeyUp fires once per release, and the Android back button maps to Escape. The press
        // is forwarded to whichever screen EnableGameState last recorded.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            m_currentMenuScreen.GoToBackScreen();
        }    
	}

    public void PlayGame()
    {
        // Turns the character 180 degrees around Y on each call, so two calls bring it back to
        // where it started.
        playerCharacter.transform.Rotate(new Vector3(0, 180, 0));
        
        // Both labels are refreshed from the current score and the stored high score when play
        // starts.
        stScore.Text = currentScore.ToString();

        stTopScoreText.Text = "TOP " + new Color(1, 0.7f, 0, 1) + Globals.HighScore;

    }


    private void OnApplicationPause(bool pauseStatus)
    {
        // Only an active run is paused when the app goes to the background. Menus and other states
        // are left as they are.
        if(pauseStatus && Globals.eGameState == eGameState.GamePlay)
        {
            pause.GetComponent<PauseScreen>().PauseGame();
        }

           
    }

    /// <summary>
    /// Shows or hides both score labels together.
    /// </summary>
    public void EnableScore(bool enable)
    {
        stTopScoreText.gameObject.SetActive(enable);
        stScore.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Continues the same run: the character revives, the camera goes back to its last saved
    /// position and the gameplay panel returns. The score and blocks are not reset.
    /// </summary>
    public void Revive()
    {
        playerCharacter.Revive();

        cam.ResetLastPos();

        Globals.eGameState = eGameState.GamePlay;
        EnableGameState();

    }

    /// <summary>
    /// Restarts a run in place without reloading the scene. Blocks, camera and character reset, and
    /// the score drops to 0 with the label rewritten so the old value does not stay on screen.
    /// </summary>
    public void Reset()
    {
        blockManager.Reset();
        cam.Reset();
        playerCharacter.Reset();
        
        currentScore = 0;
        stScore.Text = currentScore.ToString();
    }

    public void Replay()
    {
        // Fades to white, then reloads the GamePlay scene. This controller is recreated, and Start
        // runs again with a fresh score.
        fadeInWhite.Activate(false, delegate
        {
            Application.LoadLevel("GamePlay");
        });

    }

    /// <summary>
    /// The default delay is 1.5 seconds, and Invoke finds DisplayReplayScreen by name.
    /// </summary>
    public void ShowReplay(float time = 1.5f)
    {
        Invoke("DisplayReplayScreen", time);
    }

    private void DisplayReplayScreen()
    {
        // Analytics receive the final score before any state changes.
        GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "aftergame_jump_distance", "final_jump_distance", currentScore);
      
        Transform child = transform.Find("Replay/TL/score");
        child.GetComponent<SpriteText>().Text = currentScore.ToString();

         // The score goes to the Google Play leaderboard whenever the player is signed in, whether
         // or not it beats the local high score.
         if(MyGooglePlayManager.Instance.IsConnectedToGooglePlay)
        {
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(Globals.LeaderboardID, CurrentScore);
        }

        // Single-player checks for a new record. Multiplayer always opens the replay screen and
        // then runs its multiplayer check, after the panel is active and ShowScreen has run.
        if(!Globals.IsGameInMultiplayerMode)
        {
            // The comparison is strictly greater. With HighScore at 40, a score of 55 stores 55
            // and opens PhotoShare, while a score of 40 opens Replay.
            if (currentScore > Globals.HighScore)
            {
                 GAHelper.PostCustomEvent_ST1_ST2_N_V("highscores", "highscores", "highscores", currentScore);

                newHighScoreVFX.Play();

                AudioManager.Play("highscore_win");

                Globals.HighScore = currentScore;

                    Globals.eGameState = eGameState.PhotoShare;
                    EnableGameState();

            }
            else
            {
                    Globals.eGameState = eGameState.Replay;
                    EnableGameState();
            }
        }
        else
        {
            Globals.eGameState = eGameState.Replay;
            EnableGameState();

            ReplayscreenObj.CheckConditionForMultiPlayer();
        }
        // Refreshed after the possible update above, so the label shows a new record straight
        // away.
        stTopScoreText.Text = "TOP " + new Color(1, 0.7f, 0, 1) + Globals.HighScore;

    }

    public void AddScore(int val)
    {
        // Keeps the maximum. With currentScore at 15, AddScore(12) leaves 15 and AddScore(20)
        // makes it 20; the label is rewritten either way.
        if (val > currentScore)
        {
            currentScore = val;
        }
        
        stScore.Text = currentScore.ToString();
    }

    #endregion

    /// <summary>
    /// Reads PlayerPrefs on every get, defaulting to 100 when the key is absent, and caches the
    /// result in coin_bal.
    /// </summary>
    public int CoinBalance
    {
        get 
        { 
            coin_bal = PlayerPrefs.GetInt("CoinBalance", 100); 
            return coin_bal;
        }
    }

    /// <summary>
    /// Adds val to the stored balance, so a negative val spends coins. With 100 stored, a val of
    /// -30 saves 70 and shows it with Globals.GoldSymbol in front.
    /// </summary>
    public void ChangeCoinBalance(int val)
    {
        
	    coin_bal = PlayerPrefs.GetInt("CoinBalance", 100);
	    coin_bal += val;

        PlayerPrefs.SetInt("CoinBalance", coin_bal);
        

        stCoins.Text = Globals.GoldSymbol + coin_bal.ToString();
    }

    #region MenuScreen and Obj Properties

    public GameObject BuyGoldObj
    {
        get
        {
            return buyGold;
        }
    }

    /// <summary>
    /// This and the other screen properties call GetComponent on their panel at every access
    /// instead of caching the result. Each returns null if the panel lacks that component.
    /// </summary>
    public CharacterSelectionScreen CharacterSelectionScreenObj
    {
        get
        {
            return character.GetComponent<CharacterSelectionScreen>();
        }
    }

    public GiftSystem GiftSystemObj
    {
        get
        {
            return giftSystem.GetComponent<GiftSystem>();
        }
    }

    public GoldenGiftbox GoldenGiftBoxObj
    {
        get
        {
            return goldenGiftSystem.GetComponent<GoldenGiftbox>();
        }
    }

    public MainMenuScreen MainMenuScreenObj
    {
        get
        {
            return menu.GetComponent<MainMenuScreen>();
        }
    }

    public CreditScreen CreditScreenObj
    {
        get
        {
            return credits.GetComponent<CreditScreen>();
        }
    }

    public GameplayScreen GameplayScreenObj
    {
        get
        {
            return gameplay.GetComponent<GameplayScreen>();
        }
    }

    public PauseScreen PauseScreenObj
    {
        get
        {
            return pause.GetComponent<PauseScreen>();
        }
    }

    public GoldShopScreen GoldShopObj
    {
        get
        {
            return goldshop.GetComponent<GoldShopScreen>();
        }
    }

    public SettingScreen SettingScreenObj
    {
        get
        {
            return settings.GetComponent<SettingScreen>();
        }
    }

    public LeaderboardScreen LeaderBoardScreenObj
    {
        get
        {
            return leaderboard.GetComponent<LeaderboardScreen>();
        }
    }

    public FriendOnLevel FriendOnLevelObj
    {
        get
        {
            return m_friendOnLevel;
        }
    }
    public ReplayScreen ReplayscreenObj
    {
        get
        {
            return replay.GetComponent<ReplayScreen>();
        }
    }
    public PhotoShareScreen PhotoShareScreenObj
    {
        get
        {
            return photoshare.GetComponent<PhotoShareScreen>();
        }
    }

    public int CurrentScore
    {
        get
        {
            return currentScore;
        }
    }

    public IMenuScreen CurrentMenuScreen
    {
        get
        {
            return m_currentMenuScreen;
        }
    }

    /// <summary>
    /// Each case activates exactly one panel and deactivates the others, and most cases also record
    /// the screen that Escape goes back through. BuyGold is turned on first, and only the
    /// ScreenShot, GiftScreen and GoldenGiftScreen cases turn it off again. A state without a case
    /// changes nothing except BuyGold.
    /// </summary>
    public void EnableGameState()
    {
        buyGold.SetActive(true);
               switch (Globals.eGameState)
        {
            case eGameState.Menu:
                menu.SetActive(true);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                
                m_currentMenuScreen = MainMenuScreenObj;
                break;
            case eGameState.CharacterSelection:
                menu.SetActive(false);
                character.SetActive(true);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);

                m_currentMenuScreen = CharacterSelectionScreenObj;
                break;
            case eGameState.GamePlay:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(true);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                
                m_currentMenuScreen = GameplayScreenObj;
                break;
            case eGameState.Pause:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(true);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                m_currentMenuScreen = PauseScreenObj;
                break;
            case eGameState.Replay:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                
                replay.SetActive(true);
                // ShowScreen runs after the panel is activated, so the screen's setup runs on an
                // active object.
                ReplayscreenObj.ShowScreen();
                
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                 m_currentMenuScreen = ReplayscreenObj;
                break;
            case eGameState.GoldShop:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(true);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                m_currentMenuScreen = GoldShopObj;
                break;
            case eGameState.Credits:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(true);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                goldenGiftSystem.SetActive(false);
                photoshare.SetActive(false);
                timerCountDown.SetActive(false);
                m_currentMenuScreen = CreditScreenObj;
                break;
            case eGameState.Settings:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(true);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);
                m_currentMenuScreen = SettingScreenObj;
                break;
            // The Leaderboard and ScreenShot cases leave m_currentMenuScreen as the previous state
            // set it, so Escape still goes to that earlier screen.
            case eGameState.Leaderboard:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(true);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                timerCountDown.SetActive(false);
                goldenGiftSystem.SetActive(false);
                break;
            case eGameState.ScreenShot:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(true);
                // This case and the two gift states hide the BuyGold bar that was switched on at
                // the top.
                buyGold.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                timerCountDown.SetActive(false);
                goldenGiftSystem.SetActive(false);
                break;
            case eGameState.GiftScreen:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                buyGold.SetActive(false);
                giftSystem.SetActive(true);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(false);

                m_currentMenuScreen = GiftSystemObj;
                break;
            case eGameState.GoldenGiftScreen:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                buyGold.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(true);
                timerCountDown.SetActive(false);
                m_currentMenuScreen = GoldenGiftBoxObj;
                break;
            case eGameState.PhotoShare:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(true);
                timerCountDown.SetActive(false);
                // As with Replay, ShowScreen runs once the panel is active.
                PhotoShareScreenObj.ShowScreen();
                goldenGiftSystem.SetActive(false);

                m_currentMenuScreen = PhotoShareScreenObj;
                break;
            case eGameState.TimerCountDown:
                menu.SetActive(false);
                character.SetActive(false);
                gameplay.SetActive(false);
                pause.SetActive(false);
                replay.SetActive(false);
                goldshop.SetActive(false);
                credits.SetActive(false);
                settings.SetActive(false);
                leaderboard.SetActive(false);
                screenshot.SetActive(false);
                giftSystem.SetActive(false);
                photoshare.SetActive(false);
                goldenGiftSystem.SetActive(false);
                timerCountDown.SetActive(true);
                m_currentMenuScreen = TimerCountDownObj;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Looked up on every access, like the screen properties above.
    /// </summary>
    public TimeCountDown TimerCountDownObj
    {
        get
        {
            return timerCountDown.GetComponent<TimeCountDown>();
        }
    }

    public ScoreManager ScoreManagerObj
    {
        get
        {
            return m_scoreManager;
        }
    }

    #endregion
}
