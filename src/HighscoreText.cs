using UnityEngine;

public class HighscoreText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Globals.HighScore > 0)
		{
			// Places the label at z equal to the high score plus 44, beside the spot in the world
			// that the best run reached.
			transform.position = new Vector3( 0.0f, 1.2f ,Globals.HighScore+44);
			gameObject.GetComponent<SpriteText>().Text = "Highscore : " + Globals.HighScore;
		}
		else
			gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
