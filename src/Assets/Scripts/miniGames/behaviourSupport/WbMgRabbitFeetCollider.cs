//
// a collider class for the 'rabbit in a hole minigame
// 
// 
// ================================================================================

using UnityEngine;


public class WbMgRabbitFeetCollider:WbBaseBehaviour
{
    //****** vars para ******
    public WbMgRabbitFeetCollider() { } //Constructor

    private bool first = false;
    private WbMgPlayRabbit01 parentObject;
    private string location; //FL = Front Left, BL = Back Left...
    private bool colliding = false;
    //****** end ******

    //****** methods met ******

    //SetParent()
    public void SetParentObject(WbMgPlayRabbit01 parentObject, string location)
    {
        this.parentObject = parentObject;
        this.location = location;
    }
    //OnTriggerEnter()
    public void OnTriggerEnter(Collider other)
    {
        // The first trigger entry after creation is skipped and never reported. After that, one
        // sound is played per contact until OnTriggerExit clears colliding.
        if (first && !colliding)
        {
            //rabbits feets collide with the ground and not with the puzzleSprite
            parentObject.groundColliderSound(location);
            colliding = true;
        }

        // first is never reset, so only that one initial contact is ignored.
        first = true;
    }
    //OnTriggerExit()
    public void OnTriggerExit(Collider other)
    {
        colliding = false;
    }

    //******met end******
}
