// condition_type codes of the mission XML, in the order WbCampaign reads them.
public enum WbConditionType
{
	TimeProceed = 0,
	PetStateChange = 1,
	ObjectBought = 2,
	PickUpPet = 3,
	VetConditionChanged = 4,
	PetHealthChange = 5,
	ReadBook = 6,
	SubmissionState = 7,
	Cleanliness = 8,
	MgPlayed = 9,
	Move = 10,
	Hud = 11,
	VetActionPlayed = 12,
	GUIState = 13,
	PetState = 14
}
