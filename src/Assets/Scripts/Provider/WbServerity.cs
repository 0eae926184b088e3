/// <summary>
/// Schwierigkeitsgrad, nach dem WbBalanceDataProvider die Balancingwerte liefert.
/// </summary>
public enum WbServerity
{
	Easy,
	Medium,
	Hard
}
