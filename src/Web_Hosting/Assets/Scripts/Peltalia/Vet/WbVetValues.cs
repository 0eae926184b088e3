/// <summary>
/// Four values with fixed numbers: Hunger 0, Fitness 1, Sport 2, Freizeit 3.
/// </summary>
public enum WbVetValues
{
    Hunger = 0,
    Fitness = 1,
    Sport = 2,
    Freizeit = 3
}
