/// <summary>
/// Five block tiers, numbered 0 for Beginner up to 4 for SuperHard.
/// </summary>
public enum eBlockType
{
	Beginner,
	Easy,
	Medium,
	Hard,
	SuperHard
}
