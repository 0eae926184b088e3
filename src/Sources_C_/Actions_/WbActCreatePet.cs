using UnityEngine;

/// <summary>
/// Creates a pet, loads the diagnose scene and hands the pet to its logic. When diagFinished is
/// called, it queues the follow-up actions and ends.
/// </summary>
public class WbActCreatePet : WbTriggerAction {

    // type of the pet to create
    public WbPetType petType;

    // name of the pet, used in file name. i.e. PET_PIG_01 would be 'pet_pig_01'
    private string petName = "Pet_Name_01";

    // id of the pet to load, i.e. 'Henry_02_Pig'
    private string petId;

    // ailment of the pet i.e. 'hahn_Ear'
    private string ailmentId;

    // age of the pet
    private int age = 1;

    // hunger value of the pet (1 is full and 0 is starving)
    private float hunger = 0.75f;

    // hygiene value of the pet (1 is clean and 0 is dirty)
    private float hygiene = 0.75f;

    // sympathy value of the pet (1 is happy and 0 is sad)
    private float sympathy = 0.75f;

    // play value of the pet (1 is happy and 0 is sad)
    private float playValue = 0.75f;

    // true, if the abort button is shown in the diag
    private bool showAbortButton = true;

    // hour to pick up the pet, when it isn't immediatly
    private int pickUpHour = 10;

    // pet created by this action
    private WbPet petObject;

    // true, if the pet has to load
    private bool loadAction;

    // true, if the pet values come from the action and not
    // from the pet initialization
    private bool setOwnValues;

    // true, if the pet can delete itself
    private bool selfDelete;

    // flag, if the end dialog should be shown or not
    private bool showEndDialog;

    // pet which is created by this action
    private static WbPet currentPet;

    // action that created the pet
    private static WbActCreatePet currentCreatePetAction;

    // standard constructor, all data is loaded from parameters
    public WbActCreatePet() {
    }

    // standard constructor, petName and values are coming from pet initalization
    public WbActCreatePet(WbPetType petType) {
        // set pet type
        this.petType = petType;

        // set, that the pet values don't come from this action
        setOwnValues = true;

        // set, that the pet can delete itself
        selfDelete = true;

        // set, that the end dialog has to be created after diag
        showEndDialog = true;
    }

    // pet created so go on with the action
    public override void startAction() {
        // show the loading logo, so that the player doesn't seen what happens on the screen
        WbGuiManager.getInstance().showLoadingLogo();

        // create prefab
        WbPetLoader petLoader = (WbPetLoader)WbGameObjectManager.activateGameObject(WbGameLogicManager.getInstance().petPath[(int)petType]);
        // petPath is indexed by the enum number of petType, and the activated object must be a
        // WbPetLoader.
        petObject = petLoader.getCreatedPet();

        // init pet
        petObject.initPet();

        // The typed constructor sets setOwnValues to true, which skips this block; name, ailment,
        // age, id and pick-up hour then stay as initPet left them.
        if (!setOwnValues) {
            // set stationary pets
            petObject.setNameId(petName);
            petObject.setAilmentId(ailmentId);
            petObject.setAge(age);
            petObject.setPetId(petId);
            petObject.setPickUpHour(pickUpHour);
        }

        // The four need values are applied in every case, with 0.75 when no parameter was given.
        petObject.setHunger(hunger);
        petObject.setHygiene(hygiene);
        petObject.setSympathy(sympathy);
        petObject.setPlayValue(playValue);

        petObject.setSelfDelete(selfDelete);

        // start the load procedure, by changing the state
        petObject.setPetState(WbPetState.Deliver);

        // load the diag scne in which the diag should be shown
        WbSceneLoader.loadScene("diagnose");
        // the loading is finished, when the scene was loaded and the pet was set into the game in 'executeAction'
        loadAction = true;
    }

    // execute the action
    public override void executeAction() {
        // check if the scene is loaded and the pet state is correct
        if (loadAction && GameObject.Find("Diagnose_Logic") != null) {

            // Polled every frame until the diagnose scene exists; clearing loadAction below makes
            // the hand-off happen once. The component must be a WbDiagnoseLogic for the cast
            // below.
            WbAction diagLogic = (WbAction)GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbAction));

            // inform the diag scene about the created pet
            diagLogic.setSource(petObject);

            // start the diag logic
            diagLogic.startAction();
            ((WbDiagnoseLogic)diagLogic).disableAbort(!showAbortButton);

            // diagFinished reaches the pet and this action only through these statics, so only one
            // diagnosis can be tracked at a time.
            WbActCreatePet.currentPet = petObject;

            // save the current action
            currentCreatePetAction = this;

            // clear flag
            loadAction = false;
        }
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        switch (key) {
            case "PET_TYPE":
                // The type is stored as its enum number, the same form getParameter writes.
                petType = (WbPetType)System.Convert.ToInt32(value);
                break;
            case "PET_ID":
                petId = value;
                break;
            case "PET_NAME":
                petName = value;
                break;
            case "PET_AILMENT":
                ailmentId = value;
                break;
            case "AGE":
                age = System.Convert.ToInt32(value);
                break;
            case "PET_HUNGER":
                hunger = System.Convert.ToSingle(value);
                break;
            case "PET_HYGIENE":
                hygiene = System.Convert.ToSingle(value);
                break;
            case "PET_SYMPATHY":
                sympathy = System.Convert.ToSingle(value);
                break;
            case "PET_PLAY_VALUE":
                playValue = System.Convert.ToSingle(value);
                break;
            case "PICK_UP_HOUR":
                pickUpHour = System.Convert.ToInt32(value);
                break;
            case "SHOW_ABORT_BUTTON":
                showAbortButton = System.Convert.ToBoolean(value);
                break;
            case "SELF_DELETE":
                selfDelete = System.Convert.ToBoolean(value);
                break;
            case "SHOW_END_DIALOG":
                showEndDialog = System.Convert.ToBoolean(value);
                break;
            case "SET_OWN_VALUES":
                setOwnValues = System.Convert.ToBoolean(value);
                break;
        }
    }

    // return the aktion to save in xml
    public override string getParameter() {
        string param = "";

        // Null ids are written as empty text, so after a round trip they come back as "" instead
        // of null.
        param += "PET_TYPE#" + ((int)petType) + "#";
        param += "PET_ID#" + petId + "#";
        param += "PET_NAME#" + petName + "#";
        param += "PET_AILMENT#" + ailmentId + "#";
        param += "AGE#" + age + "#";
        // Floats and bools are written with the current culture, matching the Convert calls in
        // setParameter.
        param += "PET_HUNGER#" + hunger + "#";
        param += "PET_HYGIENE#" + hygiene + "#";
        param += "PET_SYMPATHY#" + sympathy + "#";
        param += "PET_PLAY_VALUE#" + playValue + "#";
        param += "PICK_UP_HOUR#" + pickUpHour + "#";
        param += "SHOW_ABORT_BUTTON#" + showAbortButton + "#";
        param += "SELF_DELETE#" + selfDelete + "#";
        param += "SHOW_END_DIALOG#" + showEndDialog + "#";
        param += "SET_OWN_VALUES#" + setOwnValues;

        return param;
    }

    // called by diag scene, after the player finished the diag
    public static void diagFinished(bool diagSuccess) {
        // set, if the diag was successful or not
        if (WbActCreatePet.currentPet != null) {
            // When currentPet is null nothing is queued, but the action reference is still cleared
            // and actionfinished still runs.
            WbActCreatePet.currentPet.setCorrectDiag(diagSuccess);

            // bring the scene back to the standard arrangement
            WbActArrangeScene standardScene = new WbActArrangeScene(new Vector3(-97f, 458f, 763f),
                                                                   new Vector3(27f, 198f, 0f),
                                                                   new Vector3(-280f, 12f, 227f),
                                                                   new Vector3(0f, 0f, 0f));
            // Every follow-up takes this action's priority and is added with increasing numbers 1
            // to 4 in the order shown here.
            standardScene.setActionPriority(currentCreatePetAction.getActionPriority());
            WbGameLogicManager.getInstance().addAction(standardScene, 1);

            // Failure queues bill, sad dialog and pick-up. Ambulant success queues bill, pick-up
            // and an optional dialog. Stationary pets stay and may get a scene and a dialog.
            if (!diagSuccess) {
                // diag was not successful

                // show the bill view about the pickUp
                WbActShowBillScreen failBillView = new WbActShowBillScreen(currentPet.getPetId());
                failBillView.setActionPriority(currentCreatePetAction.getActionPriority());
                WbGameLogicManager.getInstance().addAction(failBillView, 2);

                // tell about the failed cure
                WbActShowDialog sadDialog;
                // Without a current customer the dialog uses the Girl type.
                if (WbGameLogicManager.getInstance().getCurrentCustomer() != null) {
                    sadDialog = new WbActShowDialog(WbGameLogicManager.getInstance().createPickUpSadDialog(
                        WbGameLogicManager.getInstance().getCurrentCustomer().customerType));
                } else {
                    sadDialog = new WbActShowDialog(WbGameLogicManager.getInstance().createPickUpSadDialog(
                        WbCustomerType.Girl));
                }

                sadDialog.setActionPriority(currentCreatePetAction.getActionPriority());
                WbGameLogicManager.getInstance().addAction(sadDialog, 3);

                // pick up the pet
                WbActPickUpPet failPickUpPet = new WbActPickUpPet(currentPet.getPetId());
                failPickUpPet.setActionPriority(currentCreatePetAction.getActionPriority());
                WbGameLogicManager.getInstance().addAction(failPickUpPet, 4);
            } else if (currentPet.isAmbulant()) {
                // animal is ambulant

                // show the bill view about the pickUp
                WbActShowBillScreen billView = new WbActShowBillScreen(currentPet.getPetId());
                billView.setActionPriority(currentCreatePetAction.getActionPriority());
                WbGameLogicManager.getInstance().addAction(billView, 2);

                // pick up the pet
                WbActPickUpPet pickUpPet = new WbActPickUpPet(currentPet.getPetId());
                pickUpPet.setActionPriority(currentCreatePetAction.getActionPriority());
                WbGameLogicManager.getInstance().addAction(pickUpPet, 3);

                // showEndDialog only decides the success dialog; bill and pick-up are always
                // queued.
                if (currentCreatePetAction.showEndDialog) {
                    // tell about the successful cure
                    WbActShowDialog succed;
                    if (WbGameLogicManager.getInstance().getCurrentCustomer() != null) {
                        succed = new WbActShowDialog(WbGameLogicManager.getInstance().createPickUpSuccessDialog(
                            WbGameLogicManager.getInstance().getCurrentCustomer().customerType));
                    } else {
                        succed = new WbActShowDialog(WbGameLogicManager.getInstance().createPickUpSuccessDialog(
                            WbCustomerType.Girl));
                    }

                    succed.setActionPriority(currentCreatePetAction.getActionPriority());
                    WbGameLogicManager.getInstance().addAction(succed, 4);
                }
            } else {
                // animal is stationary

                // interupt execution of the pet
                currentPet.setPetState(WbPetState.Idle);

                if (currentCreatePetAction.showEndDialog) {
                    // check, if the diag was successful or not
                    if (diagSuccess) {
                        // diag was successful and animal is stationary, so drag animal to reception and start the bill animation

                        // start arrange scene action
                        WbActArrangeScene arrangeScene = null;
                        // Each pet type gets its own arrangement; Foal and Horse share one, and
                        // any other type gets the standard arrangement.
                        switch (WbActCreatePet.currentPet.pet) {
                            case WbPetType.Cat: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(834, 694, 2157),
                                                                         new Vector3(39, 62, -2),
                                                                         new Vector3(1411f, 2.4f, 2463f),
                                                                         new Vector3(0f, 110f, 0f));
                                    break;
                                }
                            case WbPetType.Pig: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(1534f, 774f, -1620f),
                                                                         new Vector3(42f, 54f, 0f),
                                                                         new Vector3(2084f, 2.4f, -1234f),
                                                                         new Vector3(0f, 46f, 0f));
                                    break;
                                }
                            case WbPetType.Foal: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(-1963f, 479f, -1512f),
                                                                         new Vector3(30f, 136f, 0f),
                                                                         new Vector3(-1579f, 2.4f, -1916f),
                                                                         new Vector3(0f, 152f, 0f));
                                    break;
                                }
                            case WbPetType.Horse: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(-1963f, 479f, -1512f),
                                                                         new Vector3(30f, 136f, 0f),
                                                                         new Vector3(-1579f, 2.4f, -1916f),
                                                                         new Vector3(0f, 152f, 0f));
                                    break;
                                }
                            case WbPetType.Dog: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(-1755f, 1063f, -170f),
                                                                         new Vector3(53f, 255f, 0f),
                                                                         new Vector3(-2415f, 2.4f, -345f),
                                                                         new Vector3(0f, 241f, 0f));
                                    break;
                                }
                            case WbPetType.Rabbit: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(-1762f, 598f, 1684f),
                                                                         new Vector3(35f, 306f, 0f),
                                                                         new Vector3(-2261f, 2.4f, 2025f),
                                                                         new Vector3(0f, 298f, 0f));
                                    break;
                                }
                            default: {
                                    arrangeScene = new WbActArrangeScene(new Vector3(-97f, 458f, 763f),
                                                                         new Vector3(27f, 198f, 0f),
                                                                         new Vector3(-280f, 12f, 227f),
                                                                         new Vector3(0f, 0f, 0f));
                                    break;
                                }
                        }

                        arrangeScene.setActionPriority(currentCreatePetAction.getActionPriority());
                        WbGameLogicManager.getInstance().addAction(arrangeScene, 2);

                        // start success dialog to bring diag in scene
                        WbActShowDialog succeedDialog = new WbActShowDialog(WbGameLogicManager.getInstance().createDiagSuccessStationayDialog());
                        succeedDialog.setActionPriority(currentCreatePetAction.getActionPriority());
                        WbGameLogicManager.getInstance().addAction(succeedDialog, 3);
                    }
                }
            }
        }
        // Only the action reference is cleared here; currentPet keeps the last pet.
        currentCreatePetAction = null;

        // the action is finished, so set the flag
        WbGameLogicManager.getInstance().actionfinished();
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.CreatePet;
    }
}
