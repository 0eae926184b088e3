// State of a hotspot on the diagnosis mini map.
public enum WbHotspotMiniMapState
{
    /// <summary>
    /// Underlying values follow the declared order: disabled 0, possible 1, finish 2.
    /// </summary>
    disabled,
    possible,
    finish
}
