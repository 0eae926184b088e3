/*
 * Counts the triggers a knoll receives. Each one rumbles the controller and lowers the Y scale by
 * 0.3, so the scale goes 1 → 0.7 → 0.4. The third hit collapses the knoll and reports it with the
 * first 17 characters of its name removed, for example "Mg_MgPlayRabbit2_knoll4" becomes the key
 * "knoll4". reset restores the scale and the count for a new round.
 */
using UnityEngine;


public class WbMgShovelHitKnoll:WbBaseBehaviour
{

    //****** vars para ******
    public WbMgShovelHitKnoll() { } //Constructor
    private int hitCount = 0;

    private WbMgPlayRabbit02 parentObject;
    //****** end ******

    //****** methods met ******

    //OnTriggerEnter()
    public void OnTriggerEnter()
    {
		hitCount = hitCount + 1;

		WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.ShortRumble);
        
        transform.localScale -= new Vector3 (0,0.3F,0);
		if(hitCount == 3){
			transform.localScale = new Vector3 (0,0,0);
			parentObject.deleteKnoll(transform.name.Substring(17, transform.name.Length-17));
		}
    }
	
	public void SetParentObject(WbMgPlayRabbit02 parent)
    {
        parentObject = parent;
    }
	public void reset()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        hitCount = 0;
    }

    //******met end******
}
