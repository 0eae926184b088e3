/// <summary>
/// Verfuegbarkeit eines Contentobjekts. Bought ist 0 (WbInstrumenteScreen vergleicht mit 0);
/// AlreadyBought, Owned und Completed sind andere Namen fuer Bought.
/// </summary>
public enum WbContentAvailability
{
	Bought = 0,
	Available,
	Blocked,
	NoMoney,
	NotAvailable,
	AlreadyBought = Bought,
	Owned = Bought,
	Completed = Bought
}
