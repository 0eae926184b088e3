/// <summary>
/// Four hair choices, Bun, Long, PonyTail and Short, implicitly numbered zero to three.
/// </summary>
public enum WbVetHair
{
    Bun,
    Long,
    PonyTail,
    Short
}
