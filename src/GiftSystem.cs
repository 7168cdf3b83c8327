/*
 * Runs the free gift screen with three gift boxes. The first tap on any box rolls a coin reward,
 * counts the gift in PlayerPrefs, opens that box and plays the opening sound; later taps are
 * ignored until Reset. Two timers follow. PlayAudio shows the time until the next gift and plays
 * the opened sound. BackToReplayScreen restarts the gift timer, returns to the Replay state,
 * resets the boxes and credits the coins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GiftSystem : MonoBehaviour, IMenuScreen
{
    #region Public Variables

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the roll is 6 to 12; multiplied by 5 in
    /// the handlers, the reward is 30 to 60 coins in steps of 5.
    /// </summary>
    private const int m_iMinCoins = 6;
    private const int m_iMaxCoins = 13;

    public SpriteText nextGift;

    public AudioClip giftboxOpening;

    public AudioClip giftboxOpened;

    #endregion

    #region Private Variables

    private UIButton gb1Button;
    private UIButton gb2Button;
    private UIButton gb3Button;
    private int m_iNumberOfCoins;
    /// <summary>
    /// Set by the first box tapped and cleared only in Reset, so one reward is paid per visit.
    /// </summary>
    private bool m_bIsGiftCollected;

    private SpriteText m_CoinsText;

    private GameController m_gameController;

    public TimeSpan timeLeft = new TimeSpan(0, 0, 0);

    #region Declaring

    private List<GiftBoxScript> giftbox = new List<GiftBoxScript>();
    #endregion

    /// <summary>
    /// Delay before leaving the screen; the sound and timer text come 3 seconds earlier, at 4
    /// seconds.
    /// </summary>
    private float m_fInvokeTime = 7.0f;
    #endregion

    #region Start

    void Awake()
    {
        GetHandler();
    }

    /// <summary>
    /// Gets Component from the Scene and Initialize all the Variables
    /// </summary>
    void GetHandler()
    {
        // Each Find path must exist under this object, and the UI object must exist in the scene,
        // or the chained GetComponent call throws a NullReferenceException.
        nextGift = transform.Find("TC/TimeRemaining").GetComponent<SpriteText>();
        nextGift.Text = string.Empty;

        #region Accessing Gift Boxes

        giftbox.Add(transform.Find("GiftBox1/giftbox1").GetComponent<GiftBoxScript>());
        giftbox.Add(transform.Find("GiftBox2/giftbox2").GetComponent<GiftBoxScript>());
        giftbox.Add(transform.Find("GiftBox3/giftbox3").GetComponent<GiftBoxScript>());

        #endregion

        #region For boxes

        gb1Button = transform.Find("Buttons/gb1Button").GetComponent<UIButton>();
        gb2Button = transform.Find("Buttons/gb2Button").GetComponent<UIButton>();
        gb3Button = transform.Find("Buttons/gb3Button").GetComponent<UIButton>();

        m_CoinsText = transform.Find("HowManyCoinsText").GetComponent<SpriteText>();

        m_gameController = GameObject.Find("UI").GetComponent<GameController>();

        #region Touch Conditions for Gift Boxes

        gb1Button.SetValueChangedDelegate(OpenBoxOneDelegate);
        gb2Button.SetValueChangedDelegate(OpenBoxTwoDelegate);
        gb3Button.SetValueChangedDelegate(OpenBoxThreeDelegate);
        #endregion

        #endregion
    }

    void OnEnable()
    {
        nextGift.Text = string.Empty;
    }


    #endregion
    public void GoToBackScreen()
    {
        AndroidDialog dlg = AndroidDialog.Create("Mad Hop", "Are you sure you want to exit?");
        dlg.OnComplete += OnDialogClose;
    }
    /// <summary>
    /// Only YES quits the application; NO leaves the screen as it was.
    /// </summary>
    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                break;
        }
    }

    #region Event Handlers

    void OpenBoxOneDelegate(IUIObject obj)
    {
        if (m_bIsGiftCollected)
        {
            return;
        }
        // GetInt returns 0 for a missing key, so the first gift stores 1.
        PlayerPrefs.SetInt("noOfgiftscollected", PlayerPrefs.GetInt("noOfgiftscollected") + 1);
        m_iNumberOfCoins = 5 * UnityEngine.Random.Range(m_iMinCoins, m_iMaxCoins);
        m_CoinsText.Text = Globals.GoldSymbol + m_iNumberOfCoins;
        giftbox[0].GiftBoxOpened(m_iNumberOfCoins);
        m_bIsGiftCollected = true;
       
        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpening;
            audio.Play();
        }       
        // For this box the return is scheduled at 9 seconds, 2 later than for the other two boxes;
        // the timer text still appears at 4.
        Invoke("BackToReplayScreen", m_fInvokeTime + 2.0f);
        Invoke("PlayAudio", m_fInvokeTime - 3.0f);
        
    }

    void OpenBoxTwoDelegate(IUIObject obj)
    {
        if (m_bIsGiftCollected)
        {
            return;
        }
        PlayerPrefs.SetInt("noOfgiftscollected", PlayerPrefs.GetInt("noOfgiftscollected") + 1);
        m_iNumberOfCoins = 5 * UnityEngine.Random.Range(m_iMinCoins, m_iMaxCoins);
        m_CoinsText.Text = Globals.GoldSymbol + m_iNumberOfCoins;
        giftbox[1].GiftBoxOpened(m_iNumberOfCoins);
        m_bIsGiftCollected = true;
       
        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpening;
            audio.Play();
        } 
        Invoke("BackToReplayScreen", m_fInvokeTime);
        Invoke("PlayAudio", m_fInvokeTime - 3.0f);

    }

    void OpenBoxThreeDelegate(IUIObject obj)
    {
        if (m_bIsGiftCollected)
        {
            return;
        }
        PlayerPrefs.SetInt("noOfgiftscollected", PlayerPrefs.GetInt("noOfgiftscollected") + 1);
        m_iNumberOfCoins = 5 * UnityEngine.Random.Range(m_iMinCoins, m_iMaxCoins);
        m_CoinsText.Text = Globals.GoldSymbol + m_iNumberOfCoins;
        giftbox[2].GiftBoxOpened(m_iNumberOfCoins);
        m_bIsGiftCollected = true;
        
        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpening;
            audio.Play();
        }
        Invoke("BackToReplayScreen", m_fInvokeTime);
        Invoke("PlayAudio", m_fInvokeTime - 3.0f);
        
    }
    #endregion
    


    void PlayAudio()
    {
        // Reads the remaining time from the replay screen and writes it as two-digit hours,
        // minutes and seconds, so 1 h 5 min 9 s shows as 01:05:09.
        timeLeft = m_gameController.ReplayscreenObj.GetTimeLeftForGift();
        nextGift.Text = string.Format("Next Free Gift in {0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpened;
            audio.Play();
        }
    }
    void BackToReplayScreen()
    {
        // The gift timer is restarted and the state switched before Reset. The coins are credited
        // last, using the count rolled when the box was opened.
        m_gameController.ReplayscreenObj.ResetGiftTimer();
        Globals.eGameState = eGameState.Replay;
        m_gameController.EnableGameState();
        
        Reset();

        m_gameController.ChangeCoinBalance(m_iNumberOfCoins);
    }

    public void Reset()
    {       
        m_bIsGiftCollected = false;
        // Scale zero hides the coin text.
        m_CoinsText.transform.localScale = Vector3.zero;
        
        for (int i = 0; i < giftbox.Count; i++)
        {
            giftbox[i].Reset();
            
        }
    }
}
