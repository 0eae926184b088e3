/// <summary>
/// Condition that passes once at least LIMIT triggers of the current submission have fired. The
/// first check registers with the submission and counts the trigger states that are already false;
/// each later triggerChanged adds one.
/// </summary>
public class WbConSubmissionState : WbCondition, WbSubmissionObserver {
   /// <summary>
   /// With the default of zero, the condition passes on its first check.
   /// </summary>
   private int limit=0;
   private int currentCount;
   private bool isObserverRegisterd = false;
   
   public WbConSubmissionState() {}

   public override bool checkCondition() {
      if (!isObserverRegisterd){
         WbCampaign.getInstance().getCurrentMission().getCurrentSubmission().registerSubmissionObserver(this);
         // Entries that are false in the trigger state list are counted, so progress made before
         // registration is included.
         currentCount = WbCampaign.getInstance().getCurrentMission().getCurrentSubmission().getCheckTriggerStates().FindAll(open => !open).Count;
         isObserverRegisterd=true;
      }
      
      return (currentCount >= limit);
   }
   public void triggerChanged(WbTrigger trigger){
      // Every notification adds one, whichever trigger it names.
      currentCount++;
   }
   public override void setParameter(string key, string value){
      switch (key){
         case "LIMIT":
            limit = System.Convert.ToInt32(value);
            break;
      }
   }
   public override string getStateString() {
      return currentCount + " von " + limit + " Triggern ausgefuehrt";
   }

   public override string getConditionState() {
      return ""+currentCount;
   }
   
   public override void setConditionState(string stateString) {
      currentCount = System.Convert.ToInt32(stateString.Split(' ')[1]);
   }
}
