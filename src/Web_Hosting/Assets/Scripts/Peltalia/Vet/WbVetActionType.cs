/// <summary>
/// Four action kinds, VetSleep through VetFreetime, implicitly numbered zero to three.
/// </summary>
public enum WbVetActionType
{
    VetSleep,
    VetEat,
    VetSport,
    VetFreetime,
}
