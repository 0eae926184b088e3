/*
 * Runs the game's main loop as a queue of WbTriggerAction objects, and also generates random
 * customer jobs and checks for a loss. Actions enter through addAction, which keeps the list in
 * ascending priority order, and run one at a time at currentActionIndex. startNextAction calls
 * startAction once, commonUpdate calls executeAction while no menu, popup, active WbAction or
 * loading blocks it, and actionfinished removes the finished action and starts the next one.
 * Actions are grouped into blocks that an end-of-block action closes; right after a block closes,
 * actions of scenario priority or higher wait until the clock is inside openingTimes. onTimeStep
 * fills newJobChance, gameUpdate turns a full counter into a delivery job, and getState and
 * setState round-trip the queue, flags and pet weights through WbObjectState attributes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbGameLogicManager : WbTimeObject, WbPersistanceable, WbStateable
{
    /// <summary>
    /// Priority numbers for queued actions: addAction places lower numbers earlier, so lose/win
    /// actions come before scenario, pick-up and delivery actions. startNextAction lets anything
    /// below SCENARIO_ACTION_PRIORITY start outside opening hours.
    /// </summary>
    public const int LOOSE_WIN_ACTION_PRIORITY = 100;
    public const int SCENARIO_ACTION_PRIORITY = 200;
    public const int PICK_UP_ACTION_PRIORITY = 300;
    public const int DELIVER_ACTION_PRIORITY = 400;
   
    //customer 
    public string[] customerPath;
    public string[] petPath;
    
    //opening times
    public Vector2 openingTimes;
    
    /// <summary>
    /// Range for newJobLimit: both parts are truncated to int and passed to Random.Range, so x is
    /// inclusive and y exclusive. With (20, 40) the limit is 20 to 39 accumulated time steps.
    /// </summary>
    public Vector2 newJobTime;
    public Texture2D blackTexture;
    /// <summary>
    /// While this is set, onTimeStep stops filling newJobChance, so no new delivery job is
    /// generated during a customer visit.
    /// </summary>
    private WbCustomer currentCustomer;
    /// <summary>
    /// onTimeStep only counts toward a new job while WbPet.nrOfPets is below this value.
    /// </summary>
    public int maxNrOfPets = 10;
    public int maxNrOfPetsPerAPen = 2;
    public int maxNrOfPetsPerBPen = 3;
    public int maxNrOfPetsPerCPen = 4;

    /// <summary>
    /// Kept sorted by ascending priority when filled through the single-argument addAction. Equal
    /// priorities keep their insertion order, because a new action is inserted only before a
    /// strictly higher priority.
    /// </summary>
    private List<WbTriggerAction> actionList = new List<WbTriggerAction>();
    /// <summary>
    /// When false, onTimeStep never advances newJobChance, so no random delivery jobs appear.
    /// </summary>
    private bool randomGameplay = true;
    /// <summary>
    /// Time steps counted by onTimeStep; gameUpdate creates a job once this reaches newJobLimit.
    /// </summary>
    private int newJobChance = 0;
    private int newJobLimit = 100;
    /// <summary>
    /// Gates executeAction in commonUpdate, job counting in onTimeStep and the positional
    /// addAction. startNextAction and the priority addAction do not check it.
    /// </summary>
    private bool gameLogicRunning = true;
    /// <summary>
    /// Cleared after the first lose popup is queued, so the loss is reported only once until
    /// setCheckLooseCondition or wbDelete turns it back on.
    /// </summary>
    private bool checkLooseCondition = true;
    /// <summary>
    /// One multiplier per WbPetType index, applied in getRandomPetType and saved as PET_WEIGHTS.
    /// </summary>
    private int[] randomPetWeights = new int[] { 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// True at start and after an end-of-block action finishes. While it is true, startNextAction
    /// applies the opening-hours wait, and it is cleared as soon as an action starts.
    /// </summary>
    private bool wasEndBlockLogic = true;

    public bool debugConsoleVisible = false;
    public bool animalDebugConsoleVisible = false;
    
   
	/// <summary>
	/// Set in Awake; getInstance returns null before that.
	/// </summary>
	private static WbGameLogicManager instance = null;
    public static WbGameLogicManager getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Index of the running action. Both addAction overloads and removeAction work relative to it,
    /// and it resets to 0 whenever a block ends or the list empties.
    /// </summary>
    private int currentActionIndex = 0;


    /// <summary>
    /// Static, so the scroll state of the debug windows is shared by all instances.
    /// </summary>
    static Vector2 scrollPosition=Vector2.zero;
    static Vector2 scrollPosition2=Vector2.zero;

    // Use this for initialization
    public void Awake()
	{
		instance = this;
        WbMessageConsole.printMessage("Initalisiere WbGameLogicManager", WbMessageType.Info);
        // Random.Range with ints excludes the upper bound, so the limit lies in [x, y).
        newJobLimit = Random.Range((int)newJobTime.x, (int)newJobTime.y);
        newJobChance = 0;
	}
 
	public override bool wbDelete()
	{
		// Resets the queue and counters to the same values the field initialisers give them.
		currentCustomer = null;
		actionList.Clear();
        randomGameplay = true;
        newJobChance = 0;
        newJobLimit = 100;
        gameLogicRunning = true;
        checkLooseCondition = true;
        waitToStartNextAction = false;
        currentActionIndex = 0;
        randomPetWeights = new int[] { 1, 1, 1, 1, 1, 1 };
        wasEndBlockLogic = true;
        // Overrides the 100 set above with a fresh random limit, as Awake does.
        newJobLimit = Random.Range((int)newJobTime.x, (int)newJobTime.y);
        newJobChance = 0;

        return false;
	}

    /// <summary>
    /// Set when startNextAction could not start an action. commonUpdate then retries
    /// startNextAction on every call instead of executing the current action.
    /// </summary>
    private bool waitToStartNextAction = false;

    public void startGameLogic()
    {
        // Also restarts the queue at once if it holds actions, subject to the same blocking checks
        // in startNextAction.
        gameLogicRunning = true;
        if (actionList.Count > 0)
        {
            startNextAction();
        }
    }

    public void stopGameLogic()
    {
        // Only clears the flag; queued actions stay in the list.
        gameLogicRunning = false;
    }

    public bool isGameLogicRunning()
    {
        return gameLogicRunning;
    }

    public override void commonUpdate()
    {
        // When the current action is a customer arrival but an action with lose/win priority sits
        // at the head, switch to the head so the game-ending action runs first. Example: with the
        // list [LosePopup(100), CreateCustomer, ...] and index 1, the index moves to 0.
        if (currentActionIndex < actionList.Count && actionList[currentActionIndex].getTriggerActionType() == WbTriggerActionType.CreateCustomer && actionList[0].getActionPriority() <= WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY)
        {
            currentActionIndex = 0;
        }

        // A pending start comes first: executeAction is not called until startNextAction succeeds
        // and clears the flag.
        if (waitToStartNextAction)
        {
            startNextAction();
        }
        else if (gameLogicRunning && actionList.Count > 0 && 
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.HAENDLERMENUE &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.BAUMENUE &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.BUCHHALTUNG &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DIARY &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DIAGNOSE &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.MINIGAME &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.KEEPERMENU &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_HAIR &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_SLEEP &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_ALLDAY &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_SPORT &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.INSTRUMENTBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.RABBITBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.PIGBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.FOALBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.HORSEBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DOGBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CATBOOK &&
			!WbGuiManager.getInstance().isPopUpShown() &&
            WbAction.nrOfActiveActions == 0 && 
            !WbGameObjectManager.isInLoadingState() &&
            currentActionIndex < actionList.Count)
        {
            // executeAction runs on every call for the current action until that action reports
            // back through actionfinished.
            actionList[currentActionIndex].executeAction();
        }
    }

    public override void gameUpdate()
    {
        //standart generierung algo
        if (newJobChance >= newJobLimit)
        {
            // A new limit is drawn and the counter reset before the job is queued, so the next job
            // needs a fresh run of time steps.
            newJobLimit = Random.Range((int)newJobTime.x, (int)newJobTime.y);
            newJobChance = 0;


            createNewDeliverJob();
        }

        if (checkLooseCondition)
        {
            // 0.01 is used as the threshold instead of exactly zero.
            if (WbVet.getInstance().getHealth() <= 0.01f ||
                WbVet.getInstance().getReputation() <= 0.01f)
            {
                checkLooseCondition = false;

                // If health and reputation are both at or below 0.01, the health message is the
                // one shown.
                if (WbVet.getInstance().getHealth() <= 0.01f)
                {
                    WbActShowLoosePopUp loosePopupAct = new WbActShowLoosePopUp(true, "ID_Szenario_Loose_Scenario_Pop_Up_Header", "ID_Szenario_Loose_Free_Game_Pop_Up_Vet_Dead");
                    addAction(loosePopupAct); 
                } else {
                    WbActShowLoosePopUp loosePopupAct = new WbActShowLoosePopUp(true, "ID_Szenario_Loose_Scenario_Pop_Up_Header", "ID_Szenario_Loose_Free_Game_Pop_Up_Reputation_Zero");
                    addAction(loosePopupAct); 

                }
            }
        }
    }
    /// <summary>
    /// fügt eine action an das ende der queue ein
    /// </summary>
    /// <param name="action"></param>
    public void addAction(WbTriggerAction action)
    {
        WbMessageConsole.printMessage("Fuege Job zur Actionliste hinzu: " + action, WbMessageType.Info);
        if (actionList.Count > 0)
        {


            // Inserts before the first action with a strictly higher priority number; the loop
            // keeps going after the insert, but added stops a second insert. Example: with
            // priorities [100, 300, 400], a new 300 goes to index 2, after the existing 300.
            bool added = false;
            for (int i = 0; i < actionList.Count; i++)
            {
                if (!added && action.getActionPriority() < actionList[i].getActionPriority())
                {
                    actionList.Insert(i, action);

                    // Inserting at or before the running action shifts it one place to the right,
                    // so the index follows it. Example: with index 1 running, an insert at 1 moves
                    // the running action to 2 and the index becomes 2.
                    if (i <= currentActionIndex)
                    {
                        currentActionIndex++;
                    }
                    added = true;
                }
            }

            // No higher priority was found, so the action goes to the end.
            if (!added)
            {
                actionList.Add(action);

            }
        }
        else
        {
            actionList.Add(action);

        }

        // A list that was empty before this call starts its only action at once; otherwise the new
        // action waits for its turn.
        if (actionList.Count == 1)
        {
            startNextAction();
        }
    }


    /// <summary>
    /// fügt eine action an der angegebenen position ein
    /// </summary>
    /// <param name="action"></param>
    /// <param name="position"></param>
    public void addAction(WbTriggerAction action, int position)
    {
        // While the logic is stopped, the action is dropped rather than queued.
        if (!gameLogicRunning)
            return;
        WbMessageConsole.printMessage("Fuege Job zur Actionliste an Position "+position+" hinzu: " + action, WbMessageType.Info);
        
        // position counts from the running action. If that falls past the end, priority insertion
        // is used instead. Example: with 5 actions and index 2, position 4 gives 6 > 5 and falls
        // back, while position 3 inserts at 5, which appends. This path ignores priority order and
        // leaves currentActionIndex unchanged, so position 0 makes the new action the current one.
        if (actionList.Count < currentActionIndex + position)
        {
            addAction(action);
        }
        else
        {
            actionList.Insert(currentActionIndex + position, action);
        }

        if (actionList.Count == 1)
        {
            startNextAction();
        }
    }

    /// <summary>
    /// löscht eine Action in der Aktionsliste
    /// </summary>
    /// <param name="actionIndex"></param>
    public void removeAction(int actionIndex)
    {
        // The index is relative to the running action; an out-of-range index is silently ignored,
        // and currentActionIndex is not adjusted.
        if (actionList.Count > currentActionIndex + actionIndex)
        {
            actionList.RemoveAt(currentActionIndex + actionIndex);
        }
    }

    public void actionfinished()
    {
        // Captured before the end-of-block reset below moves currentActionIndex.
        int removeIndex = currentActionIndex;

        // Example: with [A, B, C] and B at index 1 finishing, a block end sets the index to 0 and
        // the next action is A; otherwise the removal leaves index 1 pointing at C.
        if (actionList[currentActionIndex].isEndLogicBlock())
        {
            currentActionIndex = 0;
            wasEndBlockLogic = true;
        }
        actionList.RemoveAt(removeIndex);
         
        // An emptied queue just resets the index; the next addAction starts it again.
        if (actionList.Count <= 0)
        {
            currentActionIndex = 0;
            return;
        }

        startNextAction();
    }

    public void startNextAction()
    {
        // Same blocking checks as commonUpdate plus WbGuiManager.isLoading. If any of them blocks,
        // the else branch sets waitToStartNextAction so that commonUpdate retries.
        if (actionList.Count > 0 &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.HAENDLERMENUE &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.BAUMENUE &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.BUCHHALTUNG &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DIARY &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DIAGNOSE &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.MINIGAME &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.KEEPERMENU &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_HAIR &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_SLEEP &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_ALLDAY &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CHANGE_CLOTH_SPORT &&
            WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.INSTRUMENTBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.RABBITBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.PIGBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.FOALBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.HORSEBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.DOGBOOK &&
			WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.CATBOOK &&
			!WbGuiManager.getInstance().isPopUpShown() &&
            WbAction.nrOfActiveActions == 0 && 
            !WbGuiManager.getInstance().isLoading() &&
            !WbGameObjectManager.isInLoadingState())
        {
            // x is the inclusive opening hour and y the exclusive closing hour. Example: with (8,
            // 18), hour 17 is inside and hour 18 is outside.
            bool insideOpeningTimes = WbTimeSystem.getInstance().getDateTime().Hour >= openingTimes.x && WbTimeSystem.getInstance().getDateTime().Hour < openingTimes.y;
            // Closing time holds the queue only right after a block has ended, and only for
            // actions of SCENARIO_ACTION_PRIORITY or higher. The checked index falls back to 0
            // when it is past the end.
            if (wasEndBlockLogic && !insideOpeningTimes && actionList[currentActionIndex < actionList.Count ? currentActionIndex : 0].getActionPriority() >= WbGameLogicManager.SCENARIO_ACTION_PRIORITY)
            {
                waitToStartNextAction = true;
                return;
            }

			waitToStartNextAction = false;
			wasEndBlockLogic = false;
			// An index left past the end, for example by removeAction, wraps to the first action.
			if(currentActionIndex >= actionList.Count)
			{
				if(actionList.Count <= 0)
				{
					return;
				}
				currentActionIndex = 0;
			}
			WbMessageConsole.printMessage("Starte Aktion: " + actionList[currentActionIndex], WbMessageType.Info);
			// startAction is called once here; commonUpdate then drives the action through
			// executeAction.
			actionList[currentActionIndex].startAction();
        } else {
            if (actionList.Count > 0)
            {
                waitToStartNextAction = true; 
            }
        }
    }

    /// <summary>
    /// Restored actions are appended to the existing list rather than replacing it, and
    /// ACTION_INDEX is restored exactly as saved.
    /// </summary>
    public void setState(WbObjectState stateObject)
    {
        try
        {
            randomGameplay = stateObject.getBoolAttribute("RANDOM_GAMEPLAY");
            checkLooseCondition = stateObject.getBoolAttribute("CHECK_LOOSE_CONDITION");
            currentActionIndex = stateObject.getIntAttribute("ACTION_INDEX");
            int nrOfActions = stateObject.getIntAttribute("NR_OF_ACTIONS");
            for (int i = 0; i < nrOfActions; i++)
            {
                WbTriggerAction action = null;

                // The type is stored as an int and rebuilt with the matching default constructor
                // below. A type that matches no branch adds nothing, so later entries shift down
                // one place against the saved ACTION_INDEX.
                WbTriggerActionType actionType = (WbTriggerActionType)stateObject.getIntAttribute("TRIGGER_ACTION_" + i);

                if (actionType == WbTriggerActionType.CreatePet)
                {
                    action = new WbActCreatePet();
                }

                if (actionType == WbTriggerActionType.ShowMessage)
                {
                    action = new WbActShowMessage();
                }

                if (actionType == WbTriggerActionType.ShowDialog)
                {
                    action = new WbActShowDialog();
                }

                if (actionType == WbTriggerActionType.CreateCustomer)
                {
                    action = new WbActCreateCustomer();
                }

                if (actionType == WbTriggerActionType.ChangeGuiState)
                {
                    action = new WbActChangeGuiState();
                }

                if (actionType == WbTriggerActionType.ArrangeScene)
                {
                    action = new WbActArrangeScene();
                }

                if (actionType == WbTriggerActionType.PickUpPet)
                {
                    action = new WbActPickUpPet();
                }

                if (actionType == WbTriggerActionType.SendCustomerAway)
                {
                    action = new WbActSendCustomerAway();
                }

                if (actionType == WbTriggerActionType.ShowBill)
                {
                    action = new WbActShowBillScreen();
                }

                if (actionType == WbTriggerActionType.ShowLoosePopUp)
                {
                    action = new WbActShowLoosePopUp();
                }

                if (actionType == WbTriggerActionType.WinScenario)
                {
                    action = new WbActWinScenario();
                }

                if (actionType == WbTriggerActionType.SetGameCam)
                {
                    action = new WbActSetGameCam();
                }

                if (actionType == WbTriggerActionType.WaitTime)
                {
                    action = new WbActWaitTime();
                }

                if (actionType == WbTriggerActionType.PetInPen)
                {
                    action = new WbActPetInPen();
                }

                if (actionType == WbTriggerActionType.IncreaseVetValues)
                {
                    action = new WbActIncreaseVetValues();
                }

                if (actionType == WbTriggerActionType.RingBell)
                {
                    action = new WbActRingBell();
                }

                if (actionType == WbTriggerActionType.ShowHudButton)
                {
                    action = new WbActShowHudButton();
                }

                if (actionType == WbTriggerActionType.FlashObject)
                {
                    action = new WbActFlashObject();
                }

                if (actionType == WbTriggerActionType.FlashObject)
                {
                    action = new WbActFlashObject();
                }

                if (actionType == WbTriggerActionType.SetRandomCustomer)
                {
                    action = new WbActSetRandomCustomer();
                }

                if (actionType == WbTriggerActionType.ShowPopUp)
                {
                    action = new WbActShowPopUp();
                }

                if (actionType == WbTriggerActionType.ShowPokalPopUp)
                {
                    action = new WbActShowPokalPopUp();
                }

                if (action != null)
                {
                    actionList.Add(action);
                    // End-of-block flag and priority come from the save, not from the constructor
                    // defaults.
                    action.setEndLogicBlock(stateObject.getBoolAttribute("TRIGGER_ACTION_ENDBLOCK_" + i));
                    action.setActionPriority(stateObject.getIntAttribute("TRIGGER_ACTION_PRIORITY_" + i));

                    if (stateObject.hasAttribute("TRIGGER_ACTION_PARAMETER_" + i))
                    {
                        // Parameters are '#'-separated key/value pairs; "a#1#b#2" becomes
                        // setParameter("a","1") and setParameter("b","2").
                        string[] parameterPart = stateObject.getStringAttribute("TRIGGER_ACTION_PARAMETER_" + i).Split(new char[] { '#' });
                        // An odd number of parts skips every parameter of that action.
                        if (parameterPart.Length % 2 == 0)
                        {
                            for (int p = 0; p < parameterPart.Length; p += 2)
                            {
                                action.setParameter(parameterPart[p], parameterPart[p + 1]);
                            }
                        }
                    }    
                }
            }

            if (stateObject.hasAttribute("SERVERITY"))
            {
                WbBalanceDataProvider.setServerity((WbServerity)stateObject.getIntAttribute("SERVERITY"));
            }

            if (stateObject.hasAttribute("PET_WEIGHTS"))
            {
                // Reads exactly randomPetWeights.Length space-separated numbers, in the format
                // getState writes.
                string[] weightParts = stateObject.getStringAttribute("PET_WEIGHTS").Split(new char[] { ' ' });

                for (int i = 0; i < randomPetWeights.Length; i++)
                {
                    randomPetWeights[i] = System.Convert.ToInt32(weightParts[i]);
                }
            }
        }
        catch (KeyNotFoundException)
        {
            // A missing attribute stops the rest of the restore; whatever was read before it stays
            // in place.
            WbMessageConsole.printMessage("WbGameLogicManager: Fehler beim setzen des Status von " + name, WbMessageType.Error);
        }
        // Always set, so commonUpdate starts the restored current action once the blocking checks
        // allow it.
        waitToStartNextAction = true;
    }

    public WbObjectState getState()
    {
        // Written attribute names must match those read in setState.
        WbObjectState stateObject = new WbObjectState(getFullPrefabPath());

        stateObject.addBoolAttribute("RANDOM_GAMEPLAY", randomGameplay);
        stateObject.addBoolAttribute("CHECK_LOOSE_CONDITION", checkLooseCondition);
        stateObject.addIntAttribute("SERVERITY", (int)WbBalanceDataProvider.getServerity());
		stateObject.addIntAttribute("ACTION_INDEX", currentActionIndex);

        // Example: the weights {1,1,2,1,1,1} become "1 1 2 1 1 1".
        string weightString = "";
        for (int i = 0; i < randomPetWeights.Length; i++)
        {
            weightString += randomPetWeights[i];
            if (i < randomPetWeights.Length - 1)
            {
                weightString += " ";
            }
        }

        stateObject.addStringAttribute("PET_WEIGHTS", weightString);

        // Actions are numbered by list position, with suffix i on each key, and setState rebuilds
        // them in the same order.
        for (int i = 0; i < actionList.Count; i++)
        {
            WbTriggerAction action = actionList[i];
			stateObject.addIntAttribute("TRIGGER_ACTION_"+i, (int) action.getTriggerActionType());

            stateObject.addBoolAttribute("TRIGGER_ACTION_ENDBLOCK_" + i, action.isEndLogicBlock());
            stateObject.addIntAttribute("TRIGGER_ACTION_PRIORITY_" + i, action.getActionPriority());
            // A null parameter string is omitted; setState checks hasAttribute before reading it.
            if (action.getParameter() != null)
            {
                stateObject.addStringAttribute("TRIGGER_ACTION_PARAMETER_"+i, action.getParameter());
            }

        }
	
		// setState uses this count to bound its loop over the numbered keys.
		stateObject.addIntAttribute("NR_OF_ACTIONS", actionList.Count);
        return stateObject;
    }

    public void setRandomGamePlay(bool randomGamePlayOn)
    {
        randomGameplay = randomGamePlayOn;
    }

    public bool getRandomGamePlay()
    {
        return randomGameplay;
    }

    public void setCurrentCustomer(WbCustomer customer)
    {
        currentCustomer = customer;
    }

    public WbCustomer getCurrentCustomer()
    {
        return currentCustomer;
    }

    public override void onTimeStep(int timeSteps, System.DateTime gameTime)
    {
        // Counting happens only while the logic runs, random gameplay is on, no customer is
        // present, pets are below maxNrOfPets, the hour is inside openingTimes and the GUI shows
        // GAME_MENU.
        if (gameLogicRunning && randomGameplay && currentCustomer == null && WbPet.nrOfPets < maxNrOfPets &&  (gameTime.Hour >= openingTimes.x && gameTime.Hour < openingTimes.y) && 
            WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.GAME_MENU)
        {
            newJobChance += timeSteps;
        }
    }

    /// <summary>
    /// Queues one full customer visit as consecutive actions. No priority is set here, so each
    /// action keeps the priority its constructor assigns.
    /// </summary>
    private void createNewDeliverJob()
    {
        // Random.Range(0, n) with ints yields 0 to n-1, so the customer type index is bounded by
        // the length of customerPath.
        WbActCreateCustomer createAct = new WbActCreateCustomer((WbCustomerType)Random.Range(0, customerPath.Length));
        addAction(createAct);



        WbActRingBell ring = new WbActRingBell(5);
        addAction(ring);

        WbActArrangeScene placeOnStand = new WbActArrangeScene(new Vector3(-97.0f, 458.0f, 763.0f), new Vector3(27.0f, 198.0f, 0.0f), new Vector3(-280.0f, 12.0f, 227f), new Vector3(0.0f, 0.0f, 0.0f));
        addAction(placeOnStand);

        WbActShowDialog showDialogAct = new WbActShowDialog(WbDialogType.Start);
        addAction(showDialogAct);

        WbActCreatePet createPetAct = new WbActCreatePet(getRandomPetType());
        addAction(createPetAct);

        WbActChangeGuiState changeGuiAct = new WbActChangeGuiState(WbGuiManager.guiStates.GAME_MENU);
        addAction(changeGuiAct);

        WbActSetGameCam showGameAct = new WbActSetGameCam();
        addAction(showGameAct);

        WbActSendCustomerAway customerAwayAct = new WbActSendCustomerAway();
        // Closing the block resets the queue index and re-arms the opening-hours check for
        // whatever comes next.
        customerAwayAct.setEndLogicBlock(true);
        addAction(customerAwayAct);


        
    }

    /// <summary>
    /// Queues a pick-up visit for the given pet. Each action gets PICK_UP_ACTION_PRIORITY, so the
    /// sequence sorts ahead of queued actions with higher numbers such as DELIVER_ACTION_PRIORITY
    /// while keeping its own order.
    /// </summary>
    public void createNewPickUpJob(WbPet pickUpPet)
    {
        WbActCreateCustomer createAct = new WbActCreateCustomer(pickUpPet.getCustomerType());
        createAct.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        addAction(createAct);
        
        WbActShowBillScreen createBill = new WbActShowBillScreen(pickUpPet.getPetId());
        createBill.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        addAction(createBill);


        // The sad pick-up dialog is used when isDiagCorrect returns 2 or the pet is dead;
        // otherwise the success dialog is used.
        if(pickUpPet.isDiagCorrect() == 2 || pickUpPet.getPetState() == WbPetState.Death)
        {
            WbActShowDialog show = new WbActShowDialog(createPickUpSadDialog(pickUpPet.getCustomerType()));
            show.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
            addAction(show);
        } else {
            WbActShowDialog show = new WbActShowDialog(createPickUpSuccessDialog(pickUpPet.getCustomerType()));
            show.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
            addAction(show);
        }

        WbActPickUpPet pickUpAct = new WbActPickUpPet(pickUpPet.getPetId());
        pickUpAct.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        addAction(pickUpAct);
        
        
        WbActChangeGuiState changeGuiAct = new WbActChangeGuiState(WbGuiManager.guiStates.GAME_MENU);
        changeGuiAct.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        addAction(changeGuiAct);

        WbActSetGameCam showGameAct = new WbActSetGameCam();
        showGameAct.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        addAction(showGameAct);

        WbActSendCustomerAway customerAwayAct = new WbActSendCustomerAway();
        customerAwayAct.setActionPriority(WbGameLogicManager.PICK_UP_ACTION_PRIORITY);
        // The final action closes the block, as in createNewDeliverJob.
        customerAwayAct.setEndLogicBlock(true);
        addAction(customerAwayAct);
    }

    public void setRandomPetWeighting(int[] weights)
    {
        // Stores the caller's array itself; getRandomPetType reads its indexes 0 to 5.
        randomPetWeights = weights;
    }

    public void setRandomPetWeighting(WbPetType type, int weight)
    {
        // Indexes by the numeric value of the WbPetType.
        randomPetWeights[(int)type] = weight;
    }

    /// <summary>
    /// Picks a pet type by weighted random choice. A type's weight becomes zero if its pen is
    /// missing or its book at level 0 is unread, and the rest are scaled by randomPetWeights.
    /// </summary>
    private WbPetType getRandomPetType()
    {
        // A fresh array on each call, so the filters below never change randomPetWeights.
        int[] weights = new int[] { 1, 1, 1, 1, 1, 1 };

        if (WbPen.getPen(WbPenType.CatPen) != null)
        {
            weights[(int)WbPetType.Cat] *= 1;
        }
        else
        {
            weights[(int)WbPetType.Cat] *= 0;
        }

        if (WbPen.getPen(WbPenType.DogPen) != null)
        {
            weights[(int)WbPetType.Dog] *= 1;
        }
        else
        {
            weights[(int)WbPetType.Dog] *= 0;
        }

        if (WbPen.getPen(WbPenType.PigPen) != null)
        {
            weights[(int)WbPetType.Pig] *= 1;
        }
        else
        {
            weights[(int)WbPetType.Pig] *= 0;
        }

        if (WbPen.getPen(WbPenType.RabbitPen) != null)
        {
            weights[(int)WbPetType.Rabbit] *= 1;
        }
        else
        {
            weights[(int)WbPetType.Rabbit] *= 0;
        }

        // The horse pen enables both horses and foals.
        if (WbPen.getPen(WbPenType.HorsePen) != null)
        {
            weights[(int)WbPetType.Horse] *= 1;
            weights[(int)WbPetType.Foal] *= 1;
        }
        else
        {
            weights[(int)WbPetType.Horse] *= 0;
            weights[(int)WbPetType.Foal] *= 0;
        }   
        
        // Assumes the first six WbPetType values map to these weight slots.
        for (int i = 0; i < 6; i++)
        {
            if (WbBookshelf.isBookRead((WbPetType)i,0))
            {
                weights[i] *= 1;
            }
            else
            {
                weights[i] *= 0;
            }
        }

        for (int i = 0; i < 6; i++)
        {
            weights[i] *= randomPetWeights[i];
        }

        int weightSum = 0;

        for (int i = 0; i < 6; i++)
        {
           weightSum += weights[i];
        }

        // Roulette selection: the first index whose running total exceeds the random value wins.
        // Example: with weights {0,2,0,1,0,0} the sum is 3, draws 0 and 1 pick index 1, and draw 2
        // picks index 3.
        int random = new System.Random().Next(weightSum);
        int valueSum = 0;
        for (int i = 0; i < 6; i++)
        {
            valueSum += weights[i];

            if (valueSum > random)
            {
                return (WbPetType)i;
            }
        }

        // Reached when every weight is zero: Next(0) returns 0, no running total exceeds it, and
        // Rabbit is the fallback.
        return WbPetType.Rabbit;
     }

    /// <summary>
    /// Returns text ids for the arrival dialog, vet line first and customer line second. A customer
    /// type outside the four cases leaves the customer line empty.
    /// </summary>
    public string[] createStartDialog(WbCustomerType customerType)
    {
        string customerLine= "";

        switch (customerType)
        {
            case WbCustomerType.Male:
                customerLine = "ID_KundeKommt_MannNeutral_"+getRandomNrString(1,10);
                break;
            case WbCustomerType.Female:
                customerLine = "ID_KundeKommt_FrauNeutral_"+getRandomNrString(1,10);
                break;
            case WbCustomerType.Girl:
                customerLine = "ID_KundeKommt_MaedchenNeutral_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Boy:
                customerLine = "ID_KundeKommt_JungeNeutral_"+getRandomNrString(1,10);
                break;
        }

		return new string[2]{"ID_KundeKommt_VETHappy_"+getRandomNrString(1,15),customerLine};       

    }

    /// <summary>
    /// Returns rejection dialog ids, vet line first and customer line second.
    /// </summary>
    public string[] createAbortDialog(WbCustomerType customerType)
    {
        string customerLine = "";

        switch (customerType)
        {
            case WbCustomerType.Male:
                customerLine = "ID_PatientAbgelehnt_MannSad_" + getRandomNrString(1,10);
                break;
            case WbCustomerType.Female:
                customerLine = "ID_PatientAbgelehnt_FrauSad_" + getRandomNrString(1,10);
                break;
            case WbCustomerType.Girl:
                customerLine = "ID_PatientAbgelehnt_MaedchenSad_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Boy:
                customerLine = "ID_PatientAbgelehnt_JungeSad_" + getRandomNrString(1,10);
                break;
        }

		return new string[2]{"ID_PatientAbgelehnt_VETNeutral_"+getRandomNrString(1,15),customerLine};       

    }

    /// <summary>
    /// Returns a single customer line for a customer who leaves.
    /// </summary>
    public string[] createDisclaimDialog(WbCustomerType customerType)
    {
        string customerLine = "";

        switch (customerType)
        {
            case WbCustomerType.Male:
                customerLine = "ID_KundeGeht_MannSad_" + getRandomNrString(1,10);
                break;
            case WbCustomerType.Female:
                customerLine = "ID_KundeGeht_FrauSad_" + getRandomNrString(1,10);
                break;
            case WbCustomerType.Girl:
                customerLine = "ID_KundeGeht_MaedchenSad_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Boy:
                customerLine = "ID_KundeGeht_JungeSad_" + getRandomNrString(1,10);
                break;
        }

        return new string[1] { customerLine };

    }

    /// <summary>
    /// Returns one vet line for an outpatient diagnosis.
    /// </summary>
    public string[] createDiagSuccessAmbulantDialog()
    {

        return new string[1] { "ID_PatientAmbulant_VETHappy_" + getRandomNrString(1, 15) };

    }

    /// <summary>
    /// Returns one vet line for an inpatient diagnosis.
    /// </summary>
    public string[] createDiagSuccessStationayDialog()
    {
        return new string[1] { "ID_PatientStationaer_VETNeutral_" + getRandomNrString(1, 15) };
    }

    /// <summary>
    /// Unlike the start dialog, the customer speaks first and the vet second here.
    /// </summary>
    public string[] createPickUpSuccessDialog(WbCustomerType customerType)
    {
        string customerLine = "";

        switch (customerType)
        {
            case WbCustomerType.Male:
                customerLine = "ID_AbholungGesund_MannHappy_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Female:
                customerLine = "ID_AbholungGesund_FrauHappy_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Girl:
                customerLine = "ID_AbholungGesund_MaedchenHappy_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Boy:
                customerLine = "ID_AbholungGesund_JungeHappy_" + getRandomNrString(1, 10);
                break;
        }

        return new string[2] { customerLine, "ID_AbholungGesund_VETHappy_" + getRandomNrString(1,15) };

    }

    /// <summary>
    /// Returns only the customer's line; the vet does not answer in the sad pick-up dialog.
    /// </summary>
    public string[] createPickUpSadDialog(WbCustomerType customerType)
    {
        string customerLine = "";

        switch (customerType)
        {
            case WbCustomerType.Male:
                customerLine = "ID_AbholungKrank_MannSad_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Female:
                customerLine = "ID_AbholungKrank_FrauSad_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Girl:
                customerLine = "ID_AbholungKrank_MaedchenSad_" + getRandomNrString(1, 10);
                break;
            case WbCustomerType.Boy:
                customerLine = "ID_AbholungKrank_JungeSad_" + getRandomNrString(1, 10);
                break;
        }

        return new string[1] { customerLine };

    }

    /// <summary>
    /// Returns a zero-padded number from startNr to endNr - 1, because Random.Range with ints
    /// excludes the upper bound. Example: (1, 10) gives "01" to "09", and (1, 15) can also give
    /// "10" to "14".
    /// </summary>
    private string getRandomNrString( int startNr, int endNr)
    {
        int number = Random.Range(startNr, endNr);
        return number < 10 ? "0" + number : "" + number;
    }

    /// <summary>
    /// Turning this back on allows another lose popup once health or reputation drops again.
    /// </summary>
    public void setCheckLooseCondition(bool checkLooseCondition)
    {
        this.checkLooseCondition = checkLooseCondition;
    }

    /// <summary>
    /// Draws optional debug windows anchored to the right edge of the screen: one for the action
    /// queue and one for every pet in WbPet.petList.
    /// </summary>
    public void OnGUI()
    {

		if (debugConsoleVisible) {
            GUI.depth = -10;
            string message = "";

            message += "Random Gameplay: " + randomGameplay + "\n";
            message += "Game Logic Running: " + gameLogicRunning + "\n";
            message += "Current Customer: " + currentCustomer + "\n";
            message += "Random Customer: " + newJobChance + "/" + newJobLimit + "\n";
            message += "Pet Weights: ";
            for (int i = 0; i < randomPetWeights.Length; i++)
            {
                message += randomPetWeights[i] + " ";
            }
            message += "\n-----------------\n\n";
            for (int i = 0; i < actionList.Count; i++)
            {
                // Marks the current action with "> " so the queue position is visible.
                if (i == currentActionIndex)
                {
                    message += "> ";
                }
                else
                {
                    message += "   ";
                }
                message += actionList[i].ToString() + " (" + actionList[i].getActionPriority() + ")\n";
                // A separator after each end-of-block action shows where blocks split.
                if (actionList[i].isEndLogicBlock())
                {
                    message += "-----------------\n";
                }

            }

            // The window is 340 pixels wide at 10 pixels from the right edge and fills the screen
            // height minus 20.
            Rect rectangle = new Rect(Screen.width - 350, 10, 340, Screen.height - 20);
            GUILayout.BeginArea(rectangle, "Game Logic Queue", "window");
            scrollPosition = GUILayout.BeginScrollView(scrollPosition);
            GUILayout.Label(message);


            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }

        if (animalDebugConsoleVisible)
        {
            GUI.depth = -10;
            // Lists each pet's scene name, display name, ids, state, diagnosis result, remaining
            // days and pick-up flag.
            string message = "Pet ID Counter: " + WbPet.petIdCounter + "\n----------------\n\n";

            foreach (KeyValuePair<string, WbPet> entry in WbPet.petList)
            {
                message += "Pet: " + entry.Value.gameObject.name + "\n";
                message += "Pet Name: " + WbTextProvider.getText(entry.Value.getNameId()) + "\n";
                message += "Pet ID: " + entry.Value.getPetId() + "\n";
                message += "Pet List ID: " + entry.Key + "\n";
                message += "Pet State: " + entry.Value.getPetState() + "\n";
                message += "Pet Diag Correct: " + entry.Value.isDiagCorrect() + "\n";
                message += "Days to Stay: " + entry.Value.getDaysToStay() + "\n";
                message += "Pick Up Started: " + entry.Value.pickUpActionStarted +"\n";
                message += "-----------------------------\n";
            }
            // Placed to the left of the queue window so the two do not overlap.
            Rect rectangle = new Rect(Screen.width - 557, 10, 190, Screen.height - 20);
            GUILayout.BeginArea(rectangle, "Animals in Scene", "window");
            scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2);
            GUILayout.Label(message);


            GUILayout.EndScrollView();
            GUILayout.EndArea();

        }

    }
}
