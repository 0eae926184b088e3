/*
 * Base for mini-games that use the vet: setup saves its idle02, walk01 and run01 clips and adds
 * the game's extra clips on layer 0. Restore removes the extras, puts the saved clips back under
 * their names and plays idle02, and increaseAttributes raises one vet attribute.
 */
using UnityEngine;

public abstract class WbMgVetMaster : WbMgMaster {


	protected WbVet currentVet;
	protected AnimationClip oldRunClip;

	public WbVetValues increaseVetValueType;
	public float increaseAttributeValue = 0.75f;

	protected override void sceneSetup() {
		base.sceneSetup();
		
		this.currentVet = WbVet.getInstance();
		
		// Read before AddClip, since an added clip sharing one of these names replaces it.
		this.oldIdleClip= currentVet.animation["idle02"].clip;
		this.oldWalkClip = currentVet.animation["walk01"].clip;
		this.oldRunClip = currentVet.animation["run01"].clip;
		
		for(int i = 0 ; i < addedClips.Length ; i++) {
			currentVet.animation.AddClip(addedClips[i],addedClips[i].name);
			currentVet.animation[addedClips[i].name].layer = 0;
		}
	}
	
	protected override void sceneRestore() {
		base.sceneRestore();

		currentVet.animation.Stop();
		
		for(int i = 0 ; i < addedClips.Length ; i++) {
			currentVet.animation.RemoveClip(addedClips[i].name);
		}
		
		
		// Removing and re-adding brings back the saved clips even if the game replaced them.
		currentVet.animation.RemoveClip("idle02");
		currentVet.animation.RemoveClip("walk01");
		currentVet.animation.RemoveClip("run01");

		currentVet.animation.AddClip(oldIdleClip,"idle02");
		currentVet.animation.AddClip(oldWalkClip,"walk01");
		currentVet.animation.AddClip(oldRunClip,"run01");
		currentVet.animation.Play("idle02");
	}

	/// <summary>
	/// Adds increaseAttributeValue (0.75 by default) to the attribute picked by
	/// increaseVetValueType; Hunger raises energy, and other values change nothing.
	/// </summary>
	protected override void increaseAttributes() {
		switch(increaseVetValueType) {
		case WbVetValues.Hunger :
			currentVet.setEnergy(currentVet.getEnergy()+increaseAttributeValue);
			break;
		case WbVetValues.Fitness :
			currentVet.setFitness(currentVet.getFitness()+increaseAttributeValue);
			break;
		case WbVetValues.Sport :
			currentVet.setSport(currentVet.getSport()+increaseAttributeValue);
			break;
		case WbVetValues.Freizeit :
			currentVet.setFreeTime(currentVet.getFreeTime()+increaseAttributeValue);
			break;
		}
	}

}
