/*
 * Freezes play by switching to the Pause state and setting the time scale to 0, and restores the
 * game's running time scale of 1.2 when play resumes or the player heads to the menu.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour, IMenuScreen
{
    #region IMenuScreen Members
    const float m_timeScaleFactor = 1.2f;

    void Awake()
    {
        m_resumeButton = transform.Find("bg/resume_button").GetComponent<UIButton>();
        m_menuButton = transform.Find("bg/menu_button").GetComponent<UIButton>();

        m_resumeButton.SetValueChangedDelegate(PlayGameButtonDelegate);
        m_menuButton.SetValueChangedDelegate(MainMenuButtonDelegate);
        m_musicManager = GameObject.Find("music").GetComponent<MusicManager>();
        m_gameController = GameObject.Find("UI").GetComponent<GameController>();
    }

    /// <summary>
    /// Any other way out that disables this screen still restores 1.2, as long as time is still
    /// frozen.
    /// </summary>
    void OnDisable()
    {
        // Coming back from pause only...
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = m_timeScaleFactor;
        }
    }

    public void PauseGame()
    {
        Globals.eGameState = eGameState.Pause;
        m_gameController.EnableGameState();
        Time.timeScale = 0;
    }

    public void GoToBackScreen()
    {
        PlayGameButtonDelegate(m_resumeButton);
    }

    #endregion

    private UIButton m_menuButton;
    private UIButton m_resumeButton;
   
    private GameController m_gameController;
    private MusicManager m_musicManager;

    void PlayGameButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");

        Time.timeScale = m_timeScaleFactor;

        Globals.eGameState = eGameState.GamePlay;
        m_gameController.EnableGameState();
    }

    /// <summary>
    /// The time scale is restored before Replay so that leaving through the menu never keeps the
    /// game frozen.
    /// </summary>
    void MainMenuButtonDelegate(IUIObject obj)
    {
        Time.timeScale = m_timeScaleFactor;
        m_gameController.Replay();

    }
}
