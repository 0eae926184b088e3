using UnityEngine;

/// \brief Collider on a hoof of the horse (minigame PlayHorse01): hoof beat sound on the ground, splash and water particles in the stream.
public class WbMgFootCollider : WbBaseBehaviour
{
	private WbMgPlayHorse01 parentObject;

	public void SetParentObject(WbMgPlayHorse01 parent)
	{
		parentObject = parent;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Mg_PlayHorse01_StreamCollider")
		{
			parentObject.splashWaterSound();
			particleEmitter.emit = true;
		}
		else if (other.gameObject.name == "Mg_PlayHorse01_GroundCollider")
		{
			parentObject.hitGroundSound();
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Mg_PlayHorse01_StreamCollider")
		{
			particleEmitter.emit = false;
		}
	}
}
