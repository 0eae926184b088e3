/// <summary>
/// Sounds of the minigame FeedVet: indices into its audioController (0-2 are the countdown beep, go and end sound of WbMgMaster).
/// </summary>
public static class WbAudioClips
{
	public const int MgCooking = 3;
	public const int MgCarrots = 4;
	public const int MgChoppingV1 = 5;
	public const int MgsWusch = 6;
	public const int MgClick = 7;
}
