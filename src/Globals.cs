/*
 * Holds game-wide static state. The high score, selected character and the music, shadow and
 * sound-effect toggles are exposed as properties backed by PlayerPrefs: each getter rereads the
 * stored value and each setter stores the new one.
 */
using UnityEngine;
using System;

public class Globals
{
	private static string ownCharacters;
	
	static eToggle m_eMusic = eToggle.ENABLED;
	static eToggle m_eSFX = eToggle.ENABLED;
	static eToggle m_eShadow = eToggle.ENABLED;
		
	public static eGameState eGameState = eGameState.Menu;
	public static eGameState eLastGameState = eGameState.Menu;
    /// <summary>
    /// Created once at static initialization, using the screen size at that moment.
    /// </summary>
    public static Texture2D ScreenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
    public static string GoldSymbol = "~";

    public static string AppStoreID = "YOUR_APP_STORE_ID";
    public static string LeaderboardID = "YOUR_LEADERBOARD_ID";
    public static string GooglePlayPackageName = "com.norbezalabs.madhop";
		
	public static string CurrentCharacterFromList;

	private static string selectedCharacter = "charecter_animation";

    private static int highscore = 0;

    public static int HighScore
    {
        get
        {
            highscore = PlayerPrefs.GetInt("HighScore", 0);
            return highscore;
        }
        set
        {
            highscore = value;
            PlayerPrefs.SetInt("HighScore", highscore);

        }
    }

    public static string SelectedCharacter
    {
        get
        {
            selectedCharacter = PlayerPrefs.GetString("SelectedCharacter", "Boy");
            return selectedCharacter;
        }
        // The setter compares against the cached field, which only the getter refreshes; before
        // any read, the field holds its initial value rather than the stored one.
        set
        {
            if (selectedCharacter != value)
            {
                selectedCharacter = value;
                PlayerPrefs.SetString("SelectedCharacter", selectedCharacter);
            }
        }
    }
	
	/// <summary>
	/// The stored string is parsed back with Enum.Parse, which throws if it is not an eToggle name;
	/// when no key is stored, the cached value is used as the default.
	/// </summary>
	public static eToggle MusicSetting
	{
		get
		{
			string str = PlayerPrefs.GetString("Music",m_eMusic.ToString());
			m_eMusic = (eToggle)Enum.Parse(typeof(eToggle),str);
			return m_eMusic;
		}
		set
		{
			m_eMusic = value;
			PlayerPrefs.SetString("Music",m_eMusic.ToString());
		}
	}
	public static eToggle ShadowSetting
	{
		get
		{
			string str = PlayerPrefs.GetString("Shadow",m_eShadow.ToString());
			m_eShadow = (eToggle)Enum.Parse(typeof(eToggle),str);
			return m_eShadow;
		}
		set
		{
			m_eShadow = value;
			PlayerPrefs.SetString("Shadow",m_eShadow.ToString());
		}
	}
	public static eToggle SFXSetting
	{
		get
		{
			string str = PlayerPrefs.GetString("SFX",m_eSFX.ToString());
			m_eSFX = (eToggle)Enum.Parse(typeof(eToggle),str);
			return m_eSFX;
		}
		set
		{
			m_eSFX = value;
			PlayerPrefs.SetString("SFX",m_eSFX.ToString());
		}
	}
	
	public static bool IsGameInMultiplayerMode = false;
}
