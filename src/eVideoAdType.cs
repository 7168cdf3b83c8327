/// <summary>
/// ReplayScreen draws Random.Range(1, 4) and casts it, so the three networks are 1, 2 and 3.
/// </summary>
public enum eVideoAdType
{
	ChartboostRewardVideoAd = 1,
	Unity = 2,
	Adcolony = 3
}
