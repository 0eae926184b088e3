/// <summary>
/// Ob ein Stream mit der Musik- oder der Effekt-Lautstaerke skaliert wird.
/// </summary>
public enum WbSoundType
{
	Music,
	Fx
}
