using UnityEngine;

/// <summary>
/// Flashes once at start and finishes on the first execute call, so the flash is not waited for.
/// </summary>
public class WbActFlashObject : WbTriggerAction {

    // object to flash
    private string flashingObject;

    // standard constructor
    public WbActFlashObject() {
    }

    // start the action
    public override void startAction() {
        ((WbClickableGameObject)WbGameObjectManager.getGameObject(flashingObject).GetComponent(typeof(WbClickableGameObject))).flashObject();
    }

    // execute the action
    public override void executeAction() {
        WbGameLogicManager.getInstance().actionfinished();
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "OBJECT":
                flashingObject = value;
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        // A null object name is written as an empty value after "OBJECT#".
        param += "OBJECT#" + flashingObject;

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.FlashObject;
    }
}
