/*
 * Each time this object is enabled, it copies the current score from the UI object's
 * GameController into the child score text.
 */
using UnityEngine;

public class ScreenShotScreen:MonoBehaviour{
	private SpriteText m_currentScoreText;
	private GameController m_gameController;
	private void Awake()
	{
		m_currentScoreText = transform.Find("TC/score").GetComponent<SpriteText>();
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}
	private void OnEnable()
	{
		m_currentScoreText.Text = m_gameController.CurrentScore.ToString();
	}
}
