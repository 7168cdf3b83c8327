/*
 * Shows the latest screenshot and high score from Globals with a scale-in effect; both of its
 * buttons return to the Replay state.
 */
using UnityEngine;

public class PhotoShareScreen : MonoBehaviour, IMenuScreen
{
    #region IMenuScreen Members

    void Awake()
    {
        m_backButton = transform.Find("BL/back_button").GetComponent<UIButton>();
        m_shareButton = transform.Find("CC/photo_image/share_button").GetComponent<UIButton>();
        m_screenshotImage = transform.Find("CC/photo_image/bg_image/image").GetComponent<UIButton>();
        m_topScore = transform.Find("CC/high_score").GetComponent<SpriteText>();
        m_scaleImageEffect = transform.Find("CC/photo_image").GetComponent<GameNotificationEffect>();

        m_backButton.SetValueChangedDelegate(BackButtonDelegate);
        m_shareButton.SetValueChangedDelegate(ShareButtonDelegate);
       
        m_gameController = GameObject.Find("UI").GetComponent<GameController>();
    }

    public void GoToBackScreen()
    {
        BackButtonDelegate(m_backButton);
    }

    #endregion

    private UIButton m_backButton;
    private UIButton m_shareButton;
    private UIButton m_screenshotImage;
    private SpriteText m_topScore;
    private GameNotificationEffect m_scaleImageEffect;

    private GameController m_gameController;

    /// <summary>
    /// Reads Globals.ScreenShotTexture and Globals.HighScore at call time, so both must be set
    /// before this runs; the effect's completion callback does nothing.
    /// </summary>
    public void ShowScreen()
    {
        m_screenshotImage.SetTexture(Globals.ScreenShotTexture);
        m_topScore.Text = Globals.HighScore.ToString();
        m_scaleImageEffect.Activate(false, () =>
            {

            });
    }

    void BackButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        Globals.eGameState = eGameState.Replay;
        m_gameController.EnableGameState();
    }

    void ShareButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        Globals.eGameState = eGameState.Replay;
        m_gameController.EnableGameState();

        // The state has already switched to Replay when the replay screen's share action runs.
        m_gameController.ReplayscreenObj.CallShareButton();



    }
}
