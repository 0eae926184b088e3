/// <summary>
/// Sound-Indizes der HUD-Karten in WbGuiStateSounds.audioController (wie 6/7 beim Ein-/Ausblenden der Steuerkreuz-Karten).
/// </summary>
public static class WbGuiState
{
	public const int TICKER_MINIMAP_EINBLENDEN = 6;
	public const int TICKER_MINIMAP_AUSBLENDEN = 7;
}
