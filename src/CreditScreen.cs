/*
 * Credits screen whose only control is a back button, which plays the click sound and always
 * returns to settings through GameController.
 */
using UnityEngine;

public class CreditScreen : MonoBehaviour, IMenuScreen 
{
	private UIButton m_backButton;
	
	private GameController m_gameController;
	
	// Use this for initialization
	void  Awake (){
		m_backButton = transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_backButton.SetValueChangedDelegate(BackButtonDelegate);
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}
	
	public void GoToBackScreen()
	{
		// Reuses the button handler for back navigation triggered from code.
		BackButtonDelegate(m_backButton);
	}
	
	private void BackButtonDelegate(IUIObject obj)
	{
		AudioManager.Play("buttonclick");
		Globals.eGameState = eGameState.Settings;
		m_gameController.EnableGameState();
	}
}
