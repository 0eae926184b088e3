// The character the player controls; Vet is the default (0).
public enum WbHumanType {
	Vet = 0,
	Keeper = 1
}
