using System.Collections.Generic;

/// <summary>
/// Klasse WbMission
///
/// Haelt die gesamte Missionsinformation.
/// Enthaelt Submissions und loose_conditionen
/// Organisiert die Submissions
/// </summary>
public class WbMission {
	private List<WbSubmission> submissions = new List<WbSubmission>();
	private WbSubmission looseTrigger;
	private List<WbTriggerAction> winActions = new List<WbTriggerAction>();
	private WbSubmission currentSubmission;
	/// <summary>
	/// Stays -1 until the first checkSubmissions call, or until setSubmissionNr is called.
	/// </summary>
	private int currentSubmissionNr = -1;
	private bool missionDone;
	
	//id des titels
	private string titleId = "";
	
	public WbMission() {
	}
	
	/// <summary>
	/// addelt neue submission
	/// </summary>
	/// <param name='submission'>
	/// Submission.
	/// </param>
	public void addSubmission(WbSubmission submission) {
		this.submissions.Add(submission);
	}
	
	/// <summary>
	/// Returns the current submission.
	/// </summary>
	/// <returns>
	/// The current submission.
	/// </returns>
	public WbSubmission getCurrentSubmission() {
		return this.currentSubmission;
	}
	
	public int getCurrentSubmissionNr() {
		return this.currentSubmissionNr;
	}
	
	public void setSubmissionNr(int nr) {
		this.currentSubmissionNr = nr;
		// Throws ArgumentOutOfRangeException for a number outside the submission list.
		this.currentSubmission = this.submissions[this.currentSubmissionNr];
	}
	
	public int getNrOfSubmissions() {
		return this.submissions.Count;
	}
	
	//set-getter
	public string getTitleId() {
		return this.titleId;
	}
	
	public void setTitleId(string titleId) {
		this.titleId = titleId;
	}
	
	public bool isMissionDone() {
		return this.missionDone;
	}
	
	public WbSubmission getLooseTrigger() {
		return this.looseTrigger;
	}
	
	public void setLooseTrigger(WbSubmission looseTrigger) {
		// Applies to actions already added, so the loose submission must be complete before this
		// call.
		foreach (WbTrigger trigger in looseTrigger.getTriggerList()) {
			foreach (WbTriggerAction action in trigger.getTriggerActions()) {
				action.setActionPriority(WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY);
			}
		}
		this.looseTrigger = looseTrigger;
	}

	public void addWinAction(WbTriggerAction action) {
		// Win actions always end up with the loose/win priority, whatever was set before.
		action.setActionPriority(WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY);
		this.winActions.Add(action);
	}
	
	/// <summary>
	/// prueft, ob aktuelle submission abgeschlossen ist und ob verloren wurde
	/// </summary>
	public void checkSubmissions() {
		//hier muss geprueft werden, ob eine Submission zu Ende ist und ggf die naechste zu starten ist.
		///ausserdem muss geprueft werden, ob die looseSubmissions (Endloss-Pruefung) eingetreten ist
		
		if (this.submissions.Count <= 0 || this.missionDone) {
			// falls keine Submissions definiert sind, wird auch nichts geprueft
			return;
		}
		
		//am anfang ist currentSubmission natuerlich auch null
		if (this.currentSubmission == null) {
			// The first call starts submission 0.
			this.currentSubmissionNr = 0;
			this.currentSubmission = this.submissions[this.currentSubmissionNr];
		}
		
		// At most one submission is advanced per call; the next one is first checked on the
		// following call.
		if (this.currentSubmission.checkTrigger()) {
			if (this.currentSubmissionNr < this.submissions.Count - 1) {
				this.currentSubmissionNr++;
				this.currentSubmission = this.submissions[this.currentSubmissionNr];
				WbMessageConsole.printMessage("Starte naechste Submission.", WbMessageType.Info);
				WbGuiManager mgr = WbGuiManager.getInstance();
				mgr.activateMcHuepf(WbMcHuepf.WbMcHuepfMessage.TASKFINISHED);
			}
			else {
				// missionDone stops all further checks; the win actions are queued exactly once.
				this.missionDone = true;
				WbMessageConsole.printMessage("Mission erfolgreich abgeschlossen.", WbMessageType.Info);
				//hier die aktionen bzgl mission bestanden wird ausgefuehrt
				for (int i = 0; i < this.winActions.Count; i++) {
					WbGameLogicManager.getInstance().addAction(this.winActions[i]);
				}
			}
		}
		// Skipped when this call just won the mission. A mission with submissions needs a
		// loose_condition, because looseTrigger is used here without a check.
		if (!this.missionDone && this.looseTrigger.checkTrigger()) {
			this.missionDone = true;
			WbMessageConsole.printMessage("Mission verloren.", WbMessageType.Info);
			
			this.missionDone = true;
		}
	}
}
