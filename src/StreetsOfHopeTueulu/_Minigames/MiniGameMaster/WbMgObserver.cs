/// <summary>
/// Gets told by WbMgMaster whenever a minigame has been played to its end
/// </summary>
public interface WbMgObserver
{
	void minigamePlayed(WbMgType mgType);
}
