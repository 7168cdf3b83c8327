/*
 * Destroys any object tagged "coin" that enters this trigger.
 */
using UnityEngine;

public class CoinDestroyer : MonoBehaviour {
    private void Start() {
    }

    private void Update() {
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("coin")) {
            Destroy(other.gameObject);
        }
    }
}
