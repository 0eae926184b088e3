/// <summary>
/// Grade of a trophy; saved as int, None = 0
/// </summary>
public enum WbPokalType
{
	None,
	Bronze,
	Silver,
	Gold
}
