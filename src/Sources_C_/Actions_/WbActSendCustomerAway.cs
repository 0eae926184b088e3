using UnityEngine;

/// <summary>
/// Has no parameters, so nothing is read from the xml file.
/// </summary>
public class WbActSendCustomerAway : WbTriggerAction {

    // standard constructor
    public WbActSendCustomerAway() {
    }

    // start the action
    public override void startAction() {
        // With no current customer nothing happens, but the action still finishes on execute.
        if (WbGameLogicManager.getInstance().getCurrentCustomer() != null) {
            WbGameLogicManager.getInstance().getCurrentCustomer().setCustomerState(WbCustomerState.GoOut);
        }
    }

    // execute the action
    public override void executeAction() {
        // the action is finished, so set the flag
        WbGameLogicManager.getInstance().actionfinished();
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.SendCustomerAway;
    }
}
