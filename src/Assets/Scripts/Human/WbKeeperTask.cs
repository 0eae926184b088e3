// Keeper tasks; 0..11 are saved as ints (WbKeeper ACTIVETASK/TASK), Unspecified lies outside.
public enum WbKeeperTask
{
	CatPen = 0,
	DogPen = 1,
	RabbitPen = 2,
	PigPen = 3,
	HorseFoalPen = 4,
	Petting = 5,
	Cleaning = 6,
	Feeding = 7,
	Playing = 8,
	DoNothing = 9,
	Sleeping = 10,
	NotHired = 11,
	Unspecified = 12
}
