/// <summary>
/// Condition that counts how often the vet plays actions of one type and passes once the count
/// reaches LIMIT. It registers as an action observer on the first check, so actions played before
/// then are not counted.
/// </summary>
public class WbConVetActionPlayed : WbCondition, WbVetActionObserver {
   private WbVetActionType vetActionType;
   /// <summary>
   /// With the default of 0, the condition passes immediately.
   /// </summary>
   private int limit = 0;
   private int currentvetActionPlayed = 0;
   private bool isRegisterd = false;

   public WbConVetActionPlayed() {}

   public override bool checkCondition() {
      if (!isRegisterd) {
         WbVetAction.registerVetActionObserver(this);
         isRegisterd = true;
      }
      return (limit <= currentvetActionPlayed);
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "VETACTION_TYPE":
            vetActionType = (WbVetActionType)System.Convert.ToInt32(value);
            break;
         case "LIMIT":
            limit = System.Convert.ToInt32(value);
            break;
      }
   }

   public void actionPlayed(WbVetActionType actionType) {
      // Actions of other types are ignored.
      if (actionType == vetActionType)
         currentvetActionPlayed++;
   }

   public override string getStateString() {
      return currentvetActionPlayed + " von " + limit + " von Aktion " + vetActionType + " gespielt";
   }

   /// <summary>
   /// Saving the count lets progress survive a reload.
   /// </summary>
   public override string getConditionState() {
      return "" + currentvetActionPlayed;
   }

   public override void setConditionState(string stateString) {
      currentvetActionPlayed = System.Convert.ToInt32(stateString.Split(' ')[1]);
   }
}
