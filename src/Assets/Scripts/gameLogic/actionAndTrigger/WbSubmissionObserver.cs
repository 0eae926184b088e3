// Notified by WbSubmission when one of its triggers has fired.
public interface WbSubmissionObserver {
	void triggerChanged(WbTrigger trigger);
}
