/*
 * Runs the pause button of the in-game overlay. A tap, or the back key routed here, plays a click,
 * switches the shared state to Pause through GameController and freezes time.
 */
using UnityEngine;

public class GameplayScreen : MonoBehaviour, IMenuScreen
{
    private UIButton m_pauseButton;
    
    GameController m_gameController;

    MusicManager m_musicManager;

    void Awake()
	{   
        m_pauseButton = transform.Find("TC/pause_button").GetComponent<UIButton>();
        m_pauseButton.SetValueChangedDelegate(PauseButtonDelegate);

	    m_musicManager = GameObject.Find("music").GetComponent<MusicManager>();

        m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}

    /// <summary>
    /// Hides the pause button in multiplayer, checked again each time the panel turns on.
    /// </summary>
    private void OnEnable()
    {
        if (Globals.IsGameInMultiplayerMode)
            m_pauseButton.gameObject.SetActive(false);
        else
            m_pauseButton.gameObject.SetActive(true);
    }

    public void PauseGame()
    {
        Globals.eGameState = eGameState.Pause;
        m_gameController.EnableGameState();
        // A timeScale of 0 stops time-based updates, so whatever resumes play must restore it.
        Time.timeScale = 0;
    }

    public void GoToBackScreen()
    {
        PauseButtonDelegate(m_pauseButton);
    }

    private void PauseButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        PauseGame();
    }

    
}
