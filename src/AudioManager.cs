/*
 * Collects the AudioSource on each named child of this object into a static dictionary keyed by
 * that name. Any code can then play a sound through the static Play call without holding a
 * reference to this component. Playback is skipped while the sound-effects setting is not enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour 
{
	public static Dictionary<string, AudioSource> audioList = new Dictionary<string, AudioSource>();

	void Start () 
	{
		// Clearing first lets a later instance run Start again without Add throwing on keys left
		// in the static dictionary by an earlier one.
		audioList.Clear();
		// Each child must exist under exactly this name and carry an AudioSource, or Start fails.
		audioList.Add ("buttonclick", transform.Find ("buttonclick").GetComponent<AudioSource>());
		audioList.Add ("watersplash", transform.Find ("watersplash").GetComponent<AudioSource>());
		audioList.Add ("jump", transform.Find ("jump").GetComponent<AudioSource>());
		audioList.Add ("jump_long", transform.Find ("jump_long").GetComponent<AudioSource>());
		audioList.Add ("highscore_win", transform.Find ("highscore_win").GetComponent<AudioSource>());
		audioList.Add ("coin_collect", transform.Find ("coin_collect").GetComponent<AudioSource>());
		audioList.Add ("elephant", transform.Find ("elephant").GetComponent<AudioSource>());
		audioList.Add ("death", transform.Find ("death").GetComponent<AudioSource>());
		audioList.Add ("sharkbite", transform.Find ("sharkbite").GetComponent<AudioSource>());
		audioList.Add ("rhinos_stomp", transform.Find ("rhinos_stomp").GetComponent<AudioSource>());
		audioList.Add ("falldown", transform.Find ("falldown").GetComponent<AudioSource>());
		audioList.Add ("cargohit", transform.Find ("cargohit").GetComponent<AudioSource>());
		audioList.Add ("pitfall", transform.Find ("pitfall").GetComponent<AudioSource>());
		audioList.Add ("porcupinebite", transform.Find ("porcupinebite").GetComponent<AudioSource>());
		audioList.Add ("crocodilebite", transform.Find ("crocodilebite").GetComponent<AudioSource>());
	}

	void Update () 
	{
	}

	/// <summary>
	/// The name must be one of the keys added in Start. An unknown name, or a call before Start has
	/// run, makes the indexer throw KeyNotFoundException.
	/// </summary>
	public static void Play(string audio)
	{
		if(Globals.SFXSetting == eToggle.ENABLED)
			audioList[audio].Play();
	}
}
