/// <summary>
/// Condition that passes once every existing pen has a cleanness of at least 0.9. Null slots in the
/// pen array are skipped, and an empty array passes.
/// </summary>
public class WbConPenClean : WbCondition {
   public WbConPenClean() {
   }

   public override bool checkCondition() {
      WbPen[] pens = WbPen.getAllPens();
      for (int i = 0; i < pens.Length; ++i) {
         if (pens[i] != null && pens[i].getPenCleanness() < 0.9f) {
            return false;
         }
      }
      return true;
   }

   public override void setParameter(string key, string value) {
   }

   public override string getStateString() {
      return " - ";
   }
}
