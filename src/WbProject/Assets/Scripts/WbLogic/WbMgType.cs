/// <summary>
/// Die Minispiele; der Wert ist der Index in WbGamerProfile.mgHighsores und WbPokale.mgSums.
/// </summary>
public enum WbMgType
{
	CleanCat,
	CleanDog,
	CleanFoal,
	CleanHorse,
	CleanPig,
	CleanRabbit,
	FeedCat,
	FeedDog,
	FeedFoal,
	FeedHorse,
	FeedPig,
	FeedRabbit,
	PetCat,
	PetDog,
	PetFoal,
	PetHorse,
	PetPig,
	PetRabbit,
	PlayCat01,
	PlayCat02,
	PlayDog01,
	PlayDog02,
	PlayFoal01,
	PlayFoal02,
	PlayHorse01,
	PlayHorse02,
	PlayPig01,
	PlayPig02,
	PlayRabbit01,
	PlayRabbit02,
	VetEat,
	VetSport,
	VetFreetime
}
