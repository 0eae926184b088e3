// Direction the health of a pet took in its last time step.
public enum WbHealthTrend
{
    /// <summary>
    /// Underlying values follow the declared order: Increase 0, Constant 1, Decrease 2.
    /// </summary>
    Increase,
    Constant,
    Decrease
}
