/*
 * Drives the character selection screen, where the list entry in Globals.CurrentCharacterFromList
 * decides whether the play button or a priced unlock button shows. Play stores that entry as the
 * selected character and restarts through GameController.Replay. Unlock does the same after
 * paying, or sends the player to the gold shop when the balance is short. Back returns to
 * whichever screen opened this one, captured on enable.
 */
using UnityEngine;

public class CharacterSelectionScreen : MonoBehaviour, IMenuScreen 
{		
	private UIButton m_backButton;
	private UIButton m_playButton;
	private UIButton m_unlockButton;
	private SpriteText m_unlockPrice;
	private SpriteText m_selectedCharacterName;
	
	private GameController m_gameController;
	private ListScroller m_listScroller;
	/// <summary>
	/// Target of the back button when no other opener has been recorded.
	/// </summary>
	private eGameState m_backState = eGameState.Menu;
	
	// Use this for initialization
	void  Awake () 
	{
		m_backButton = transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_playButton = transform.Find("BC/play_button").GetComponent<UIButton>();
		m_unlockButton = transform.Find("BC/unlock_button").GetComponent<UIButton>();
		m_unlockPrice = transform.Find("BC/unlock_button/unlock/cost").GetComponent<SpriteText>();
		m_selectedCharacterName = transform.Find("CC/name_text").GetComponent<SpriteText>();
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_playButton.SetValueChangedDelegate(PlayButtonDelegate);
		m_unlockButton.SetValueChangedDelegate(UnlockButtonDelegate);
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		
		m_listScroller = transform.Find("CC/character_list").GetComponent<ListScroller>();
	}

	// Remembers the screen that opened this one; coming back from the gold shop keeps it.
	void OnEnable()
	{
		if (Globals.eLastGameState != eGameState.CharacterSelection)
			m_backState = Globals.eLastGameState;
	}

	public ListScroller ListScrollerObj
	{
		get { return m_listScroller; }
	}
	
	public void GoToBackScreen()
	{
		// Routes through the button handler so the sound and the state change match a real click.
		BackButtonDelegate(m_backButton);
	}
	
	private void BackButtonDelegate(IUIObject obj)
	{
        AudioManager.Play("buttonclick");
		Globals.eGameState = m_backState;
		m_gameController.EnableGameState();
	}

    private void PlayButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        // Expects the current entry to be owned; SetCharacterInfo shows this button only for owned
        // characters.
        Globals.SelectedCharacter = Globals.CurrentCharacterFromList;
        m_gameController.Replay();
    }

    private void UnlockButtonDelegate(IUIObject obj)
    {
        AudioManager.Play("buttonclick");
        int price = CharacterShopManager.Instance.GetCharacterPrice(Globals.CurrentCharacterFromList);
        // A balance equal to the price is enough; for example, 500 coins buys a 500-coin character
        // and leaves 0.
        if (m_gameController.CoinBalance >= price)
        {
            GAHelper.PostCustomEvent_ST1_ST2_N_V("character_screen", "brought", Globals.CurrentCharacterFromList, 0);
            m_gameController.ChangeCoinBalance(price * -1);
            
            CharacterShopManager.Instance.BuyCharacter(Globals.CurrentCharacterFromList);
            
            //set selected character
            Globals.SelectedCharacter = Globals.CurrentCharacterFromList;
            //start
            m_gameController.Replay();
        }
        else
        {
            // Recording this screen as the last state makes OnEnable keep the original back target
            // when the shop returns here.
            Globals.eLastGameState = eGameState.CharacterSelection;
            Globals.eGameState = eGameState.GoldShop;
            m_gameController.EnableGameState();
        }
    }

    /// <summary>
    /// Refreshes the name label and toggles play versus unlock by ownership; the price label is
    /// rewritten only for unowned characters.
    /// </summary>
    public void SetCharacterInfo()
    {
        m_selectedCharacterName.Text = CharacterShopManager.Instance.GetCharacterNickName(Globals.CurrentCharacterFromList);

        if (CharacterShopManager.Instance.OwnedCharacterList.Contains(Globals.CurrentCharacterFromList))
        {
            m_playButton.gameObject.SetActive(true);
            m_unlockButton.gameObject.SetActive(false);
        }
        else
        {
            m_playButton.gameObject.SetActive(false);
            m_unlockButton.gameObject.SetActive(true);

            int price = CharacterShopManager.Instance.GetCharacterPrice(Globals.CurrentCharacterFromList);
            // Shows the gold symbol followed by the number, so a price of 1200 shows as the symbol
            // plus "1200".
            m_unlockPrice.Text = Globals.GoldSymbol + price.ToString();
        }
    }
}
