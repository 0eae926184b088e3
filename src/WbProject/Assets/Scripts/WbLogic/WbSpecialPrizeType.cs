/// <summary>
/// Special prizes, in the index order of WbPokale.specialPrizes
/// </summary>
public enum WbSpecialPrizeType
{
	allDayCloth,
	sportCloth,
	sleepCloth,
	hairStyle,
	hairColor
}
