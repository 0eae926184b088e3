/// <summary>
/// Condition that a living pet's stay has ended, so the pet can be picked up.
/// </summary>
public class WbConPickUpPet : WbCondition {
   private string petId = "";
   private int startHour = 9;
   public WbConPickUpPet() {
   }

   public override bool checkCondition(){
      // Passes when the pet is not dead and has no days left. With exactly zero days left it also
      // waits until START_HOUR (default 9), while a negative count passes at any hour. Example:
      // zero days left fails at 8:30 and passes at 9:00.
      if (petId!=null && petId!="" && WbPet.getPet(petId)!=null)
         return (WbPet.getPet(petId).getPetState() != WbPetState.Death) && (WbPet.getPet(petId).getDaysToStay() <= 0)
            && (WbTimeSystem.getInstance().getDateTime().Hour >= startHour || (WbPet.getPet(petId).getDaysToStay() < 0));
      return false;
   }

   public override void setParameter(string key, string value){
      switch (key){
         case "PET_ID":
            petId = value;
            break;
         case "START_HOUR":
            startHour = System.Convert.ToInt32(value);
            break;
      }
   }

   public override string getStateString() {
      return "Tier " + petId + " wird um " + startHour + " abgeholt";
   }
}
