/// <summary>
/// Latching condition that becomes true once a pet reaches the configured state, as reported
/// through the pet observer.
/// </summary>
public class WbConPetStateChange : WbCondition, WbPetObserver {
   private string petId = "";
   private WbPetState petState;
   private bool conState = false;
   private bool isRegisterd = false;

   public WbConPetStateChange() {
   }

   public override bool checkCondition() {
      // Registration waits for the first check, so state changes that happen before it are not
      // seen.
      if (!isRegisterd) {
         WbPet.registerPetObserver(this);
         isRegisterd = true;
      }
      return conState;
   }

   public void petChange(string petId, WbPetState petState) {
      // An empty PET_ID matches any pet. The OR keeps the result true once it has been set.
      if (this.petId == "") {
         conState = conState || (petState == this.petState);
      } else {
         conState = conState || ((this.petId != null) && (this.petId == petId) && (petState == this.petState));
      }
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "PET_ID":
            petId = value;
            break;
         case "PET_STATE":
            petState = (WbPetState)System.Convert.ToInt32(value);
            break;
      }
   }

   public override string getStateString() {
      return " - ";
   }
}
