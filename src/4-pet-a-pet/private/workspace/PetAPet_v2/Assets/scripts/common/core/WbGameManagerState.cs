/// <summary>
/// Art des Spiels, das WbGameManager gerade startet bzw. laufen hat.
/// </summary>
public enum WbGameManagerState
{
	SandboxGame,
	Scenario,
	LoadGame
}
