/// <summary>
/// Chooses And or Or, implicitly numbered zero and one, as the combination.
/// </summary>
public enum WbTriggerLogicCombination
{
	And,
	Or
}
