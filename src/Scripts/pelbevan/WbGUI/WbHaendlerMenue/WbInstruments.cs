/// <summary>
/// The 15 diagnosis instruments, in the index order of the instrument style arrays
/// </summary>
public enum WbInstruments
{
	LUPE,
	HANDSCHUHE,
	STETHOSKOP,
	ROENTGEN,
	THERMOMETER,
	WAAGE,
	MIKROSKOP,
	OTOSKOP,
	SPRITZE,
	PETRISCHALE,
	ULTRASCHALL,
	IRKAMERA,
	HUFZANGE,
	ENDOSKOP,
	MAULGATTER
}
