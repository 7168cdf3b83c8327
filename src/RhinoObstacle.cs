/*
 * Repeating rhino charge. The platform child shakes, and one second later the rhinos run left or
 * right with even odds. The shake stops three seconds after that, and the next cycle is scheduled
 * after a random delay between minTime and maxTime.
 */
using UnityEngine;

public class RhinoObstacle : MonoBehaviour {

	public float minTime;
	public float maxTime;
	bool left;
	bool isBlinking;
	
	public GameObject rhinosPlatforms;

	// Use this for initialization
	void Start () {
		rhinosPlatforms = transform.Find("EnvironmentObjsRhinos").gameObject;
		StartCoroutine("BlinkPlatform");
	}
	
	void BlinkPlatform() {
		rhinosPlatforms.animation.Play("RhinosPlatformShake");
		Invoke("PlayAnimation", 1);
	}

	void PlayAnimation() {

		int randomizeDirection = Random.Range(0, 2);
		
		if(randomizeDirection == 0)
		{left = true;}
		else{left = false;}

		if(left)
		{
			animation.Play("RhinosLeft");
		}
		else
		{
			animation.Play("RhinosRight");
		}

		Invoke("Stopshaking", 3);
		Invoke("BlinkPlatform", Random.Range(minTime, maxTime));
	}

	void Stopshaking() {
		rhinosPlatforms.animation.Stop("RhinosPlatformShake");
	}

	// Update is called once per frame
	void Update () {
	}
}
