/*
 * Chooses one clip at random on wake, drops the rest from the list, then plays it or fades it out
 * according to the global music setting.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour 
{
	float vol;

	public List<AudioClip> sounds = new List<AudioClip> ();

	bool playFlag;

	bool stopFlag;

	void Awake () 
	{
		vol = audio.volume;

		int val = UnityEngine.Random.Range(0, sounds.Count);

		audio.clip = sounds[val];

		// Walks backwards so RemoveAt never shifts an index still to be visited.
		for(int i=sounds.Count-1;i>=0;i--)
		{
			if(i == val) continue;

			sounds.RemoveAt(i);
		}

		if(Globals.MusicSetting == eToggle.DISABLED)
		{
			Stop();
		}
		else 
		{
			Play();
		}
	}

	void Start()
	{

	}
	
	void Update ()
	{
		if(playFlag)
		{
			audio.volume += Time.deltaTime;

			if(audio.volume >= vol)
			{
				audio.volume = vol;

				playFlag = false;
			}
		}

		if(stopFlag )
		{
			// Fades at one volume unit per second; the source keeps playing silently.
			audio.volume -= Time.deltaTime;

			if(audio.volume <= 0.0f)
			{
				audio.volume = 0.0f;
				stopFlag = false;
			}
		}
	}
	
	public void Play()
	{
		audio.Play ();
		audio.volume = vol;
		playFlag = true;
		stopFlag = false;
	}
	
	public void Stop()
	{
		stopFlag = true;
	}
}
