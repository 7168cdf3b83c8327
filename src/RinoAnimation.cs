/*
 * Gives each rhino a random uniform scale between minSize and maxSize and starts its default
 * animation after a delay of 0.1 to 0.75 seconds, so copies do not all start together.
 */
using UnityEngine;

public class RinoAnimation : MonoBehaviour {

	public float minSize = 0.8f;
	public float maxSize = 1.3f;
	
	void Start () {
		float size = Random.Range(minSize, maxSize);
		transform.localScale = new Vector3(size, size, size);
		Invoke("PlayAnimation", Random.Range(0.1f, 0.75f));
	}
	
	void PlayAnimation()
	{
		animation.Play();
	}

	// Update is called once per frame
	void Update () {
	}
}
