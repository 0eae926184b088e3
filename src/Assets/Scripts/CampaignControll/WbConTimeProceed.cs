/// <summary>
/// Condition that waits MINUTES of game time, counted from its first check.
/// </summary>
public class WbConTimeProceed : WbCondition {
   private int minutesToWait;
   private long endTime=-1;

   public WbConTimeProceed() {
   }

   public override bool checkCondition() {
      // -1 marks an unset deadline. The first check sets it to the current game time plus the
      // wait; for example, game time 120 and MINUTES 30 give 150.
      if (endTime==-1){
         endTime = WbTimeSystem.getInstance().getGameTime() + minutesToWait;
      }
      return (WbTimeSystem.getInstance().getGameTime() >= endTime);
   }
   
   public override void setParameter(string key, string value) {
      switch (key) {
         case "MINUTES":
            minutesToWait = System.Convert.ToInt32(value);
            break;
      }
   }

   public override string getStateString() {
      return "Loest aus um: " + endTime;
   }

   public override string getConditionState() {
      // Saves the absolute deadline, so a restored condition does not restart its wait.
      return ""+endTime;
   }

   public override void setConditionState(string stateString) {
      endTime = System.Convert.ToInt64(stateString.Split(' ')[1]);
   }
}
