using UnityEngine;

/// <summary>
/// Switches to guiStateToChange and holds the static flag until the manager reports that state. If
/// setGuiState returns false, it is called again on the next execute; once it returns true it is
/// not called again.
/// </summary>
public class WbActChangeGuiState : WbTriggerAction {

    // flag, that shows, if this action is currently executed
    public static bool actChangeGuiActive;

    // gui, to which the action should go
    private WbGuiManager.guiStates guiStateToChange;

    // true, if need the gui to this moment
    private bool screenIsLoading;

    // standard constructor
    public WbActChangeGuiState() {
    }

    // constructor to change to the specific screen
    public WbActChangeGuiState(WbGuiManager.guiStates guiState) {
        guiStateToChange = guiState;
    }

    // start the action
    public override void startAction() {
        // first of all, set the flag, so that no other action is executed, until this is finished
        actChangeGuiActive = true;

        // other code is not required here
    }

    // execute the changing to the other gui
    public override void executeAction() {
        // is another screen needed?
        if (!screenIsLoading) {
            // load the gui
            screenIsLoading = WbGuiManager.getInstance().setGuiState(guiStateToChange);
        }

        // is the desired screen loaded?
        if (WbGuiManager.getInstance().getGuiState() == guiStateToChange) {
            // reset flag, so that other actions can be executed now
            actChangeGuiActive = false;

            // let the story logic manager know, that this action is finished
            WbGameLogicManager.getInstance().actionfinished();
        }
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "GUI_STATE":
                // The state is stored as the enum's integer. A number outside the enum still casts
                // without error. Text that is not a number throws here.
                guiStateToChange = (WbGuiManager.guiStates)System.Convert.ToInt32(value);
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        // Written as an integer so that setParameter can read it back.
        param += "GUI_STATE#" + ((int)guiStateToChange);

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.ChangeGuiState;
    }
}
