using UnityEngine;

/// <summary>
/// Escalates the bell over game time: one bell at start, two after more than 10, three after more
/// than 20. It ends after more than 30.
/// </summary>
public class WbActRingBell : WbTriggerAction {

    // number of actions that sould deleted on error
    private int deleteNextActions;

    // current ring time
    private long startTime;

    // flag for having the twice ring triggered
    private bool ringTwo;

    // flag for having the three ring triggered
    private bool ringThree;

    // standard constructor
    public WbActRingBell() {
        this.deleteNextActions = 0;
    }

    // constructor with delete actions
    public WbActRingBell(int deleteNextActions) {
        this.deleteNextActions = deleteNextActions;
    }

    // start the action
    public override void startAction() {
        // ring the bell one
        WbGuiManager.getInstance().activateMcHuepf(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
        startTime = WbTimeSystem.getInstance().getGameTime();
    }

    // execute the action
    public override void executeAction() {
        // ring the bell the second time
        if (!ringTwo) {
            // The comparison is strict, so at exactly 10 units the single bell stays.
            if (WbTimeSystem.getInstance().getGameTime() - startTime > 10) {
                WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
                WbGuiManager.getInstance().activateMcHuepf(WbMcHuepf.WbMcHuepfMessage.TWOBELLS);
                ringTwo = true;
            }
        }

        // ring the bell the third time
        if (!ringThree) {
            // If one call already sees more than 20, both blocks run, and TWOBELLS is shown and
            // hidden in that same call.
            if (WbTimeSystem.getInstance().getGameTime() - startTime > 20) {
                WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
                WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.TWOBELLS);
                WbGuiManager.getInstance().activateMcHuepf(WbMcHuepf.WbMcHuepfMessage.THREEBELLS);
                ringThree = true;
            }
        }

        // the ringing is over
        if (WbTimeSystem.getInstance().getGameTime() - startTime > 30) {
            // stop bell
            WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
            WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.TWOBELLS);
            WbGuiManager.getInstance().deactivateMcHuepf(WbMcHuepf.WbMcHuepfMessage.THREEBELLS);

            // In the tutorial the cycle restarts with a fresh start time and this action never
            // reports itself finished.
            if (WbCampaign.isTutorial) {
                startTime = WbTimeSystem.getInstance().getGameTime();
                ringTwo = false;
                ringThree = false;
                WbGuiManager.getInstance().activateMcHuepf(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
            } else {
                // delete next actions
                for (int i = 0; i < deleteNextActions; i++) {
                    // Index 1 is removed every time, so the count drops the entries that in turn
                    // occupy that slot.
                    WbGameLogicManager.getInstance().removeAction(1);
                }

                // after the third ring, the vet is very angry, so tell him about he should take it easier
                WbActShowDialog showDialog = new WbActShowDialog(WbGameLogicManager.getInstance().createDisclaimDialog(
                    WbGameLogicManager.getInstance().getCurrentCustomer().customerType));
                // The deletions run first, so the dialog and GUI change added here are not
                // removed. The dialog at 1 comes before the menu change at 2.
                WbGameLogicManager.getInstance().addAction(showDialog, 1);

                // after the vet was angry, show him the game screen
                WbActChangeGuiState changeGui = new WbActChangeGuiState(WbGuiManager.guiStates.GAME_MENU);
                WbGameLogicManager.getInstance().addAction(changeGui, 2);

                // the action is finished, so set the flag
                WbGameLogicManager.getInstance().actionfinished();
            }
        }
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "START_TIME":
                // Start time and ring flags are saved, so a loaded action continues the sequence
                // instead of starting over.
                startTime = System.Convert.ToInt64(value);
                break;
            case "RING_TWO":
                ringTwo = System.Convert.ToBoolean(value);
                break;
            case "RING_THREE":
                ringThree = System.Convert.ToBoolean(value);
                break;
            case "DELETE_NEXT_ACTIONS":
                deleteNextActions = System.Convert.ToInt32(value);
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        param += "START_TIME#" + startTime + "#";
        param += "RING_TWO#" + ringTwo + "#";
        param += "RING_THREE#" + ringThree + "#";
        param += "DELETE_NEXT_ACTIONS#" + deleteNextActions;

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.RingBell;
    }
}
