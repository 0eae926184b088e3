/// <summary>
/// Four explicitly numbered steps for eating: Arrange, SitDown, Eat, then StandUp.
/// </summary>
public enum WbVetActionEatState
{
    Arrange = 0,
    SitDown = 1,
    Eat = 2,
    StandUp = 3
}
