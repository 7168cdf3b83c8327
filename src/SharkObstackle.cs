/*
 * Runs a repeating water-obstacle loop. Ripples start after a random 0.5 to 2 seconds, the
 * WaterObstacle animation plays half a second later, and the next ripple is scheduled between
 * minTime and maxTime after that.
 */
using UnityEngine;

public class SharkObstackle : MonoBehaviour
{
	
	public float minTime;
	public float maxTime;
	public ParticleSystem waterSplashVFX;
	public ParticleSystem rippleVFX;
	
	
	Transform myTrans;
	
	public AudioClip gettingIntoWater;
	public AudioClip gettingOutofWater;

	// Use this for initialization
	void Start ()
	{
		// This replaces any rippleVFX set in the Inspector with the particle system on the
		// RippleVFX child.
		rippleVFX = transform.FindChild("RippleVFX").GetComponent<ParticleSystem>();
		Invoke ("StartRipples", UnityEngine.Random.Range(0.5f, 2f));
	}
	
	
	
	void  StartRipples ()
	{
		rippleVFX.Play();
		Invoke("WaterObstacleAnimation", 0.5f);
	}
	
	void WaterObstacleAnimation ()
	{
		animation.Play("WaterObstacle");
		Invoke("StartRipples", UnityEngine.Random.Range(minTime, maxTime));
	}
	
	void PlayWaterSplashVFX ()
	{
		rippleVFX.Stop();
		waterSplashVFX.Play ();
		audio.PlayOneShot(gettingIntoWater);
	}
	
	void SharkGettingOutOfWater ()
	{
		audio.PlayOneShot(gettingOutofWater);
	}
	// Update is called once per frame
	void Update ()
	{	
		
	}
}
