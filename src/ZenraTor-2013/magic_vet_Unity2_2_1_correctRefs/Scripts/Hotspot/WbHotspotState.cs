// Pointer state of a diagnosis hotspot collider.
public enum WbHotspotState
{
	/// <summary>
	/// Underlying values follow the declared order: Enter 0, Over 1, Exit 2.
	/// </summary>
	Enter,
	Over,
	Exit
}
