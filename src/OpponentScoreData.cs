/*
 * One row of the opponent score list. Awake finds the "image" button and "score" text children and
 * loads a default profile texture. Score is what ScoreManager sorts rows by; Reset shows a score
 * of zero and restores the default texture.
 */
using UnityEngine;
using System.Collections;

public class OpponentScoreData : MonoBehaviour {

	string m_playerID = "";

	public int Score { get; set; }

	public string PlayerID { 
		get{
			return m_playerID;
		}
		set {
			m_playerID = value;
		}
	}

	string m_imageURL = string.Empty;
	UIButton m_image = null;
	SpriteText m_scoreText = null;

	int m_iDefaultScore = 0;
	public Texture m_defaultTexture = null;

	void Awake () {
		m_image = transform.Find("image").GetComponent<UIButton>();
		m_scoreText = transform.Find("score").GetComponent<SpriteText>();

		m_defaultTexture = Resources.Load("Images/profile") as Texture;
	}

	public void SetScore(uint score) {
		// The uint is cast to int, so values above int.MaxValue become negative in Score, while
		// the text still shows the unsigned value.
		Score = (int)score;
		m_scoreText.Text = string.Empty + score;
	}

	public void Reset() {
		m_scoreText.Text = m_iDefaultScore.ToString();
		m_image.renderer.material.mainTexture = m_defaultTexture;
	}

	public void LoadImage(string url) {
		m_imageURL = url;
		// The URL is kept in a field because the coroutine, started by name, takes no argument.
		StartCoroutine("GetImage");
	}
	
	/// <summary>
	/// The texture is replaced only once the download finishes without an error.
	/// </summary>
	private IEnumerator GetImage() {
		WWW www = new WWW(m_imageURL);
		yield return www;
		if (www.error == null)
			m_image.renderer.material.mainTexture = www.texture;
	}
}
