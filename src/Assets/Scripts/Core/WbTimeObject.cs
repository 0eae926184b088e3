/// <summary>
/// Base for objects that register with the time system on start and then receive its time-step and
/// new-day calls.
/// </summary>
public abstract class WbTimeObject : WbGameObject {
   protected WbTimeObject() {
   }

   public virtual void onTimeStep (int timeSteps, System.DateTime gameTime) {
   } 

   public virtual void onNewDay (System.DateTime gameTime) {
   }

   public override void wbStart() {
      base.wbStart();
      WbTimeSystem.getInstance().registerTimeObject(this);
   }
}
