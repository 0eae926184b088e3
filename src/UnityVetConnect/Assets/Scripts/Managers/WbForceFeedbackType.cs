/// <summary>
/// Rumble-Muster der WiiMote; der Wert ist der Index in WbWiiInputProvider.rumbleDefinitions (0..9).
/// </summary>
public enum WbForceFeedbackType
{
	StandartRumble,
	ShortRumble,
	StrongRumble,
	ButtonRumble,
	CatBeforeJumpRumble,
	FoalFaultRumble,
	HorseRiverRumble
}
