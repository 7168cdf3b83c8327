/// <summary>
/// DISABLED must stay 0: SettingScreen reads the settings with Convert.ToBoolean.
/// </summary>
public enum eToggle
{
	DISABLED = 0,
	ENABLED = 1
}
