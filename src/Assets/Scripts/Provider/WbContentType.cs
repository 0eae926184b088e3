/// <summary>
/// Kategorie eines Contentobjekts (aus den Kategorie-Tags der Content-XML).
/// </summary>
public enum WbContentType
{
	HouseObject,
	Instrument,
	Book,
	Feed,
	Keeper,
	Pen,
	Toy,
	GardenObject,
	Scl,
	Bcl
}
