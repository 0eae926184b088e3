using UnityEngine;

/// <summary>
/// Script for the mouseOverPetHead.
/// </summary>
/// <see cref="WbBaseBehaviour"/>
public class WbMgMouseOverPetHead : WbBaseBehaviour {
	#region Attributes
	//Attributes

	/// <summary>
	/// PetHead's parent object - the PetSponge itself.
	/// </summary>
    private WbMgCleanBig parentObject;
	#endregion

	#region non_functional_methods

	/// <summary>
	/// Collider function between the particles and the face.
	/// </summary>
    public void OnParticleCollision()
    {
        // Every particle hit on the head calls playAni, so SetParentObject must run first or
        // parentObject is null.
        parentObject.playAni();
    }
	#endregion

	#region getter_setter
	
	/// <summary>
	/// Sets the parent gameobject of this class.
	/// </summary>
	/// <param name='parent'>
	/// Parent gameobject.
	/// </param>
    public void SetParentObject(WbMgCleanBig parent)
    {
        parentObject = parent;
    }
	#endregion
}
