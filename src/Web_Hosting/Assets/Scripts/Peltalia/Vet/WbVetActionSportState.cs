/// <summary>
/// Four steps numbered zero to three, with Run between ChangeCloth1 and ChangeCloth2.
/// </summary>
public enum WbVetActionSportState
{
    Arrange = 0,
    ChangeCloth1 = 1,
    Run = 2,
    ChangeCloth2 = 3
}
