/// <summary>
/// Debug overlay that shows allocated and total memory for the two memory pools reported by
/// UnityEngine.WiiPerf. It refreshes the text every updateInterval seconds and draws it in the
/// top-left corner when the game manager allows GUI drawing.
/// </summary>
public class WbMemDisplay : WbBaseBehaviour {
   public UnityEngine.GUIStyle textStyle;
   public float updateInterval = 0.5f;
   
   private float timeleft;
   private string msg="";
   
   public WbMemDisplay() {}
   
   public void Start() {
      // Keeps the component alive across scene loads.
      UnityEngine.Object.DontDestroyOnLoad(this);
      timeleft = updateInterval;  
   }

    
   private void OnGUI() {
      if(WbGameManager.getInstance().getDrawGUI()){
         wbOnGUI();
      }
   }
   
   public void wbOnGUI() {
      // The negative depth draws this label in front of GUI elements with a higher depth.
      UnityEngine.GUI.depth = -20;
      UnityEngine.Rect rect = new UnityEngine.Rect(20, 20, 200, 30);
      UnityEngine.GUI.Label(rect, msg, textStyle);
   }

   public override void wbUpdate() {
      timeleft -= UnityEngine.Time.deltaTime;
      if( timeleft <= 0.0 )
      {
         // Bytes are divided by 1,000,000, so the figures are decimal megabytes; 12,345,678 bytes
         // shows as 12.35 MB.
         msg = "Mem1: "+string.Format("{0:F2} MB", UnityEngine.WiiPerf.Memory1Allocated() / 1000000.0F) + " / "+
               string.Format("{0:F2} MB", UnityEngine.WiiPerf.Memory1Total() / 1000000.0F)+ "\n";
         msg += "Mem2: "+string.Format("{0:F2} MB", UnityEngine.WiiPerf.Memory2Allocated() / 1000000.0F) + " / "+
               string.Format("{0:F2} MB", UnityEngine.WiiPerf.Memory2Total() / 1000000.0F)+ "\n";
           // Resets to the full interval instead of adding to it, so any overshoot is dropped.
           timeleft = updateInterval;
      }   
   }
}
