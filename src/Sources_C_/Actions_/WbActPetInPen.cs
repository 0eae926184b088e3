using UnityEngine;

/// <summary>
/// Trigger action that spawns a pet of petType into the pen. Fields left at -1 or null keep the
/// value from initPet or the ailment. Only the fields that were set are applied.
/// </summary>
public class WbActPetInPen : WbTriggerAction {
    // type of the pet to set into the pen
    public WbPetType petType;

    // name of the pet, used in file name. i.e. PET_PIG_01 would be 'pet_pig_01'
    private string petName;

    // id of the pet to load, i.e. 'Henry_02_Pig'
    private string petId;

    // ailment of the pet i.e. 'hahn_Ear'
    private string ailmentId;

    // age of the pet
    private int age = -1;

    // hunger value of the pet (1 is full and 0 is starving)
    private float hunger = -1;

    // hygiene value of the pet (1 is clean and 0 is dirty)
    private float hygiene = -1;

    // sympathy value of the pet (1 is happy and 0 is sad)
    private float sympathy = -1;

    // play value of the pet (1 is happy and 0 is sad)
    private float playValue = -1;

    // hour to pick up the pet, when it isn't immediatly
    private int pickUpHour = -1;

    // manual number of days to stay -1 disables the manual setting and calculates the days based on the ailment
    private int daysToStay = -1;

    // true, when the pet can delete itself
    private bool selfDelete = true;

    // standard constructor
    public WbActPetInPen() {
    }

    // start the action
    public override void startAction() {

        // create prefab
        WbPetLoader petLoader = (WbPetLoader)WbGameObjectManager.activateGameObject(WbGameLogicManager.getInstance().petPath[(int)petType]);
        // petPath is indexed by the enum value, so its order must follow WbPetType.
        WbPet petObject = petLoader.getCreatedPet();

        // init pet
        petObject.initPet();

        // set values, that should be changed, if they aren't initalised with the default value

        // set name
        if (petName != null) {
            petObject.setNameId(petName);
        }
        
        // set ailment
        if (ailmentId != null) {
            petObject.setAilmentId(ailmentId);
        } else {
            // if no ailment was forced, use a random one which has a symptom
            petObject.setAilmentId(WbAilmentProvider.getRandomAilment(petObject.pet, true, false));
        }

        // first set the ailment based standard attributes
        petObject = WbAilmentProvider.setPetAilmentValues(petObject);

        // secondly set the manual given attributes to overwrite the ailment based ones

        // set age
        if (age != -1) {
            petObject.setAge(age);
        }
        
        // set id
        if (petId != null) {
            petObject.setPetId(petId);
        }
        
        // set days to stay
        if (daysToStay != -1) {
            petObject.restDaysToStay(daysToStay);
        }

        // set the hour to pick up the pet
        if (pickUpHour != -1) {
            petObject.setPickUpHour(pickUpHour);
        } else {
            // Without a fixed hour, a random hour within opening times is picked. Next(n) yields
            // 0..n-1, so opening 8 to 18 gives 8..17. Equal opening and closing hours always give
            // the opening hour. A closing hour before the opening one makes Next throw.
            int minHour = (int)WbGameLogicManager.getInstance().openingTimes.x;
            int hourToPickUp = (int)(WbGameLogicManager.getInstance().openingTimes.y - WbGameLogicManager.getInstance().openingTimes.x);
            System.Random rnd = new System.Random();
            petObject.setPickUpHour(rnd.Next(hourToPickUp) + minHour);
        }

        // set, if the pet can delete itself
        petObject.setSelfDelete(selfDelete);

        // set the pet values
        if (hunger != -1) {
            petObject.setHunger(hunger);
        }
        if (hygiene != -1) {
            petObject.setHygiene(hygiene);
        }
        if (sympathy != -1) {
            petObject.setSympathy(sympathy);
        }
        if (playValue != -1) {
            petObject.setPlayValue(playValue);
        }

        petObject.setPetState(WbPetState.Idle);
    }

    // execute the action
    public override void executeAction() {
        // All the work happens in startAction; executing only reports completion.
        WbGameLogicManager.getInstance().actionfinished();
    }

    // get parameters from xml file
    public override void setParameter(string key, string value) {
        // Unknown keys are ignored. Convert throws FormatException on malformed numbers or
        // booleans, and ToSingle parses with the current culture.
        switch (key) {
            case "PET_TYPE":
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
            case "DAYS_TO_STAY":
                daysToStay = System.Convert.ToInt32(value);
                break;
            case "SELF_DELETE":
                selfDelete = System.Convert.ToBoolean(value);
                break;
        }
    }

    // return the aktion to save in xml, the strings only when they are set
    public override string getParameter() {
        // Output is KEY#value# pairs, e.g. "PET_TYPE#2#AGE#-1#...#SELF_DELETE#True", where the
        // last pair has no trailing '#'. bool.ToString writes "True" or "False", which
        // Convert.ToBoolean reads back.
        string param = "";

        param += "PET_TYPE#" + ((int)petType) + "#";
        if (petId != null) {
            param += "PET_ID#" + petId + "#";
        }
        // Null strings are left out so a reload keeps them null. A missing PET_AILMENT then picks
        // a random ailment again.
        if (petName != null) {
            param += "PET_NAME#" + petName + "#";
        }
        if (ailmentId != null) {
            param += "PET_AILMENT#" + ailmentId + "#";
        }
        param += "AGE#" + age + "#";
        // Floats are written with the current culture, matching how setParameter parses them.
        param += "PET_HUNGER#" + hunger + "#";
        param += "PET_HYGIENE#" + hygiene + "#";
        param += "PET_SYMPATHY#" + sympathy + "#";
        param += "PET_PLAY_VALUE#" + playValue + "#";
        param += "PICK_UP_HOUR#" + pickUpHour + "#";
        param += "DAYS_TO_STAY#" + daysToStay + "#";
        param += "SELF_DELETE#" + selfDelete;

        return param;
    }

    // returns the type of the trigger action
    public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.PetInPen;
    }
}
