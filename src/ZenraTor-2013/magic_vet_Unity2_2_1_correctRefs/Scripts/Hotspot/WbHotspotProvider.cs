/*
 * Holds hotspot textures and hands itself to the diagnose GUI singleton on Start.
 */
using UnityEngine;

public class WbHotspotProvider : WbBaseBehaviour {

	public Texture[] hotspotTextures;
	
	public WbHotspotProvider ()
	{
	}

    public void Start() {
		WbDiagnoseGui.getInstance().registerHotspotTexture(this);
    }
}
