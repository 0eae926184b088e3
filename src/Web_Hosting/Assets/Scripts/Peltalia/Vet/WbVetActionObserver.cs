/// <summary>
/// Implementers get actionPlayed calls carrying the WbVetActionType that was played.
/// </summary>
public interface WbVetActionObserver
{
    void actionPlayed(WbVetActionType actionType);
}
