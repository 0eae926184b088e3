/// <summary>
/// Four body values, HoseShirt, Kittel, Schlafanzug and RockBluse, implicitly numbered zero to
/// three.
/// </summary>
public enum WbVetBody
{
    HoseShirt,
    Kittel,
    Schlafanzug,
    RockBluse
}
