using UnityEngine;

public class GoToSplash : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		
		// The short delay lets this scene finish loading before the splash scene loads.
		Invoke("LoadLevel",0.2f);
	}
	
	void LoadLevel()
	{
		Application.LoadLevel("Splash");
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
