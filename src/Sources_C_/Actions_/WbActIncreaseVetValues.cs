using UnityEngine;

/// <summary>
/// Adds a signed amount to the vet's money or reputation and finishes in the same call.
/// </summary>
public class WbActIncreaseVetValues : WbTriggerAction {

    // what to increase -> money or reputation
    private WbVetMoneyOrReputation valueType;

    // value to increase or decrease
    private float value;

    // standard constructor
    public WbActIncreaseVetValues() {
    }

    // start the action
    public override void startAction() {

    }

    // execute the action
    public override void executeAction() {
        switch (valueType) {
            // money is changed
            case WbVetMoneyOrReputation.Money:
                // add menoy by value
                WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)value);
                break;

            // reputation is changed
            case WbVetMoneyOrReputation.Reputation:
                // add reputation by value
                WbVet.getInstance().setReputation(WbVet.getInstance().getReputation() + value);
                break;
        }

        // the action is finished, so set the flag
        WbGameLogicManager.getInstance().actionfinished();
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "VALUE_TYPE":
                valueType = (WbVetMoneyOrReputation)System.Convert.ToInt32(value);
                break;
            case "VALUE":
                // Parsing and writing both use the current culture, so the decimal separator must
                // match on save and load.
                this.value = System.Convert.ToSingle(value);
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        // Pairs are chained as KEY#value#KEY#value.
        param += "VALUE_TYPE#" + ((int)valueType) + "#";
        param += "VALUE#" + value;

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.IncreaseVetValues;
    }
}
