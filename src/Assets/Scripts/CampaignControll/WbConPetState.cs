/// <summary>
/// Condition on one pet, looked up by PET_ID. It checks either whether the pet's diagnosis check
/// returns 2, or whether a chosen value is at or below LIMIT.
/// </summary>
public class WbConPetState : WbCondition {
   private string valueToCheck = "HEALTH";
   private float limitValue;
   private string petId;
   private bool checkDiagnose = false;

   public WbConPetState() {
   }

   public override bool checkCondition() {
      WbPet pet = WbPet.getPet(petId);
      // A pet id that is unknown or unset fails the condition instead of throwing.
      if (pet == null) return false;
      if (checkDiagnose)
         return pet.isDiagCorrect() == 2;
      float checkValue = 0;
      // HEALTH is the only value handled. Any other VALUE leaves checkValue at 0, which then
      // passes for any limit of 0 or more.
      switch (valueToCheck) {
         case "HEALTH":
            checkValue = pet.getHealth();
            break;
      }
      return checkValue <= limitValue;
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "PET_ID":
            petId = value;
            break;
         case "VALUE":
            valueToCheck = value;
            break;
         case "LIMIT":
            limitValue = System.Convert.ToSingle(value);
            break;
         case "DIAG":
            checkDiagnose = System.Convert.ToBoolean(value);
            break;
      }
   }

   public override string getStateString() {
      if (checkDiagnose)
         return "Ueberpruefe ob Diagnose fuer Tier " + petId + "erfolgreich war";
      return "Ueberpruefe Wert " + valueToCheck + " bei Tier " + petId + " <= " + limitValue + " ist";
   }
}
