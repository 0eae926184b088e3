using UnityEngine;

public class WbActPickUpPet : WbTriggerAction {

    // id of the pet to pick up
    private string petId;

    // standard constructor
    public WbActPickUpPet() {
    }

    // constructor with pet id
    public WbActPickUpPet(string petId) {
        this.petId = petId;
    }

    // start the action
    public override void startAction() {
        // delete the selected pet
        if (WbPet.getPet(petId) != null) {
            // A missing pet is skipped, and the action still finishes on the next execute.
            WbGameObjectManager.deleteGameObject(WbPet.getPet(petId));
        }
    }

    // execute the action
    public override void executeAction() {

        // the action is finished, so set the flag
        WbGameLogicManager.getInstance().actionfinished();
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "PET_ID":
                petId = value;
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        param += "PET_ID#" + petId;

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.PickUpPet;
    }
}
