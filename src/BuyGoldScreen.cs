/*
 * Opens the gold shop from the "add" button, saving the current game state as the last one first
 * so the shop has a state to return to.
 */
using UnityEngine;

public class BuyGoldScreen : MonoBehaviour 
{
    public static BuyGoldScreen Instance;
	private UIButton m_addGoldButton;
	
	private GameController m_gameController;	
	
	// Use this for initialization
	void  Awake (){
        Instance = this;
		m_addGoldButton = transform.Find("TR/add").GetComponent<UIButton>();
		m_addGoldButton.SetValueChangedDelegate(BuyGoldDelegate);
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}
	

	private void BuyGoldDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");	
		Globals.eLastGameState = Globals.eGameState;
		Globals.eGameState = eGameState.GoldShop;
		m_gameController.EnableGameState();
	}

    public static void AddGoldButton_SetControlIsEnabled(bool status)
    {
        // Requires Awake to have run on a BuyGoldScreen, since Instance is only set there.
        Instance.m_addGoldButton.controlIsEnabled = status;
    }
}
