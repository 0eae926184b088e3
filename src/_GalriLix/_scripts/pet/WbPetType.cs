/// <summary>
/// Die Tierarten. Cat..Rabbit (0..5) sind Array-Indizes (z.B. WbAilmentProvider.xmlAilmentData), INVALID liegt ausserhalb.
/// </summary>
public enum WbPetType
{
	Cat = 0,
	Dog = 1,
	Foal = 2,
	Horse = 3,
	Pig = 4,
	Rabbit = 5,
	INVALID
}
