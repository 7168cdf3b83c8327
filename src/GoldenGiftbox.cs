/*
 * Shows a single golden gift box opening. Awake caches its parts and deactivates the object. Each
 * time the object is enabled it displays m_iNumberOfCoins and opens the box, so
 * CalculateAndGiveCoins, which rolls and credits that amount, has to run first for the shown
 * number to match. The opened sound follows at 3.5 seconds and the return to the gold shop at 7.
 */
using UnityEngine;

public class GoldenGiftbox : MonoBehaviour, IMenuScreen
{
    #region Public Variables
    public AudioClip giftboxOpening;

    public AudioClip giftboxOpened;

    #endregion

    #region Private Variables

    private GiftBoxScript giftbox;   

    private int m_iNumberOfCoins;
    

    private SpriteText m_CoinsText;

    private GameController m_gameController;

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
        giftbox = transform.Find("GiftBox1/giftbox1").GetComponent<GiftBoxScript>();     

        m_CoinsText = transform.Find("HowManyCoinsText").GetComponent<SpriteText>();

        m_gameController = GameObject.Find("UI").GetComponent<GameController>();

        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        OpenBoxOneDelegate();
    }


    #endregion
    public void GoToBackScreen()
    {
        AndroidDialog dlg = AndroidDialog.Create("Mad Hop", "Are you sure you want to exit?");
        dlg.OnComplete += OnDialogClose;
    }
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
    /// <summary>
    /// Random.Range(1, 101) gives 1 to 100. A roll of 91 to 100 pays 100, 31 to 90 pays 300, 11 to
    /// 30 pays 500, 4 to 10 pays 1000, and 1 to 3 pays 2000; a roll of 20, for example, credits
    /// 500.
    /// </summary>
    public void CalculateAndGiveCoins()
    {
        int p_iRandom = UnityEngine.Random.Range(1, 101);
        if (p_iRandom > 90)
        {
            //10%
            m_iNumberOfCoins = 100;
        }
        else if (p_iRandom > 30 && p_iRandom <= 90)
        {
            //60%
            m_iNumberOfCoins = 300;
        }
        else if (p_iRandom > 10 && p_iRandom <= 30)
        {
            //20%
            m_iNumberOfCoins = 500;
        }
        else if (p_iRandom > 3 && p_iRandom <= 10)
        {
            //7%
            m_iNumberOfCoins = 1000;
        }
        else if (p_iRandom > 0 && p_iRandom <= 3)
        {
            //3%
            m_iNumberOfCoins = 2000;
        }
        
        // Coins are credited here, at roll time, not when the box animation ends.
        m_gameController.ChangeCoinBalance(m_iNumberOfCoins);
    }
    #region Event Handlers

    void OpenBoxOneDelegate()
    {
        m_CoinsText.Text = Globals.GoldSymbol + m_iNumberOfCoins;
        giftbox.GiftBoxOpened(m_iNumberOfCoins);

        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpening;
            audio.Play();
        }
        Invoke("BackToGoldShop", m_fInvokeTime);
        Invoke("giftboxOpenedsStop", m_fInvokeTime - 3.5f);
    }
    #endregion

    void giftboxOpenedsStop()
    {
        if (Globals.SFXSetting == eToggle.ENABLED)
        {
            audio.clip = giftboxOpened;
            audio.Play();
        }
    }
    /// <summary>
    /// Switches the state before Reset, which hides the coin text and rewinds the box for the next
    /// visit.
    /// </summary>
    void BackToGoldShop()
    {
        Globals.eGameState = eGameState.GoldShop;
        m_gameController.EnableGameState();
        Reset();
    }
    public void Reset()
    {
        m_CoinsText.transform.localScale = Vector3.zero;
        giftbox.Reset();
    }
}
