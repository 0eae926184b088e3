/// <summary>
/// What a click on a WbClickableGameObject starts: an action scene or a GUI state
/// </summary>
public enum WbClickableGameObjectType
{
	action,
	setGuiState
}
