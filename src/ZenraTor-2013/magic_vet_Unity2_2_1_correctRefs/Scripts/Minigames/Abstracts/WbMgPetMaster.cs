/*
 * Moves a pet into a minigame and back again. sceneSetup saves the pet's name, collider radius,
 * pose and idle/walk clips, then repositions the pet and adds the minigame clips. sceneRestore
 * undoes each of these changes, and increaseAttributes applies the reward. sceneSetup must run
 * first, because it sets selectedAnimal, which the other two methods read.
 */
using System;
using UnityEngine;

public abstract class WbMgPetMaster : WbMgMaster
{
	protected GameObject selectedAnimal;
	private String animalName;
	public WbPetValues increasePetValueType;
	protected float increaseAttributeValue = 1.0f;
	
	/// <summary>
	/// Set by sceneSetup when the pet is asleep, so that sceneRestore resumes the sleep animation
	/// and particles instead of idle.
	/// </summary>
	bool wasPetSleeping = false;
	protected bool rigidBodyAdded = false;

	float sphereColliderRadius;
	
	protected WbMgPetMaster ()
	{
	}

    protected override void sceneSetup()
	{
		base.sceneSetup();
				
		selectedAnimal = sourceGameObject.gameObject;
		animalName = selectedAnimal.name;
		selectedAnimal.name="Mg_Pet";
		selectedAnimal.SetActiveRecursively(true);

		sphereColliderRadius = selectedAnimal.GetComponent<SphereCollider>().radius;
		// The near-zero radius lasts only for the minigame; sceneRestore writes the saved radius
		// back.
		selectedAnimal.GetComponent<SphereCollider>().radius = 0.0001f;
		
		Renderer renderer = (Renderer)selectedAnimal.GetComponentInChildren(typeof(Renderer));
		renderer.enabled=true;
		
		// WORKAROUND DELETE RIGIDBODY ON MG PETS
		UnityEngine.Object.Destroy(selectedAnimal.rigidbody);
		
		oldPosition = selectedAnimal.transform.localPosition;
		oldRotation = selectedAnimal.transform.localEulerAngles;
		oldIdleClip = selectedAnimal.animation["idle"].clip;
		oldWalkClip = selectedAnimal.animation["walk"].clip;
		
		selectedAnimal.transform.localPosition= destGamePosition;
		selectedAnimal.transform.localEulerAngles = destGameRotation;
    	selectedAnimal.transform.localScale = new Vector3(1,1,1);

		for (int i=0;i<addedClips.Length;i++) {
      		selectedAnimal.animation.AddClip(addedClips[i], addedClips[i].name);
		}
		
		WbPet wbPet = (WbPet)sourceGameObject;
 		// While the minigame runs, a sleeping pet has its particle emitter stopped and plays idle.
 		if (wbPet.getPetState() == WbPetState.Sleeping) {
 			wasPetSleeping = true;
 			
 			wbPet.getZParticleEmitter().emit = false;
    		selectedAnimal.animation.Play("idle");
    	}
	}

    protected override void sceneRestore()
	{
		base.sceneRestore();

		selectedAnimal.animation.Stop();

		for (int i=0;i<addedClips.Length;i++) {
      		selectedAnimal.animation.RemoveClip(addedClips[i].name);
		}
		
		// Removing idle and walk before re-adding the saved clips undoes any minigame clip that
		// took one of those names.
		selectedAnimal.animation.RemoveClip("idle");
		selectedAnimal.animation.RemoveClip("walk");

      	selectedAnimal.animation.AddClip(oldIdleClip, "idle");		
      	selectedAnimal.animation.AddClip(oldWalkClip, "walk");
		selectedAnimal.name = animalName;		
		
		
		// Readd rigidbody that has been deleted at scene setup
		if(rigidBodyAdded == false)
		{
		// The pet gets back a kinematic body with frozen rotation; this is skipped when
		// rigidBodyAdded is true.
		selectedAnimal.AddComponent("Rigidbody");
		selectedAnimal.rigidbody.freezeRotation = true;
		selectedAnimal.rigidbody.isKinematic = true;
		}
		selectedAnimal.GetComponent<SphereCollider>().radius = sphereColliderRadius;
		
		selectedAnimal.transform.localPosition = oldPosition;
		selectedAnimal.transform.localEulerAngles = oldRotation;
	
		WbPet wbPet = (WbPet)sourceGameObject;
 		if (wasPetSleeping == true) {
 			wbPet.getZParticleEmitter().emit = true;
 			selectedAnimal.animation.CrossFade("sleep");
 		} else {
 			selectedAnimal.animation.CrossFade("idle");
		}
	}
	
	
    protected override void increaseAttributes()
	{
		WbPet wbPet = (WbPet)selectedAnimal.GetComponent(typeof(WbPet));
		
		// The chosen value is raised by increaseAttributeValue and clamped to 0..1, so hunger 0.7
		// plus the default 1.0 gives 1.0. Hygiene raises the cleanness of the pet's pen, not a
		// value on the pet.
		switch(increasePetValueType) {
			case WbPetValues.Hunger: { wbPet.setHunger(Mathf.Clamp01(wbPet.getHunger()+increaseAttributeValue)); break; }
			case WbPetValues.Hygiene: { WbPen.getPen(wbPet.pen).setPenCleanness(Mathf.Clamp01(WbPen.getPen(wbPet.pen).getPenCleanness()+increaseAttributeValue)); break; }
			case WbPetValues.Sympathy: { wbPet.setSympathy(Mathf.Clamp01(wbPet.getSympathy()+increaseAttributeValue)); break; }
			case WbPetValues.PlayValue: { wbPet.setPlayValue(Mathf.Clamp01(wbPet.getPlayValue()+increaseAttributeValue)); break; }
		}
	}

    
    
}
