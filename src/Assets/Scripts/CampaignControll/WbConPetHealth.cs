/// <summary>
/// Condition that compares the pet counter with LIMIT, either for the one pet type given by
/// PET_TYPE or, by default, summed over all six types.
/// </summary>
public class WbConPetHealth : WbCondition {
   /// <summary>
   /// -1 means all types; any other value is cast straight to WbPetType.
   /// </summary>
   private int petType = -1;
   private int limitNr = 1;

   public WbConPetHealth() {
   }

   public override bool checkCondition() {
      // Example: with no PET_TYPE and LIMIT 3, two cats and one pig give 3 >= 3, which is true.
      if (petType == -1)
         return (WbPetCounter.getCounter(WbPetType.Cat) + WbPetCounter.getCounter(WbPetType.Dog) + WbPetCounter.getCounter(WbPetType.Foal) + WbPetCounter.getCounter(WbPetType.Horse) + WbPetCounter.getCounter(WbPetType.Pig) + WbPetCounter.getCounter(WbPetType.Rabbit) >= limitNr);
      else
         return (WbPetCounter.getCounter((WbPetType)petType) >= limitNr);
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "PET_TYPE":
            petType = System.Convert.ToInt32(value);
            break;
         case "LIMIT":
            limitNr = System.Convert.ToInt32(value);
            break;
      }
   }

   public override string getStateString() {
      return WbPetCounter.getCounter((WbPetType)petType) + " von " + limitNr + " Tier vom Typ " + petType + "  geheilt ";
   }

   /// <summary>
   /// No state is saved, since the counts live in WbPetCounter.
   /// </summary>
   public override string getConditionState() {
      return "";
   }

   public override void setConditionState(string stateString) {}
}
