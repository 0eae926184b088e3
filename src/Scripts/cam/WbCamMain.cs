using UnityEngine;

/**
 * @brief Komponente der Hauptkamera: wendet die aktuelle Kameralogik an und blendet eine Textur ueber das Bild.
 */
public class WbCamMain : MonoBehaviour
{
	private static WbCamMain instance;

	private WbCamLogic currentCamLogic;

	private Texture overlayTexture;
	private float overlayAlpha;

	public static WbCamMain getInstance()
	{
		return instance;
	}

	public void Awake()
	{
		instance = this;
	}

	/**
	 * Raeumt die alte Kameralogik auf und initialisiert die neue.
	 */
	public void setCamLogic(WbCamLogic camLogic)
	{
		if (currentCamLogic != null)
		{
			currentCamLogic.cleanCam(transform);
		}
		currentCamLogic = camLogic;
		if (currentCamLogic != null)
		{
			currentCamLogic.initCam(transform);
		}
	}

	public WbCamLogic getCurrentCamLogic()
	{
		return currentCamLogic;
	}

	/**
	 * Zeigt die Textur mit der Deckkraft alpha ueber dem ganzen Bild (null blendet sie aus).
	 */
	public void showTexture(Texture texture, float alpha)
	{
		overlayTexture = texture;
		overlayAlpha = alpha;
	}

	public void LateUpdate()
	{
		if (currentCamLogic != null)
		{
			currentCamLogic.updateCam(transform);
		}
	}

	public void OnGUI()
	{
		if (overlayTexture == null)
		{
			return;
		}
		WbGuiManager.setGlobalAlphaValue(overlayAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlayTexture);
		WbGuiManager.setGlobalAlphaValue(1);
	}
}
