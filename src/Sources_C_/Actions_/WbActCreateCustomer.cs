using UnityEngine;

/// <summary>
/// States run StartLoading, LoadCustomer, CustomerLoaded, WaitForCustomer. Leaving LoadCustomer
/// depends on customerLoaded being called from the loaded customer.
/// </summary>
public class WbActCreateCustomer : WbTriggerAction {

    // customer type to create
    private WbCustomerType customerType = WbCustomerType.Girl;

    // tell customer, to beam immediatly to reception
    private bool beamCustomer;

    // start texture for the customer
    private int customerTexture = -1;

    // if customer should beam to dialog position after loading
    private bool beamToDialog = false;

    // position of the customer when beamed into the room
    private Vector3 dialogPosition;

    // rotation of the customer when beamed into the room
    private Vector3 dialogRotation;

    // customer created by this action
    private WbCustomer currentCustomer;

    // current loading state
    private WbCreateCustomerState loadingState;

    // current customer creation action
    private static WbActCreateCustomer currentCreateCustomerAction;

    // constructor for random customer
    public WbActCreateCustomer() {
    }

    // constructor for set customer
    public WbActCreateCustomer(WbCustomerType customerType) {
        this.customerType = customerType;
    }

    // start the action
    public override void startAction() {
        // Registers as the pending action so customerLoaded can reach this instance; a later start
        // replaces it.
        currentCreateCustomerAction = this;
        if (WbGameLogicManager.getInstance().getCurrentCustomer() != null &&
            WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() == WbCustomerState.GoIn) {

            // A customer already walking in is adopted instead of loaded. The static is cleared so
            // a later load does not land here.
            loadingState = WbCreateCustomerState.WaitForCustomer;
            currentCustomer = WbGameLogicManager.getInstance().getCurrentCustomer();
            currentCreateCustomerAction = null;
        }
    }

    // create a customer in game
    public override void executeAction() {
        switch (loadingState) {
            // start the loading of the customer
            case WbCreateCustomerState.StartLoading:
                // is there allready a customer in the scene?
                if (WbGameLogicManager.getInstance().getCurrentCustomer() == null && !WbCustomerSceneLoader.loadCustomer) {
                    // no customer there -> so load a new one

                    // start loading customer
                    WbGameObjectManager.activateGameObject(WbGameLogicManager.getInstance().customerPath[(int)customerType]);

                    // set state in action, so that the creation isn't start multible times
                    loadingState = WbCreateCustomerState.LoadCustomer;
                }
                break;

            // when the customer is loaded
            case WbCreateCustomerState.CustomerLoaded:
                // set the hair and cloth texture to the customer, if textures are defined
                if (customerTexture != -1) {
                    currentCustomer.renderObject.renderer.material.mainTexture = currentCustomer.customerTextures[customerTexture];
                    currentCustomer.textureIsAssigned();
                }

                // beam the customer somwhere
                if (beamCustomer) {
                    currentCustomer.beamToReception();
                }

                // wait for the customer
                if (beamToDialog) {
                    currentCustomer.setCustomerState(WbCustomerState.Idle);

                    currentCustomer.transform.position = dialogPosition;
                    currentCustomer.transform.eulerAngles = dialogRotation;

                    // action is finished, so set the flag
                    WbGameLogicManager.getInstance().actionfinished();
                } else {
                    // now the action has to wait, until the customer is in the right position
                    loadingState = WbCreateCustomerState.WaitForCustomer;
                }
                break;

            // wait for the customer to arrive
            case WbCreateCustomerState.WaitForCustomer:
                if (currentCustomer.getCustomerState() == WbCustomerState.Wait || currentCustomer.getCustomerState() == WbCustomerState.Beam) {
                    // action is finished, so set flag
                    WbGameLogicManager.getInstance().actionfinished();
                }
                break;
        }
    }

    // called by the load scene, if this customer script is in processing
    public static void customerLoaded(WbCustomer currentCustomer) {
        // Ignored when no action is pending, e.g. after the GoIn adoption in startAction.
        if (currentCreateCustomerAction != null) {
            // set the customer
            currentCreateCustomerAction.currentCustomer = currentCustomer;

            // set loading state to go on in action
            currentCreateCustomerAction.loadingState = WbCreateCustomerState.CustomerLoaded;

            // reset the static point to this action
            currentCreateCustomerAction = null;
        }
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "CUSTOMER_TYPE":
                // The type is stored as its enum number, the same form getParameter writes.
                customerType = (WbCustomerType)System.Convert.ToInt32(value);
                break;
            case "CUSTOMER_TEXTURE":
                customerTexture = System.Convert.ToInt32(value);
                break;
            case "BEAM_TO_RECEPTION":
                beamCustomer = System.Convert.ToBoolean(value);
                break;
            case "BEAM_TO_DIALOG":
                // set flag
                beamToDialog = System.Convert.ToBoolean(value);
                break;
            case "DIALOG_POSITION":
                dialogPosition = stringToVector(value);
                break;
            case "DIALOG_ROTATION":
                dialogRotation = stringToVector(value);
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        // customer type
        param += "CUSTOMER_TYPE#" + ((int)customerType) + "#";

        // customer texture
        param += "CUSTOMER_TEXTURE#" + customerTexture + "#";

        // beam customer to his position
        param += "BEAM_TO_RECEPTION#" + beamCustomer + "#";

        // customer should be in dialog position
        param += "BEAM_TO_DIALOG#" + beamToDialog + "#";

        // position for the customer in dialog
        param += "DIALOG_POSITION#" + vectorToString(dialogPosition) + "#";
        param += "DIALOG_ROTATION#" + vectorToString(dialogRotation);

        return param;
    }

    // create a vector from a string
    private Vector3 stringToVector(string vecString) {
        // Expects three space-separated numbers; fewer throws IndexOutOfRangeException. Parsing
        // and vectorToString both use the current culture.
        string[] splitString = vecString.Split(' ');

        Vector3 vector = new Vector3((float)System.Convert.ToDouble(splitString[0]), (float)System.Convert.ToDouble(splitString[1]), (float)System.Convert.ToDouble(splitString[2]));

        return vector;
    }

    // create a string from a vector
    private string vectorToString(Vector3 vec) {
        // e.g. (1.5, 0, -2) gives "1.5 0 -2".
        return vec.x + " " + vec.y + " " + vec.z;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.CreateCustomer;
    }
}
