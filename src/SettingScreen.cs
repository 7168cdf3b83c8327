/*
 * Settings screen: music, sound-effect and shadow toggles that write to Globals, plus back and
 * credits navigation. Awake reads the saved settings and sets each on/off image to match.
 */
using UnityEngine;
using System;

public class SettingScreen : MonoBehaviour, IMenuScreen {

	private UIButton	m_musicButton, 
						m_sfxButton,
						m_shadowButton,
						m_backButton,
						m_creditButton,
						m_fbLogin;

	private SpriteText m_fbText;

	private GameObject	m_musicOnImage, m_musicOffImage,
						m_sfxOnImage, m_sfxOffImage,
						m_shadowOnImage, m_shadowOffImage;

	private GameController m_gameController;
	private bool m_bIsMusicEnable, m_bIsSFXEnable, m_bIsShadowEnable;
    private MusicManager musicManager;


	void Awake () {
        musicManager = GameObject.Find("music").GetComponent<MusicManager>();
		m_musicButton			= transform.Find("CC/music_button").GetComponent<UIButton>();
		m_musicOnImage			= transform.Find("CC/music_button/music_on").gameObject;
		m_musicOffImage			= transform.Find("CC/music_button/music_off").gameObject;

		m_sfxButton				= transform.Find("CC/sfx").GetComponent<UIButton>();
		m_sfxOnImage			= transform.Find("CC/sfx/sfx_on").gameObject;
		m_sfxOffImage			= transform.Find("CC/sfx/sfx_off").gameObject;

		m_shadowButton			= transform.Find("CC/shadow").GetComponent<UIButton>();
		m_shadowOnImage			= transform.Find("CC/shadow/shadow_on").gameObject;
		m_shadowOffImage		= transform.Find("CC/shadow/shadow_off").gameObject;

		m_backButton			= transform.Find("BL/back_button_bg").GetComponent<UIButton>();
		m_creditButton			= transform.Find("CC/credits").GetComponent<UIButton>();

		m_fbLogin				= transform.Find("CC/fb_login").GetComponent<UIButton>();
		m_fbLogin.SetValueChangedDelegate(FBDelegate);
		m_fbText				= transform.Find("CC/fb_login/text").GetComponent<SpriteText>();

		m_backButton.SetValueChangedDelegate (BackButtonDelegate);
		m_creditButton.SetValueChangedDelegate (CreditButtonDelegate);
		m_musicButton.SetValueChangedDelegate (MusicButtonDelegate);
		m_sfxButton.SetValueChangedDelegate (SFXButtonDelegate);
		m_shadowButton.SetValueChangedDelegate (ShadowButtonDelegate);

		m_gameController = GameObject.Find("UI").GetComponent<GameController>();

		// Convert.ToBoolean treats any nonzero value as true.
		m_bIsMusicEnable = Convert.ToBoolean(Globals.MusicSetting);
		m_bIsSFXEnable = Convert.ToBoolean(Globals.SFXSetting);
		m_bIsShadowEnable = Convert.ToBoolean(Globals.ShadowSetting);

		SetMusic ();
		SetSFX ();
		SetShadow ();

		// The login button is bound but always hidden here.
		m_fbLogin.gameObject.SetActive(false);
	}

	public void GoToBackScreen() {
		BackButtonDelegate (m_backButton);
	}

	void Start () {
	}

	void OnEnable() {

	}

	private void FBDelegate(IUIObject obj) {
	}

	public void SetFB() {
	}

	/// <summary>
	/// Music off stops MusicManager and music on starts it; each also updates the images and
	/// Globals.
	/// </summary>
	private void MusicButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");

		if (m_bIsMusicEnable) {
			m_bIsMusicEnable = false;
			m_musicOnImage.SetActive(false);
			m_musicOffImage.SetActive(true);
			Globals.MusicSetting = eToggle.DISABLED;
			
			// Music stops at once rather than on the next track.
			musicManager.Stop();
		}
		else {
			m_bIsMusicEnable = true;
			m_musicOnImage.SetActive(true);
			m_musicOffImage.SetActive(false);
			Globals.MusicSetting = eToggle.ENABLED;
			musicManager.Play();
		}
	}

	private void SetMusic() {
		if (m_bIsMusicEnable) {
			
			m_musicOnImage.SetActive(true);
			m_musicOffImage.SetActive(false);
		}
		else {
			m_musicOnImage.SetActive(false);
			m_musicOffImage.SetActive(true);
		}
	}

	private void SFXButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");

		if (m_bIsSFXEnable) {
			m_bIsSFXEnable = false;
			m_sfxOnImage.SetActive(false);
			m_sfxOffImage.SetActive(true);
			Globals.SFXSetting = eToggle.DISABLED;
		}
		else {
			m_bIsSFXEnable = true;
			m_sfxOnImage.SetActive(true);
			m_sfxOffImage.SetActive(false);
			Globals.SFXSetting = eToggle.ENABLED;
		}

		// Listeners of "SFXSound" are notified after Globals.SFXSetting changes, so they read the
		// new value.
		NotificationCenter.Instance.PostNotification(this, "SFXSound");
	}

	/// <summary>
	/// Flips the flag, updates the images, stores the setting, then posts "ShadowSetting" for
	/// listeners.
	/// </summary>
	private void ShadowButtonDelegate(IUIObject obj) {
		m_bIsShadowEnable = !m_bIsShadowEnable;
		SetShadow();
		Globals.ShadowSetting = m_bIsShadowEnable ? eToggle.ENABLED : eToggle.DISABLED;

		NotificationCenter.Instance.PostNotification(this, "ShadowSetting");
	}

	private void SetSFX() {
		if (m_bIsSFXEnable) {
			
			m_sfxOnImage.SetActive(true);
			m_sfxOffImage.SetActive(false);
		}
		else {
			m_sfxOnImage.SetActive(false);
			m_sfxOffImage.SetActive(true);
		}
	}

	private void SetShadow() {
		if (m_bIsShadowEnable) {
			
			m_shadowOnImage.SetActive(true);
			m_shadowOffImage.SetActive(false);
		}
		else {
			m_shadowOnImage.SetActive(false);
			m_shadowOffImage.SetActive(true);
		}
	}

	/// <summary>
	/// Returns to the state saved in Globals.eLastGameState, such as the replay screen.
	/// </summary>
	private void BackButtonDelegate(IUIObject Obj) {
		AudioManager.Play ("buttonclick");
		Globals.eGameState = Globals.eLastGameState;
		m_gameController.EnableGameState();
	}

	/// <summary>
	/// eLastGameState is not updated, so it still holds the screen settings was opened from.
	/// </summary>
	private void CreditButtonDelegate(IUIObject obj) {
		AudioManager.Play ("buttonclick");
		Globals.eGameState = eGameState.Credits;
		m_gameController.EnableGameState();
	}
}
