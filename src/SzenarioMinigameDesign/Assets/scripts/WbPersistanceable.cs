/// <summary>
/// Ein Objekt, dessen Zustand im Spielstand gespeichert wird (WbGameObjectManager.saveGameInXmlString).
/// </summary>
public interface WbPersistanceable
{
	WbObjectState getState();
}
