using UnityEngine;
using System.Collections.Generic;

public class RandomiseMusic : MonoBehaviour {

	public List<AudioClip> sounds = new List<AudioClip>();

	// Use this for initialization
	void Start () {
		Randomise();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Randomise() {
		// The integer max is exclusive, so any clip can be chosen. The list must not be empty.
		audio.clip = sounds[Random.Range(0, sounds.Count)];
		audio.Play();
	}
}
