using UnityEngine;

public class EnvironmentalSFX : MonoBehaviour
{
	float vol ;
  	// Use this for initialization
	void Start () {
		// The clip's inspector volume is kept so that re-enabling SFX restores it instead of full
		// volume.
		vol = audio.volume;
		UpdateSFX();
		// The SFXSound method below is called by name when the "SFXSound" notification is posted.
		NotificationCenter.Instance.AddObserver(this,@"SFXSound");
	}
	
	void SFXSound()
	{
		if(Globals.SFXSetting == eToggle.DISABLED)
			audio.volume = 0;
		else
			audio.volume = vol;
	}
	public void UpdateSFX()
	{
		if(Globals.SFXSetting == eToggle.DISABLED)
			audio.volume = 0;
		else
			audio.volume = vol;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
