//
// Mouse over rabbit code for the 'snap the rabbit' minigame
// ================================================================================

using UnityEngine;

public class WbMgMouseOverRabbit: WbBaseBehaviour
{
    //****** vars para ******
    public WbMgMouseOverRabbit() { } //Constructor

    private WbMgPlayRabbit02 parentObject;

    //****** end ******

    //****** methods met ******

    //OnMouseOver()
    public void OnMouseOver()
    {
        parentObject.setCursorOverRabbit(true);
    }
    //OnMouseExit()
    public void OnMouseExit()
    {
        parentObject.setCursorOverRabbit(false);
    }
    //SetParent()
    public void SetParentObject(WbMgPlayRabbit02 parent)
    {
        parentObject = parent;
    }

    //******met end******
}
