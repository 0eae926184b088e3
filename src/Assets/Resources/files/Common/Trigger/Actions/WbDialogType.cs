/// <summary>
/// Which dialog WbActShowDialog builds; saved as int (DIALOG_TYPE)
/// </summary>
public enum WbDialogType
{
	Start,
	Abort,
	Disclaim,
	DiagSuccessAmbulant,
	DiagSuccessStationay,
	PickUpSuccess,
	PickUpSad
}
