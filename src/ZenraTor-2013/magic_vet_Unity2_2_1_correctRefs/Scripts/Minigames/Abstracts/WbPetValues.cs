// Pet value a pet minigame raises (WbMgPetMaster.increasePetValueType).
public enum WbPetValues
{
	Hunger = 0,
	Hygiene = 1,
	Sympathy = 2,
	PlayValue = 3
}
