using UnityEngine;

/// <summary>
/// Switches the directional light on this object between hard shadows and none, following
/// Globals.ShadowSetting at start and on each "ShadowSetting" notification.
/// </summary>
public class Shadow : MonoBehaviour
{
	Light m_directionalLight;

	// Use this for initialization
	void Awake () 
	{
		// The Light must sit on this same object; otherwise the shadow methods have nothing to
		// set.
		m_directionalLight = gameObject.GetComponent<Light>();

		// we will listen this notification when we need to change the shadow settings
		NotificationCenter.Instance.AddObserver(this,"ShadowSetting");
	}
	
	void Start () 
	{
		ShadowSetting();
	} // Start()

	/// <summary>
	/// Shadows the setting() 
	/// setting the enable or disable the shadows
	/// </summary>
	void ShadowSetting()
	{
		if(Globals.ShadowSetting == eToggle.DISABLED)
		{
			DisableShadow();
		}
		else
		{
			EnableShadow();
		}
	} // ShadowSetting()

	/// <summary>
	/// Enables the shadow()
	/// enable the shadow
	/// </summary>
	void EnableShadow()
	{
		m_directionalLight.shadows = LightShadows.Hard;
	} // EnableShadow()

	/// <summary>
	/// Disables the shadow()
	/// disable the shadow
	/// </summary>
	void DisableShadow()
	{
		m_directionalLight.shadows = LightShadows.None;
	} // DisableShadow()
} // class Shadow
