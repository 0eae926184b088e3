using System.Collections.Generic;

/// <summary>
/// Klasse WbTrigger
///
/// Verwaltet eine Liste von Conditions und Aktionen.
/// Definiert ob der Trigger versteckt ist (Anzeige in der HUD).
/// </summary>
public class WbTrigger {

	private List<WbCondition> conditions = new List<WbCondition>();
	private List<WbTriggerAction> actions = new List<WbTriggerAction>();
	private string descriptionId = "";
	private bool hide;
	private bool wasActionAdded = false;

	public WbTrigger() {
	}

	/// <summary>
	/// addCondition
	/// </summary>
	/// <param name="con">
	/// A <see cref="WbCondition"/>
	/// </param>
	public void addCondition(WbCondition con) {
		//die condition wird zur conditionlist hinzugefuegt
		this.conditions.Add(con);
	}

	/// <summary>
	/// checkConditions
	/// </summary>
	/// <returns>
	/// true, wenn alle Conditions erfuellt sind
	/// </returns>
	public bool checkConditions() {
		//hier alle Conditions pruefen
		foreach (WbCondition con in this.conditions) {
			// Stops at the first unmet condition; a trigger with no conditions is always
			// satisfied.
			if (!con.checkCondition()) {
				return false;
			}
		}

		//wenn conditions true so sollen actions zu der action liste hinzugefuegt werden. zuerst aber die actions an actionmanager uebergeben
		if (!this.wasActionAdded) {
			for (int i = 0; i < this.actions.Count; i++) {
				WbGameLogicManager.getInstance().addAction(this.actions[i]);
				if (WbCampaign.isTutorial) {
					// The tutorial priority is set after the action has been handed to addAction.
					this.actions[i].setActionPriority(199);
				}
			}
			if (this.actions.Count > 0) {
				// Marks the last action of this trigger as the end of its block.
				this.actions[this.actions.Count - 1].setEndLogicBlock(true);
			}
			this.wasActionAdded = true;
		}
		return true;
	}

	/// <summary>
	/// addAction
	/// </summary>
	/// <param name="action">
	/// A <see cref="WbTriggerAction"/>
	/// </param>
	public void addAction(WbTriggerAction action) {
		this.actions.Add(action);
	}

	public string getDescriptionId() {
		return this.descriptionId;
	}

	public void setDescriptionId(string descriptionId) {
		this.descriptionId = descriptionId;
	}

	public bool isHidden() {
		return this.hide;
	}
	
	public void hideTrigger(bool hide) {
		this.hide = hide;
	}
	
	public List<WbCondition> getTriggerConditions() {
		return this.conditions;
	}
	
	public List<WbTriggerAction> getTriggerActions() {
		return this.actions;
	}

	/// <summary>
	/// True once the actions have been queued.
	/// </summary>
	public bool wasTriggerd() {
		return this.wasActionAdded;
	}
}
