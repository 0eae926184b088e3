// Extension stage of a pen: A (Base), B (Extension1), C (Extension2).
public enum WbPenExtension
{
	Base = 0,
	Extension1 = 1,
	Extension2 = 2
}
