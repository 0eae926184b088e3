/// <summary>
/// Six steps numbered zero to five, with GoIn, Sleep and StandUp between ChangeCloth1 and
/// ChangeCloth2.
/// </summary>
public enum WbVetActionSleepState
{
    Arrange = 0,
    ChangeCloth1 = 1,
    GoIn = 2,
    Sleep = 3,
    StandUp = 4,
    ChangeCloth2 = 5
}
