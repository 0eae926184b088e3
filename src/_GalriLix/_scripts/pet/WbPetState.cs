/// <summary>
/// Zustand eines Tieres (wird als int im Spielstand gespeichert).
/// </summary>
public enum WbPetState
{
	Idle,
	Awake,
	Sleeping,
	Deliver,
	PickUp,
	Therapy,
	Death
}
