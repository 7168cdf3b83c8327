/*
 * Cycles a crocodile jaw on a timer: OpenMouth and CloseMouth reschedule each other with Invoke,
 * staying open 1.5 seconds and shut 4. A player entering the trigger while it is open triggers
 * game over. A player entering while it is shut sets playerIsThere, so the next opening is skipped
 * until the player leaves.
 */
using UnityEngine;

public class Crocodile : MonoBehaviour {
	
	public Transform mouth;
	public AudioClip sound1;
	public AudioClip sound2;
	public bool playerIsThere = false;
	public bool mouthOpened = false;
	private Transform shadow;
	private MyCharacterController myCharacterController;
	private Transform playerCharacter;
	public ParticleSystem rippleVFX;
	
	// Use this for initialization
	void Start () {
		myCharacterController = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();
		mouth = transform.Find("CrocodileMouthArt/Crocodile_upper_part");
		shadow = transform.Find("Shadow");
		OpenMouth();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OpenMouth () {
		if(!playerIsThere){
			mouth.localEulerAngles = new Vector3(mouth.localEulerAngles.x, mouth.localEulerAngles.y, -90f);
			shadow.localScale = new Vector3(3f, 1.15f, 1f);
			shadow.localPosition = new Vector3(-1.3f, 0f, 0f);
			mouthOpened = true;	
		}
		// This is scheduled even when the opening was skipped, so the cycle keeps running.
		Invoke("CloseMouth",1.5f);
	}
	
	void CloseMouth () {
		if(mouthOpened){
			mouth.localEulerAngles = new Vector3(mouth.localEulerAngles.x, mouth.localEulerAngles.y, 0f);
			shadow.localScale = new Vector3(1.15f, 1.15f, 0f);
			shadow.localPosition = new Vector3(-0.5f, 0f, 0f);
			mouthOpened = false;
		}
		Invoke ("OpenMouth",4f);
	}
	
	void OnTriggerEnter(Collider coll){
		// The integer Range excludes its maximum, so rand is 0 or 1 and each clip plays about half
		// the time.
		int rand = Random.Range(0,2);
		if(rand == 1){
			audio.PlayOneShot(sound1);
		} else {
			audio.PlayOneShot(sound2);
		}
		
		if(coll.transform.tag == "Player" && mouthOpened){
			myCharacterController.GameOver("crocodile", null);
			playerIsThere = false;
			// This resets the jaw and shadow like CloseMouth but leaves mouthOpened true, so the
			// pending CloseMouth still runs its branch.
			mouth.localEulerAngles = new Vector3(mouth.localEulerAngles.x, mouth.localEulerAngles.y, 0f);
			shadow.localScale = new Vector3(1.15f, 1.15f, 0f);
			shadow.localPosition = new Vector3(-0.5f, 0f, 0f);
		} else if(coll.transform.tag == "Player" && !mouthOpened){
			playerIsThere = true;
			animation.Play("CrocodileGoDown");
		}
	}
	
	void OnTriggerExit(Collider other){
		playerIsThere = false;
	}
}
