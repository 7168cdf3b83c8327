/*
 * Lowers an elephant to the ground and plays its landing animation once. It ends the game when the
 * player touches it.
 */
using UnityEngine;

public class Elephant : MonoBehaviour {
    private Transform myTrans;
    public float speed;
    private bool hitGround;
    private bool moveDown;
    private MyCharacterController myCharacterController;

    private void Start() {
        myCharacterController = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();

        myTrans = transform;

        moveDown = true;

        AudioManager.Play("elephant");
    }

    private void Update() {
        if (moveDown) {
            // Moves straight down toward y = 1.2, at most speed units per second.
            myTrans.position = Vector3.MoveTowards(transform.position, new Vector3(myTrans.position.x, 1.2f, myTrans.position.z), speed * Time.deltaTime);

            // The check at 1.3 starts the animation just before the elephant reaches 1.2;
            // hitGround stops it playing again.
            if (myTrans.position.y <= 1.3f && !hitGround) {
                hitGround = true;

                animation.Play();
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            // Turning off the collider first means GameOver fires only on the first contact.
            collider.enabled = false;
            myCharacterController.GameOver("elephant", null);
        }
    }
}
