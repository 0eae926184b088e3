/// <summary>
/// Picks between Money, implicitly zero, and Reputation, implicitly one.
/// </summary>
public enum WbVetMoneyOrReputation
{
    Money,
    Reputation
}
