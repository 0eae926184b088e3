using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Klasse WbCampaign
///
/// Campaign-Verwaltung.
/// Enthaelt eine Liste von Missionen und die aktuelle Missions-Nummer.
/// Die Missionen werden aus XML gelesen und dann als WbMission abgelegt.
/// </summary>

public class WbCampaign : WbGameObject, WbPersistanceable, WbStateable {

	/// <summary>
	/// The last entry is treated as the tutorial mission (see initMission); entries are indexed by
	/// mission number.
	/// </summary>
	public TextAsset[] missionDescriptions;
	/// <summary>
	/// -1 means no mission is loaded (sandbox mode); commonUpdate and getState check for it.
	/// </summary>
	private int currentMissionNr = -1;
	private WbMission currentMission;
	private WbSubmission currentSubmission;
	private WbTrigger currentTrigger;
	private WbCondition currentCondition;
	private WbTriggerAction currentTriggerAction;
	private string currentConditionKey;
	private string currentActionKey;
	private int conditionCounter;
	
	public static bool isTutorial;
	private static WbCampaign instance;

	//DEBUG
	public bool debugConsoleVisible = false;

	//Gibt die Instanz des Singeltons zurueck
	public static WbCampaign getInstance() {
		return instance;
	}

	/// <summary>
	/// The singleton is set only here, so getInstance returns null before wbStart and again after
	/// wbDelete.
	/// </summary>
	public override void wbStart() {
		base.wbStart();
		instance = this;
	}
	
	/// <summary>
	/// Resets the parser state and the static tutorial flag so a later campaign does not inherit
	/// them.
	/// </summary>
	public override bool wbDelete() {
		this.currentMissionNr = -1;
		this.currentMission = null;
		this.currentSubmission = null;
		this.currentTrigger = null;
		this.currentCondition = null;
		this.currentTriggerAction = null;
		this.currentConditionKey = null;
		this.currentActionKey = null;
		WbCampaign.isTutorial = false;
		instance = null;
		return false;
	}

	/// <summary>
	/// initiiert Mission
	/// </summary>
	/// <param name="missionNr">missionNr
	/// Mission Nummer des ermittelten Levels
	/// </param>
	public void initMission(int missionNr) {
		// Cleared first so that every early return below leaves the tutorial flag false.
		WbCampaign.isTutorial = false;
		// -1 returns without touching currentMissionNr or currentMission.
		if (missionNr == -1) {
			WbMessageConsole.printMessage("Kein Szenario definiert. Spiel laeuft im Sandbox-Modus.", WbMessageType.Info);
			return;
		}
	
		this.currentMissionNr = missionNr;
		// An out-of-range number is reported and reset to -1, so the campaign then behaves like
		// sandbox mode.
		if (this.currentMissionNr >= this.missionDescriptions.Length) {
			WbMessageConsole.printMessage("Keine Mission definiert fuer Missions-Nr: " + missionNr, WbMessageType.Error);
			this.currentMissionNr = -1;
			return;
		}
		
		//ob es sich um die tutorial-mission handelt
		if (this.currentMissionNr == this.missionDescriptions.Length - 1) {
			WbCampaign.isTutorial = true;
		}
		
		WbMessageConsole.printMessage("Lade Mission: " + missionNr, WbMessageType.Info);
		bool buildWinAction = false;
		
		// Elements are handled in document order and the current* fields carry context between
		// them. The XML order therefore matters: a trigger needs an open submission,
		// condition_type must precede its key/value pairs, and each key must precede its value.
		WbSimpleXmlParser parser = new WbSimpleXmlParser(this.missionDescriptions[this.currentMissionNr].text, true);
		foreach (WbXmlElement elem in parser.getXmlElements()) {
			if (elem.type == WbXmlElementType.OpeningTag) {
				switch (elem.elementName) {
				case "mission":
					this.currentMission = new WbMission();
					break;
				// loose_condition and submission build the same object; only the closing tag
				// decides where it goes.
				case "loose_condition":
					this.currentSubmission = new WbSubmission();
					break;
				case "submission":
					this.currentSubmission = new WbSubmission();
					break;
				case "trigger":
					this.currentTrigger = new WbTrigger();
					// The trigger is registered on opening, so conditions and actions parsed later
					// fill the already attached object.
					this.currentSubmission.addTrigger(this.currentTrigger);
					break;
				case "win_actions":
					// While set, action_type entries go to the mission's win actions instead of
					// the current trigger.
					buildWinAction = true;
					break;
				}
			}

			if (elem.type == WbXmlElementType.ClosingTag) {
				switch (elem.elementName) {
				case "submission":
					this.currentMission.addSubmission(this.currentSubmission);
					// Condition numbers restart per submission. getState and setState match on
					// them within the current submission only.
					this.conditionCounter = 0;
					break;
				case "loose_condition":
					// Overwrites the scenario priority that was set on these actions when they
					// were parsed. Or-combination means any single loose trigger ends the mission
					// as lost.
					this.currentMission.setLooseTrigger(this.currentSubmission);
					this.currentSubmission.setTriggerCombination(WbTriggerLogicCombination.Or);
					this.conditionCounter = 0;
					break;
				case "win_actions":
					buildWinAction = false;
					this.conditionCounter = 0;
					break;
				}
			}

			if (elem.type == WbXmlElementType.Data) {
				switch (elem.elementName) {
				case "mission_title":
					this.currentMission.setTitleId(elem.data);
					break;
				case "normal_service":
					WbGameLogicManager.getInstance().setRandomGamePlay(System.Convert.ToBoolean(elem.data));
					break;
				case "trigger_text":
					this.currentTrigger.setDescriptionId(elem.data);
					break;
				case "hide_trigger":
					this.currentTrigger.hideTrigger(System.Convert.ToBoolean(elem.data));
					break;
				case "condition_type":
					this.currentCondition = null;
					// Convert.ToInt32 throws on non-numeric data. An unknown number leaves
					// currentCondition null, so the following condition_key/condition_value pairs
					// are ignored.
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.TimeProceed)
						this.currentCondition = new WbConTimeProceed ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.PetStateChange)
						this.currentCondition = new WbConPetStateChange ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.ObjectBought)
						this.currentCondition = new WbConObjectBought ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.PickUpPet)
						this.currentCondition = new WbConPickUpPet ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.VetConditionChanged)
						this.currentCondition = new WbConVetState ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.PetHealthChange)
						this.currentCondition = new WbConPetHealth ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.ReadBook)
						this.currentCondition = new WbConReadBook ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.SubmissionState)
						this.currentCondition = new WbConSubmissionState ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.Cleanliness)
						this.currentCondition = new WbConPenClean ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.MgPlayed)
						this.currentCondition = new WbConMgPlayed ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.Move)
						this.currentCondition = new WbConMove ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.Hud)
						this.currentCondition = new WbConHud ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.VetActionPlayed)
						this.currentCondition = new WbConVetActionPlayed ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.GUIState)
						this.currentCondition = new WbConGUIState ();
					if (System.Convert.ToInt32(elem.data) == (int) WbConditionType.PetState)
						this.currentCondition = new WbConPetState ();
					
					// Only recognised conditions consume a number, e.g. three conditions in one
					// submission get 0, 1, 2.
					if (currentCondition != null) {
						currentCondition.setConditionNumber(conditionCounter);
						this.conditionCounter++;
						this.currentTrigger.addCondition(this.currentCondition);
					}
					break;
				case "condition_key":
					if (this.currentCondition != null)
						this.currentConditionKey = elem.data;
					break;
				case "condition_value":
					if (this.currentCondition != null) {
						// The key is cleared after use, so a value without a preceding key is
						// passed with a null key.
						this.currentCondition.setParameter(this.currentConditionKey, elem.data);
						this.currentConditionKey = null;
					}
					break;
				case "action_type":
					this.currentTriggerAction = null;
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.CreatePet)
						this.currentTriggerAction = new WbActCreatePet ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ShowMessage)
						this.currentTriggerAction = new WbActShowMessage ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ShowDialog)
						this.currentTriggerAction = new WbActShowDialog ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.CreateCustomer)
						this.currentTriggerAction = new WbActCreateCustomer ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ChangeGuiState)
						this.currentTriggerAction = new WbActChangeGuiState ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ArrangeScene)
						this.currentTriggerAction = new WbActArrangeScene ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.PickUpPet)
						this.currentTriggerAction = new WbActPickUpPet ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.SendCustomerAway)
						this.currentTriggerAction = new WbActSendCustomerAway ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ShowBill)
						this.currentTriggerAction = new WbActShowBillScreen ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ShowLoosePopUp)
						this.currentTriggerAction = new WbActShowLoosePopUp ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.WinScenario)
						this.currentTriggerAction = new WbActWinScenario ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.SetGameCam)
						this.currentTriggerAction = new WbActSetGameCam ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.WaitTime)
						this.currentTriggerAction = new WbActWaitTime ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.PetInPen)
						this.currentTriggerAction = new WbActPetInPen ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.IncreaseVetValues)
						this.currentTriggerAction = new WbActIncreaseVetValues ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.RingBell)
						this.currentTriggerAction = new WbActRingBell ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.ShowHudButton)
						this.currentTriggerAction = new WbActShowHudButton ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.FlashObject)
						this.currentTriggerAction = new WbActFlashObject ();
					if (System.Convert.ToInt32(elem.data) == (int) WbTriggerActionType.SetRandomCustomer)
						this.currentTriggerAction = new WbActSetRandomCustomer ();
					
					if (currentTriggerAction != null) {
						// Win actions have this overwritten by addWinAction, and loose actions by
						// setLooseTrigger.
						this.currentTriggerAction.setActionPriority(WbGameLogicManager.SCENARIO_ACTION_PRIORITY);
						if (buildWinAction)
							this.currentMission.addWinAction(this.currentTriggerAction);
						else
							this.currentTrigger.addAction(this.currentTriggerAction);
					}
					break;
				case "action_key":
					if (this.currentTriggerAction != null)
						this.currentActionKey = elem.data;
					break;
				case "action_value":
					if (this.currentTriggerAction != null) {
						this.currentTriggerAction.setParameter(this.currentActionKey, elem.data);
						this.currentActionKey = null;
					}
					break;
				case "bought_content":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						//schauen, ob irgendwelche buecher gekauft sind und dementsprechend reiten
						if (elem.data.StartsWith("Book")) {
							WbBookshelf.readBook(elem.data);
						}
						WbContentProvider.buyContent(elem.data, false);
					}
					break;
				case "available_content":
					//wird  fuer buecher gebraucht, die freigeschaltet sind. buecher, die gar nicht da sind, sollen auch noch nicht freigeschaltet werden
					if (!elem.data.StartsWith("Book") || WbContentProvider.getContentData(elem.data) == null || WbContentProvider.getContentData(elem.data).getAvailability() != WbContentAvailability.NotAvailable) {
						WbContentProvider.makeContentObjectAvailable(elem.data);
					}
					break;
				case "hour":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbTimeSystem.getInstance().setStartHour(System.Convert.ToInt32(elem.data));
					}
					break;
				case "ta_energy":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbVet.getInstance().setEnergy(Convert.ToSingle(elem.data));
					}
					break;
				case "ta_fitness":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbVet.getInstance().setFitness(Convert.ToSingle(elem.data));
					}
					break;
				case "ta_sport":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbVet.getInstance().setSport(Convert.ToSingle(elem.data));
					}
					break;
				case "ta_freetime":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbVet.getInstance().setFreeTime(Convert.ToSingle(elem.data));
					}
					break;
				case "budget_easy":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						// Only the budget matching the current severity is applied; the other two
						// entries are parsed and ignored.
						if (WbBalanceDataProvider.getServerity() == WbServerity.Easy)
							WbVet.getInstance().setMoney(Convert.ToInt32(elem.data));
					}
					break;
				case "budget_medium":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						if (WbBalanceDataProvider.getServerity() == WbServerity.Medium)
							WbVet.getInstance().setMoney(Convert.ToInt32(elem.data));
					}
					break;
				case "budget_hard":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						if (WbBalanceDataProvider.getServerity() == WbServerity.Hard)
							WbVet.getInstance().setMoney(Convert.ToInt32(elem.data));
					}
					break;
				case "reputation":
					//wenn spiel von mission geladen wird, dann soll der content der mission auf jeden fall in diesem status beruecksichtigt werden
					//ansonsten muesste im save game noch der gesamt content-status gespeichert werden
					if (WbGameManager.getInstance().getChoosenGameState() != WbGameManagerState.LoadGame) {
						WbVet.getInstance().setReputation(Convert.ToSingle(elem.data));
					}
					break;
				}
			}
		}
	}
	
	public override void commonUpdate() {
		//nur falls Submissions vorhanden sind, werden diese auch geprueft
		if (this.currentMissionNr != -1 && this.currentMission != null) {
			this.currentMission.checkSubmissions();
		}
	}
	
	/// <summary>
	/// Restores from a save by re-parsing the mission XML into fresh objects, then applying the
	/// submission index and the trigger and condition states. Only KeyNotFoundException is caught;
	/// parse or index errors propagate.
	/// </summary>
	public void setState(WbObjectState stateObject)	{
		try	{
			initMission(stateObject.getIntAttribute("MISSION_NR"));
			if (this.currentMission == null) {
				return;
			}
			
			this.currentMission.setSubmissionNr(stateObject.getIntAttribute("SUBMISSION_NR"));
			this.currentMission.getCurrentSubmission().setCheckTriggerStates(stateObject.getStringAttribute("TRIGGER_STATES"));
			
			// Format "nr state#nr state", e.g. "0 3#2 5". Each condition receives its whole entry,
			// including the number prefix.
			string[] conditionStateString = stateObject.getStringAttribute("CONDITION_STATES").Split(new Char[] {'#'});

			for (int iTrigger = 0; iTrigger < this.currentMission.getCurrentSubmission().getTriggerList().Count; iTrigger++) {
				WbTrigger trigger = this.currentMission.getCurrentSubmission().getTriggerList()[iTrigger];
				for (int iCondition = 0; iCondition < trigger.getTriggerConditions().Count; iCondition++) {
					WbCondition condition = trigger.getTriggerConditions()[iCondition];
					for (int iSplit = 0; iSplit < conditionStateString.Length; iSplit++) {
						string[] conditionString = conditionStateString[iSplit].Split(new Char[] {' '});
						// Entries without a space, including the empty ones left by doubled or
						// trailing '#', are skipped.
						if (conditionString.Length > 1 && (Convert.ToInt32(conditionString[0]) == condition.getConditionNumber())) {
							condition.setConditionState(conditionStateString[iSplit]);
						}
					}
				}
			}
		}
		catch (KeyNotFoundException)	{
			WbMessageConsole.printMessage("Fehler beim setzen des Status von " + name, WbMessageType.Error);
		}
	}

	public WbObjectState getState()	{
		WbObjectState os = new WbObjectState(getFullPrefabPath());
		// MISSION_NR is always written; the other attributes are written only when a mission
		// exists.
		os.addIntAttribute("MISSION_NR", this.currentMissionNr);
		if (this.currentMission == null) {
			return os;
		}
		os.addIntAttribute("SUBMISSION_NR", this.currentMission.getCurrentSubmissionNr());
		
		List<bool> triggerStates = this.currentMission.getCurrentSubmission().getCheckTriggerStates();
		string triggerStatesString = "";
		for (int i = 0; i < triggerStates.Count; i++) {
			// bool.ToString yields "True"/"False", e.g. "False True", which setCheckTriggerStates
			// parses back with Convert.ToBoolean.
			triggerStatesString += triggerStates[i];
			if (i < triggerStates.Count - 1) {
                triggerStatesString += " ";
			}
		}
		os.addStringAttribute("TRIGGER_STATES", triggerStatesString);
		
		string conditionStatesString = "";
		for (int iTriggerState = 0; iTriggerState < this.currentMission.getCurrentSubmission().getTriggerList().Count; iTriggerState++) {
			WbTrigger triggerState = this.currentMission.getCurrentSubmission().getTriggerList()[iTriggerState];
			bool triggerWithState = false;
			for (int iCondition = 0; iCondition < triggerState.getTriggerConditions().Count; iCondition++) {
				WbCondition condition = triggerState.getTriggerConditions()[iCondition];
				// Conditions that return null have no state worth saving and are left out of the
				// string.
				if (condition.getConditionState() != null) {
					conditionStatesString += condition.getConditionNumber() + " " + condition.getConditionState();
					triggerWithState = true;
					if (iCondition < triggerState.getTriggerConditions().Count - 1) {
                        conditionStatesString += "#";
					}
				}
			}
			if (triggerWithState && iTriggerState < this.currentMission.getCurrentSubmission().getTriggerList().Count - 1) {
				conditionStatesString += "#";
			}
		}
		os.addStringAttribute("CONDITION_STATES", conditionStatesString);
		
		return os;
	}
	
	/// <summary>
	/// Gibt Mission zurueck.
	/// </summary>
	/// <returns>
	/// The current mission.
	/// </returns>
	public WbMission getCurrentMission() {
		return this.currentMission;
	}
	
	public int getCurrentMissionNr() {
		return this.currentMissionNr;
	}
	
	//DEBUG:
	public void OnGUI() {
		// Debug only. It needs a current mission and a current submission whenever it is visible.
		if (this.debugConsoleVisible) {
			// A lower depth draws this window above GUI elements with a higher depth.
			GUI.depth = -10;
			//Triggerliste
			List<WbTrigger> triggerList = this.currentMission.getCurrentSubmission().getTriggerList();
			List<bool> checkTriggerStatus = this.currentMission.getCurrentSubmission().getCheckTriggerStates();
			string tirggerText = "";
			for (int i = 0; i < triggerList.Count; i++) {
				if (triggerList[i].isHidden()) {
					tirggerText += triggerList[i].ToString();
				}
				else {
					tirggerText += WbTextProvider.getText(triggerList[i].getDescriptionId());
				}
				// Inverted because false in checkTriggerStates means the trigger has already
				// fired.
				tirggerText += " (Ausgefuehrt: " + (!checkTriggerStatus[i]) + ")\n";
				//Triggerkonditionsliste
				List<WbCondition> condList = triggerList[i].getTriggerConditions();
				for (int j = 0; j < condList.Count; j++) {
					tirggerText += "   " + (j + 1) + ". " + condList[j].ToString() + "\n" +
							"      Status: " + condList[j].getStateString() + "\n" +
							"      Ausgeloest: " + condList[j].checkCondition() + "\n" +
							"      Con-Nr: " + condList[j].getConditionNumber() + "\n";
				}
				tirggerText += "-----------------\n";
			}
			Rect triggerListRect = new Rect(Screen.width - 450, 10, 440, Screen.height - 20);
			GUILayout.BeginArea(triggerListRect, "Trigger Liste", "window");
			GUILayout.Label(tirggerText);
			GUILayout.EndArea();
		}
	}
}
