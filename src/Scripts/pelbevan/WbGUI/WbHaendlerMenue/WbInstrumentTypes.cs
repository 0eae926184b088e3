/// <summary>
/// Quality tier of an instrument
/// </summary>
public enum WbInstrumentTypes
{
	BASIC,
	PREMIUM
}
