/// <summary>
/// Ein Objekt, dessen Zustand aus einem Spielstand gesetzt wird (WbGameObjectManager.loadGameFromXmlString).
/// </summary>
public interface WbStateable
{
	void setState(WbObjectState stateObject);
}
