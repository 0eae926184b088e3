using System.Collections.Generic;
using System;

/// <summary>
/// Klasse WbSubmission
///
/// Eine Submission enthaelt die Logik fuer eine konkrete Missions-Einheit.
/// Werden mehrere Trigger angelegt, ist die Submission abgeschlossen, wenn
/// ein oder alle Conditions des Triggers erfuellt sind. In diesem Fall wird als
/// naechste Submission die Submission der Mission gestartet.
/// Zu jeder Submission liegt die entspechende Trigger- und Conditions-Liste.
/// Das Text Objekt der Submission enthaelt die Anzeige-Konfiguration, die als
/// "To-Do-Liste" in der HUD eingeblendet wird.
/// </summary>
public class WbSubmission {
	private WbTriggerLogicCombination triggerCombination;
	private List<WbTrigger> trigger = new List<WbTrigger>();
	/// <summary>
	/// Parallel to the trigger list: true means still pending, false means the trigger has fired.
	/// </summary>
	private List<bool> checkTriggerStates = new List<bool>();
	private string descriptionId = "";
	
	private List<WbSubmissionObserver> observer = new List<WbSubmissionObserver>();
	
	public WbSubmission() {
	}
	
	/// <summary>
	/// Fuegt einen neuen Trigger und definiert die Liste der Conditions.
	/// </summary>
	/// <param name="trigger">
	/// The trigger.
	/// </param>
	public void addTrigger(WbTrigger trigger) {
		this.trigger.Add(trigger);
		// New triggers start as pending.
		this.checkTriggerStates.Add(true);
	}
	
	/// <summary>
	/// Prueft vorhandene Trigger mit der defnierten Logik ("oder", bzw "und").
	/// </summary>
	/// <returns>
	/// The trigger.
	/// </returns>
	public bool checkTrigger() {
		// With no triggers, And returns true and Or returns false.
		bool returnValue = false;
		if (WbTriggerLogicCombination.And == this.triggerCombination) {
			returnValue = true; //setzen fuer und combination, weil im haeufigsten fall returncondition und combination eh true und es einfach weniger lesbar waere, buttum-up methode anzuwenden
		} else {
			returnValue = false;
		}
		for (int iTrigger = 0; iTrigger < this.trigger.Count; iTrigger++) {
			if (this.checkTriggerStates[iTrigger]) {
				if (this.triggerCombination == WbTriggerLogicCombination.And) {
					// Satisfied triggers are latched and never rechecked. An And submission
					// therefore completes once every trigger has been satisfied at some point, not
					// necessarily at the same time.
					if (!this.trigger[iTrigger].checkConditions()) {
						returnValue = false;
					} else {
						this.checkTriggerStates[iTrigger] = false;
						// Observers are told once per trigger, at the moment it latches.
						foreach (WbSubmissionObserver sub in this.observer) {
							sub.triggerChanged(this.trigger[iTrigger]);
						}
					}
				}
				if (this.triggerCombination == WbTriggerLogicCombination.Or) {
					// Every trigger satisfied in this pass is latched. Fired triggers no longer
					// count, so Or is true only in the call where a trigger fires.
					if (this.trigger[iTrigger].checkConditions()) {
						returnValue = true;
						this.checkTriggerStates[iTrigger] = false;
						foreach (WbSubmissionObserver sub in this.observer) {
							sub.triggerChanged(this.trigger[iTrigger]);
						}
					}
				}
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Gibt die ID des Texts aus der TexproviderDB fuer den Task im HUD zurueck.
	/// </summary>
	/// <returns>
	/// The descriptionId.
	/// </returns>
	public string getDescriptionId() {
		return this.descriptionId;
	}
	
	/// <summary>
	/// Setzt die ID des Texts.
	/// </summary>
	/// <param name="descriptionId">
	/// The descriptionId.
	/// </param>
	public void setDescriptionId(string descriptionId) {
		this.descriptionId = descriptionId;
	}
	
	/// <summary>
	/// Gibt eine Liste der Texts des Triggers der Submission im HUD zurueck
	/// </summary>
	/// <returns>
	/// The trigger text.
	/// </returns>
	public string[] getTriggerText() {
		// Hidden triggers are left out, so index i here matches index i in getTriggerStates.
		int counter = 0;
		for (int iTrigger = 0; iTrigger < this.trigger.Count; iTrigger++) {
			if (!this.trigger[iTrigger].isHidden()) {
				counter++;
			}
		}
		string[] returnArray = new String[counter];
		int realTriggerCount = 0;
		for (int iTrigger = 0; iTrigger < this.trigger.Count; iTrigger++) {
			if (!this.trigger[iTrigger].isHidden()) {
				returnArray[realTriggerCount] = this.trigger[iTrigger].getDescriptionId();
				realTriggerCount++;
			}
		}
		return returnArray;
	}
	
	/// <summary>
	/// ueberprueft, ob ein trigger ok ist. acuh die trigger die bereits einmal ausgefuehrt wurden
	/// </summary>
	/// <returns>
	/// The trigger states.
	/// </returns>
	public bool[] getTriggerStates() {
		//count, weil trigger nur angezeigt werden, wenn sie nicht auf hide sind
		int counter = 0;
		for (int iTrigger = 0; iTrigger < this.trigger.Count; iTrigger++) {
			if (!this.trigger[iTrigger].isHidden()) {
				counter++;
			}
		}
		bool[] returnArray = new bool[counter];
		int realTrigger = 0;
		for (int iTrigger = 0; iTrigger < this.trigger.Count; iTrigger++) {
			if (!this.trigger[iTrigger].isHidden()) {
				// Fired triggers report true without rechecking. For pending triggers
				// checkConditions can queue their actions as a side effect.
				returnArray[realTrigger] = !this.checkTriggerStates[iTrigger] || this.trigger[iTrigger].checkConditions();
				realTrigger++;
			}
		}
		return returnArray;
	}
	
	/// <summary>
	/// Setzt die Logik (LogicCombination).
	/// </summary>
	/// <param name='combination'>
	/// Combination.
	/// </param>
	public void setTriggerCombination (WbTriggerLogicCombination combination) {
		this.triggerCombination = combination;
	}
	
	/// <summary>
	/// Registers the submission observer.
	/// </summary>
	/// <param name='observer'>
	/// Observer.
	/// </param>
	public void registerSubmissionObserver (WbSubmissionObserver observer) {
		// Duplicate registrations are ignored.
		if (!this.observer.Contains(observer)) {
			this.observer.Add(observer);
		}
	}
	
	/// <summary>
	/// Removes the submission observer.
	/// </summary>
	/// <param name='observer'>
	/// Observer.
	/// </param>
	public void removeSubmissionObserver(WbSubmissionObserver observer) {
		this.observer.Remove(observer);
	}

	/// <summary>
	/// Gets the trigger list.
	/// </summary>
	/// <returns>
	/// The trigger list.
	/// </returns>
	public List<WbTrigger> getTriggerList() {
		return this.trigger;
	}
	
	public List<bool> getCheckTriggerStates() {
		return this.checkTriggerStates;
	}
	
	public void setCheckTriggerStates(String triggerStates) {
		List<bool> triggerStatesList = new List<bool>();
		// The string must hold one entry per trigger. An empty string yields one empty entry, and
		// Convert.ToBoolean throws FormatException on it.
		string[] triggerStatesString = triggerStates.Split(new Char[] {' '});
		foreach (string state in triggerStatesString) {
			triggerStatesList.Add(Convert.ToBoolean(state));
		}
		this.checkTriggerStates = triggerStatesList;
	}
}
