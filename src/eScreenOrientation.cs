/// <summary>
/// Two screen orientations: Portrait is 0 and Landscape is 1.
/// </summary>
public enum eScreenOrientation
{
	Portrait,
	Landscape
}
