using UnityEngine;

public class RhinoDeath : MonoBehaviour {

	public string deathName;
	MyCharacterController myCharacterController;

	public Transform pocupine_body;

	// Use this for initialization
	void Start () {
		// Needs a GameObject named MyCharacter with a MyCharacterController when Start runs.
		myCharacterController = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider collision) {
		if(collision.transform.tag == "Player")
		{
			// This object's own transform is passed as the source of the death.
			myCharacterController.GameOver(deathName, transform);
		}
	}
}
