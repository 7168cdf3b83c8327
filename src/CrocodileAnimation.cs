/*
 * Starts the default animation after a random delay of 0.1 to 0.75 seconds, so copies start out of
 * step.
 */
using UnityEngine;

public class CrocodileAnimation : MonoBehaviour {
    private void Start() {
        Invoke("PlayAnimation", Random.Range(0.1f, 0.75f));
    }

    private void PlayAnimation() {
        animation.Play();
    }

    private void Update() {
    }
}
