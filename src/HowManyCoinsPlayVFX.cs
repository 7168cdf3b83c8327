/*
 * Caches the CoinSplashVFX child's particle system on start; PlayVFX starts it.
 */
using UnityEngine;

public class HowManyCoinsPlayVFX : MonoBehaviour {
	public ParticleSystem coinSplashVFX;
	// Use this for initialization
	void Start () {
		coinSplashVFX = transform.Find("CoinSplashVFX").particleSystem;
	}
	
	private void PlayVFX(){
		coinSplashVFX.Play();
	}
}
