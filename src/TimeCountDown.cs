/*
 * Counts down on screen once ResetTimer starts it, showing whole seconds rounded up; at zero it
 * hides itself, switches the global state to gameplay and tells the game controller to start play.
 */
using UnityEngine;

public class TimeCountDown : MonoBehaviour, IMenuScreen 
{
	SpriteText m_timeText;

	float m_fStartTime = 5.0f;

	bool m_bIsTimerStart;

	GameController m_gameController;
	void Awake () 
	{
		m_timeText = transform.Find ("CC/msg1").GetComponent<SpriteText>();

		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}
	
	void Update () 
	{
		if (m_bIsTimerStart)
		{
			m_fStartTime -= Time.deltaTime;
			// CeilToInt shows 2.3 seconds left as 3, so the last visible digit is 1.
			m_timeText.Text = Mathf.CeilToInt (m_fStartTime).ToString();

			if(m_fStartTime <= 0 )
			{
				this.gameObject.SetActive (false);
				m_bIsTimerStart = false;

				Globals.eGameState = eGameState.GamePlay;
				m_gameController.EnableGameState();

				m_gameController.PlayGame();
			}
		}
	} // Update();

	public void ResetTimer (float time)
	{
		m_fStartTime = time;
		m_bIsTimerStart = true;
	} // ResetTimer()

	public void GoToBackScreen ()
	{
	}
} // class TimeCountDown : MonoBehaviour 
