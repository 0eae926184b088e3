/// <summary>
/// Categories of minigames shown on the score screen
/// </summary>
public enum WbMgCategoryType
{
	Pet,
	Feed,
	Play,
	Clean,
	VetEat,
	VetSport,
	VetFreetime
}
