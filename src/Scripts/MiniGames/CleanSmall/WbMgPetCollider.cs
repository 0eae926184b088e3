/// <summary>
/// Forwards each particle collision to the parent mini-game's playAni(); SetParentObject must be
/// called first.
/// </summary>
public class WbMgPetCollider : WbBaseBehaviour {

	private WbMgCleanSmall parentObject;

	public void OnParticleCollision () {
        this.parentObject.playAni();
	}

	public void SetParentObject(WbMgCleanSmall parent) {
		this.parentObject = parent;
	}
}
