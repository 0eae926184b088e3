using UnityEngine;

/**
 * @brief Die Komponente sorgt dafür, dass die Kamera nicht in Objekte reinfährt (z.B. Hauswand).
 *
 * Befindet sich die Kamera innerhalb der Bounding-Box des Objekts (zuzüglich eines
 * Sicherheitsabstands) und ist niemand im Haus, wird die Kamera über einen
 * Kollisionsversatz angehoben. Andernfalls wird der Versatz zurückgesetzt.
 */
public class WbCamHouseTrigger : WbBaseBehaviour{
	private bool firstTime;

	private Vector3 boundBoxMin;
	private Vector3 boundBoxMax;
	private float minX;
	
	private float minZ;
	
	private float offsetFactor;
	private float offsetMulti;
	private Vector3 newOffsetVec;
	
	private WbCamGameLogic currentCamLogic;
	
	private float safetyMargin;
	
	public void Start(){
		// The world-space bounds are read once, so moving the object later leaves this box stale.
		boundBoxMax = gameObject.renderer.bounds.max;
		boundBoxMin = gameObject.renderer.bounds.min;
		// The box is widened by 100 units on each x and z side.
		safetyMargin = 100f;
		offsetMulti = 1f;
	}
	
	/**
	 * Berechnet in jedem Frame den Kollisionsversatz der Spielkamera
	 * und übergibt ihn an die aktuelle Kameralogik.
	 */
	public override void wbUpdate (){
		// Only the game logic takes a collision offset. Other camera logics are left untouched.
		if(WbCamMain.getInstance().getCurrentCamLogic()!=null && WbCamMain.getInstance().getCurrentCamLogic() is WbCamGameLogic)
		{
			// Only x and z are tested, so the camera's height does not matter here.
			if((WbCamMain.getInstance().transform.position.x>(boundBoxMin.x-safetyMargin))
				&& (WbCamMain.getInstance().transform.position.x<(boundBoxMax.x+safetyMargin))
				&& (WbCamMain.getInstance().transform.position.z>(boundBoxMin.z-safetyMargin))
				&& (WbCamMain.getInstance().transform.position.z<(boundBoxMax.z+safetyMargin))
				&& (!WbHouse.getInstance().getIsSomeoneInTheHouse())
			){
				// The distance to the nearest widened box side on x is larger the deeper the
				// camera is inside.
				minX = Mathf.Min((boundBoxMax.x+safetyMargin) - (WbCamMain.getInstance().transform.position.x),(WbCamMain.getInstance().transform.position.x)-(boundBoxMin.x-safetyMargin)) ;
				minZ = Mathf.Min((boundBoxMax.z+safetyMargin) - (WbCamMain.getInstance().transform.position.z),(WbCamMain.getInstance().transform.position.z)-(boundBoxMin.z-safetyMargin)) ;
				// Geometric mean, rounded. For example, minX 400 and minZ 100 give sqrt(40000) =
				// 200.
				offsetFactor = Mathf.Round(Mathf.Abs(Mathf.Sqrt(minX*minZ)));
				
				currentCamLogic = (WbCamGameLogic) WbCamMain.getInstance().getCurrentCamLogic();
				// Only y is set; x and z stay zero. The upper bound keeps the raised camera at
				// height 1500 or lower, so a camera at y 1200 is lifted by at most 300.
				newOffsetVec.y = Mathf.Clamp(offsetFactor * offsetMulti,0f,1500-WbCamMain.getInstance().transform.position.y);
				currentCamLogic.setCollisionOffset(newOffsetVec);
			}else{
				// With several triggers, each one overwrites the offset every frame.
				currentCamLogic = (WbCamGameLogic) WbCamMain.getInstance().getCurrentCamLogic();
				currentCamLogic.setCollisionOffset(new Vector3(0,0,0));
			}
		}
	}
}
