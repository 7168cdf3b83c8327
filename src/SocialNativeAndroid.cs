/*
 * Shares a texture through an Android share intent, using a fixed title and package and a message
 * that includes the stored high score.
 */
using UnityEngine;

public class SocialNativeAndroid : MonoBehaviour
{
	//--------------------------------------
	//  Public Methods
	//--------------------------------------
	public void PostScreenShot(Texture2D tex)
	{
		string title = "Mad Hop";
		string message = "Play #MadHopGame . My Top is " + Globals.HighScore +". AppStore: https://links.example/ios  GooglePlay: https://links.example/android";
		string package = "com.privalor.madhop";
		AndroidSocialGate.StartShareIntent(title, message, tex, package);

	}
}
