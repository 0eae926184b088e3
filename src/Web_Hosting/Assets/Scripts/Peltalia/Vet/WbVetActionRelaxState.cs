/// <summary>
/// Four explicitly numbered steps, zero to three, with Relax between SitDown and StandUp.
/// </summary>
public enum WbVetActionRelaxState
{
    Arrange = 0,
    SitDown = 1,
    Relax = 2,
    StandUp = 3
}
