/*
 * Sets this platform's material texture for a theme, choosing the light or dark variant by
 * lightShade. Accepted names are "green", "snow", "desert" and "city"; any other name is logged
 * and the texture stays as it was.
 */
using UnityEngine;

public class PlatformSelection : MonoBehaviour {

	public bool lightShade;
	
	public Texture green;
	public Texture greenDark;

	public Texture snow;
	public Texture snowDark;
	
	public Texture desert;
	public Texture desertDark;
	
	public Texture city;
	public Texture cityDark;

	void Start () {
	}

	public void SetPlatformTexture(string themeName) {

		if(themeName == "green")
		{
			if(lightShade)
			{
				// renderer.material gives this renderer its own material instance, so the new
				// texture does not reach other platforms that share the material asset.
				renderer.material.mainTexture = green;
			}
			else
			{
				renderer.material.mainTexture = greenDark;
			}
		}
		else if(themeName == "snow")
		{
			if(lightShade)
			{
				renderer.material.mainTexture = snow;
			}
			else
			{
				renderer.material.mainTexture = snowDark;
			}
		}
		else if(themeName == "desert")
			{
			
			if(lightShade)
			{
				renderer.material.mainTexture = desert;
			}
			else
			{
				renderer.material.mainTexture = desertDark;
			}
		}
		
		else if(themeName == "city")
		{
			if(lightShade)
			{
				renderer.material.mainTexture = city;
			}
			else
			{
				renderer.material.mainTexture = cityDark;
			}
		}
		
		else
		{
			Debug.Log ("No Theme Passed to Platform");	
		}
	}
}
