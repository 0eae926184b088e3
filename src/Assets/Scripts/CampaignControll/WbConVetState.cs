/// <summary>
/// Condition that compares one vet attribute, chosen by VALUE, with LIMIT. By default it checks at
/// or below the limit; when CHECKFOR is BIGGER_THAN_LIMIT it checks above it.
/// </summary>
public class WbConVetState : WbCondition {
   private string valueToCheck = "HEALTH";
   private float limitValue;
   /// <summary>
   /// A CHECKFOR value other than the two known words leaves this unchanged.
   /// </summary>
   private bool smallerOrEqual = true;

   public WbConVetState() {
   }

   public override bool checkCondition() {
      float checkValue = 0;
      // An unknown VALUE name leaves checkValue at 0, so the comparison runs against 0.
      switch (valueToCheck) {
         case "HEALTH":
            checkValue = WbVet.getInstance().getHealth();
            break;
         case "ENERGY":
            checkValue = WbVet.getInstance().getEnergy();
            break;
         case "FITNESS":
            checkValue = WbVet.getInstance().getFitness();
            break;
         case "SPORT":
            checkValue = WbVet.getInstance().getSport();
            break;
         case "RELAX":
            // RELAX reads the vet's free time.
            checkValue = WbVet.getInstance().getFreeTime();
            break;
         case "REPUTATION":
            checkValue = WbVet.getInstance().getReputation();
            break;
         case "NOT_MONEY":
            // NOT_MONEY returns at once and ignores CHECKFOR. It passes while money is strictly
            // below the limit: 99 against 100 passes, 100 does not.
            return WbVet.getInstance().getMoney() < limitValue;
      }
      if(smallerOrEqual)
         return checkValue <= limitValue;
      return checkValue > limitValue;
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "VALUE":
            valueToCheck = value;
            break;
         case "LIMIT":
            limitValue = System.Convert.ToSingle(value);
            break;
         case "CHECKFOR":
            if(value == "SMALLER_OR_EQUAL"){
               smallerOrEqual = true;
            }
            else if(value == "BIGGER_THAN_LIMIT"){
               smallerOrEqual = false;
            }
            break;
      }
   }

   public override string getStateString() {
      return "Grenzwert " + limitValue + " von " + valueToCheck + " ueberpruefen.";
   }
}
