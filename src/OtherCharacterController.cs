/*
 * Drives another player's character. LoadCharacter puts a model under the "Character" child, and
 * UpdatePosition plays the jump animations while a physics force launches the character forward;
 * landing snaps z to a whole number. After each landing, Update raycasts down until it finds a
 * platform and records that spot, which RevivedPlayer restores after ActivateDeath has hidden the
 * object and spawned a soul effect.
 */
using UnityEngine;
using System;
using System.Collections;

public class OtherCharacterController : MonoBehaviour {

	Animation myAnimations;

	float speed = 3;

	Transform myTransform;
	Transform charTransform;
	GameController gameCtrl;

	Vector3 lastPosition = Vector3.zero;
	bool m_bCheckForCollision = false;

	void Awake() {
		charTransform = transform.Find("Character");
		m_bCheckForCollision = false;
	}

	void Start () {
		myTransform = transform;
		gameCtrl = GameObject.Find("UI").GetComponent<GameController>();
		lastPosition = myTransform.position;
	}
	
	/// <summary>
	/// The name must match a prefab under Resources/Characters whose Animation has an "idle" clip;
	/// shadow receiving is turned off on direct children only.
	/// </summary>
	public void LoadCharacter(string characterName) {
		GameObject myCharacter = (GameObject)Instantiate(Resources.Load("Characters/" + characterName));
		myCharacter.transform.parent = charTransform;
		myCharacter.transform.localPosition = Vector3.zero;
		myCharacter.transform.localScale = Vector3.one;
		myAnimations = myCharacter.GetComponent<Animation>();
		myAnimations.Play("idle");

		for(int i = 0; i < myCharacter.transform.childCount; ++i) {
			if (myCharacter.transform.GetChild(i).renderer) {
				myCharacter.transform.GetChild(i).renderer.receiveShadows = false;
			}
		}
	}

	public void ActivateDeath() {
		Vector3 position = charTransform.position;
		// The position is read before deactivating so the soul appears where the model stood; the
		// soul is destroyed after 3.5 seconds.
		gameObject.SetActive(false);
		GameObject soul = Instantiate(Resources.Load("prefabs/Soul"), position, Quaternion.identity) as GameObject;
		soul.GetComponent<Animation>().Play("SoulEscape");
		Destroy(soul, 3.5f);
	}

	public void RevivedPlayer() {
		gameObject.SetActive(true);
		myTransform.position = lastPosition;
	}

	public void UpdatePosition(float speed) {
		StartCoroutine("PlayAnimation");
		// The speed argument hides the field of the same name and becomes the forward (z) force;
		// the upward force is fixed at 200.
		rigidbody.AddForce(new Vector3(0, 200, speed));
	}

	public void RemoveCharacter() {
		Destroy(gameObject);
	}

	IEnumerator PlayAnimation() {
		myAnimations.Play("anticipate");
		yield return new WaitForSeconds(myAnimations["anticipate"].length);
		myAnimations.Play("takeoff");
		yield return new WaitForSeconds(myAnimations["takeoff"].length);
	}

	void OnCollisionEnter(Collision collision) {
		rigidbody.velocity = Vector3.zero;
		Vector3 position = this.myTransform.position;
		// Convert.ToInt32 rounds to the nearest integer, with halves going to the even number, so
		// a z of 4.6 becomes 5 and 2.5 becomes 2.
		position.z = Convert.ToInt32(position.z);
		this.myTransform.position = position;
		if(myAnimations != null)
			myAnimations.Play("landing");
		m_bCheckForCollision = true;
	}

	void Update() {
		RaycastHit hit;
		if(m_bCheckForCollision) {
			// Only a platform within 100 units below counts; until one is hit, the check repeats
			// every frame.
			if (Physics.Raycast(myTransform.position, -Vector3.up, out hit, 100)) {
				if(hit.transform.tag == "platform"){
					lastPosition = myTransform.position;
					m_bCheckForCollision = false;
				}
			}
		}
	}
}
