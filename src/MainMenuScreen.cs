/*
 * Drives the main menu. Awake caches the buttons and the GameController and binds each button to a
 * handler; each handler plays a click, updates Globals.eGameState (recording Menu as the last
 * state where a way back is needed) and asks GameController to switch screens. The video record
 * button and any Video_Recording object are hidden at start. OnEnable highlights the character
 * button when the coin balance can buy a character, and the back key opens an exit confirmation.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour, IMenuScreen
{
    #region IMenuScreen Members

    void Awake()
    {
        m_charactersButton = transform.Find("BC/bottom_panel/character_button").GetComponent<UIButton>();
        m_playGameButton = transform.Find("TC/bg").GetComponent<UIButton>();
        m_recordVideoButton = transform.Find("BC/bottom_panel/video_recording_button").GetComponent<UIButton>();
        m_settingButton = transform.Find("BC/bottom_panel/settings_button").GetComponent<UIButton>();
        m_leaderboardButton = transform.Find("BC/bottom_panel/leaderboard_button").GetComponent<UIButton>();
        m_multiplayerButton = transform.Find("TL/multiplayer_button").GetComponent<UIButton>();

        m_gameController = GameObject.Find("UI").GetComponent<GameController>();

        m_charactersButton.SetValueChangedDelegate(CharacterButtonDelegate);
        m_playGameButton.SetValueChangedDelegate(PlayGameDelegate);
        m_recordVideoButton.SetValueChangedDelegate(RecordVideoButtonDelegate);
        m_settingButton.SetValueChangedDelegate(SettingButtonDelegate);
        m_leaderboardButton.SetValueChangedDelegate(LeaderboardButtonDelegate);
        m_multiplayerButton.SetValueChangedDelegate(MultiPlayerButtonDelegate);

        // Recording starts hidden and disabled; RecordVideoButtonDelegate also hides the button
        // once it hands off to VideoRecordScreen.
        m_recordVideoButton.controlIsEnabled = false;
        m_recordVideoButton.gameObject.SetActive(false);

        // GameObject.Find returns only active objects, so this hides the object once; if it is
        // already inactive the check is false and nothing happens.
        if (GameObject.Find("Video_Recording"))
        {
            GameObject.Find("Video_Recording").SetActive(false);

        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Opens an Android yes/no dialog; OnDialogClose quits on YES and does nothing on NO or any
    /// other result.
    /// </summary>
    public void GoToBackScreen()
    {
        AndroidDialog dialog = AndroidDialog.Create("Mad Hop", "Are you sure you want to exit?");
        dialog.OnComplete += OnDialogClose;
    }

	private void OnDialogClose(AndroidDialogResult result)
	{
		switch(result)
		{
			case AndroidDialogResult.YES:
				Application.Quit();
				break;
			case AndroidDialogResult.NO:
				break;
		}
	}
    #endregion

    private UIButton m_charactersButton;
    private UIButton m_playGameButton;
    private UIButton m_recordVideoButton;
    private UIButton m_settingButton;
    private UIButton m_leaderboardButton;
    private UIButton m_multiplayerButton;

    private GameController m_gameController;
   

    void RecordVideoButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        m_recordVideoButton.gameObject.SetActive(false);
        m_gameController.VideoRecordScreen.EnableRecordingOption(true);
    }
   
    /// <summary>
    /// Uses m_gameController, which Awake caches before the first OnEnable. The animation plays
    /// only while CanPlayerBuyCharacter is true after the balance check, and stops otherwise.
    /// </summary>
    void OnEnable()
    {
        CharacterShopManager.Instance.HaveEnoughCoinToBuyCharacter(m_gameController.CoinBalance);

        if (CharacterShopManager.Instance.CanPlayerBuyCharacter)
        {
            m_charactersButton.animation.Play();
        }
        else
        {
            m_charactersButton.animation.Stop();
        }
    }

    /// <summary>
    /// Leaving the menu always turns off the recording option that RecordVideoButtonDelegate may
    /// have turned on.
    /// </summary>
    void OnDisable()
    {
        // Disabling the video record button for the UI.....
        m_gameController.VideoRecordScreen.EnableRecordingOption(false);
    }

    /// <summary>
    /// eLastGameState is set to Menu so the selection screen can return here. After the state
    /// switch, the scroller is moved to the character named by CanBuyCharacterName, and then an
    /// analytics event is posted.
    /// </summary>
    void CharacterButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        Globals.eLastGameState = eGameState.Menu;
        Globals.eGameState = eGameState.CharacterSelection;
        m_gameController.EnableGameState();
        m_gameController.CharacterSelectionScreenObj.ListScrollerObj.SetInitialPosition(CharacterShopManager.Instance.CanBuyCharacterName);


        // #GameAnaltics
        GAHelper.PostCustomEvent_ST1_ST2_N_V("menu_screen", "buttons_clicked", "character_button", 0);
    }

    /// <summary>
    /// Starts single player: it clears LoadedSplash in PlayerPrefs, turns scoring on, disables all
    /// score manager elements, switches to GamePlay and then calls PlayGame. Unlike the other
    /// buttons, it plays no click sound.
    /// </summary>
    void PlayGameDelegate(IUIObject obj)
    {
        PlayerPrefs.SetInt("LoadedSplash", 0);

        Globals.IsGameInMultiplayerMode = false;
        m_gameController.EnableScore(true);

        m_gameController.ScoreManagerObj.EnableAll(false);
        Globals.eGameState = eGameState.GamePlay;
        m_gameController.EnableGameState();

        m_gameController.PlayGame();
    }

    void SettingButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        Globals.eLastGameState = eGameState.Menu;
        Globals.eGameState = eGameState.Settings;
        m_gameController.EnableGameState();
    }

    void LeaderboardButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");

        // Offline shows an OK popup and returns before the analytics event, so the event is posted
        // only for online presses, whether or not Google Play was already connected.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (MyGooglePlayManager.Instance.IsConnectedToGooglePlay)
            {
                SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(Globals.LeaderboardID);
            }
            else
            {
                // ask to the player for login to the goolge play....
                MyGooglePlayManager.Instance.ConnectToGooglePlay(()=>{
					// Runs when ConnectToGooglePlay invokes its callback and shows the same
					// leaderboard.
					SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(Globals.LeaderboardID);
				});
            }
        }
        else
        {
            GenericPopup.ShowPopup("No Internet",
         "Please connect To Internet", string.Empty, "OK", GenericPopup.PopupType.Confirm, (string status) =>
         {
             AudioManager.Play("buttonclick");
         }, false);
            return;
        }

        // #GameAnaltics
        GAHelper.PostCustomEvent_ST1_ST2_N_V("menu_screen", "buttons_clicked", "leaderboards_button",0);
    }

    /// <summary>
    /// Only sets multiplayer mode and turns scoring off; no game state changes, so the menu stays
    /// on screen.
    /// </summary>
    void MultiPlayerButtonDelegate(IUIObject Obj)
    {
        AudioManager.Play("buttonclick");
        Globals.IsGameInMultiplayerMode = true;
        m_gameController.EnableScore(false);
    }
}
