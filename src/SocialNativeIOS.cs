using UnityEngine;
using System.Collections;

/// <summary>
/// Shares screenshots through the iOS Native plugin and plays a click sound on successful posts or
/// mail.
/// </summary>
public class SocialNativeIOS : MonoBehaviour
{
	
	void Awake () 
	{
		// Facebook and Twitter results share one success and one failure handler.
		IOSSocialManager.instance.addEventListener("facebook_post_success", OnPostSuccess);
		IOSSocialManager.instance.addEventListener("twitter_post_success", OnPostSuccess);
		
		IOSSocialManager.instance.addEventListener("facebook_post_failed", OnPostFailed);
		IOSSocialManager.instance.addEventListener("twitter_post_failed", OnPostFailed);
		
		IOSSocialManager.instance.OnMailResult += OnMailResult;
	}
	


	public void PostScreenShot(Texture2D tex)
	{
		IOSSocialManager.instance.ShareMedia("Play #MadHopGame . My Top is " + Globals.HighScore +". AppStore: https://links.example/ios  GooglePlay: https://links.example/android", tex);
	}
		
	/// <summary>
	/// Each capture coroutine waits for end of frame so ReadPixels reads the fully rendered frame,
	/// then frees the texture after passing it on.
	/// </summary>
	IEnumerator PostScreenshot() {
		// We should only read the screen buffer after rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 with no mipmaps: one byte per channel with no alpha, so a 1920 x 1080 screen takes
		// about 6.2 MB.
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		// Apply uploads the read pixels so the texture holds them before it is passed on.
		tex.Apply();
		IOSSocialManager.instance.ShareMedia("Some text to share", tex);
		Destroy( tex );
		
	}
	
	IEnumerator PostTwitterScreenshot() {
		// We should only read the screen buffer after rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		tex.Apply();
		IOSSocialManager.instance.TwitterPost("My app ScreehShot", tex);
		Destroy( tex );
		
	}
	IEnumerator PostFBScreenshot() {
		// We should only read the screen buffer after rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		tex.Apply();
		
		IOSSocialManager.instance.FacebookPost("My app ScreehShot", tex);
		
		Destroy( tex );
		
	}
	private void OnPostFailed() {
	}
	
	private void OnPostSuccess() {
		AudioManager.Play ("buttonclick");
	}
	
	private void OnMailResult(ISN_Result result) {
		if (result.IsSucceeded)
			AudioManager.Play ("buttonclick");
		else {
		
		}
	}
}
