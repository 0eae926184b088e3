/*
 * A floating score label that rises 60 pixels per second, sways sideways with growing amplitude,
 * and fades in and out over two seconds. Update and renderMe are called each frame until done
 * returns true.
 */
using UnityEngine;

public class WbMgArcardePoints
{
	private float elapsedTime;
	
	private int points;
	
	private GUIStyle pointStyle;

	private float buoyancySpeed;
	
	float maxTime = 2.0f;
	
	Vector2 size;
	Rect actRect;
	float sinVal;
	float multiplier;
	
	public WbMgArcardePoints(int points, Vector2 position, GUIStyle pointStyle) {
		this.points = points;
		this.pointStyle = pointStyle;
		size = pointStyle.CalcSize(new GUIContent("" + points));
		actRect = new Rect(position.x - size.x/2, position.y - size.y/2, size.x, size.y);
		buoyancySpeed = 60.0f;
		multiplier = 0.0f;
	}
	
	public void Update() {
		elapsedTime += Time.deltaTime;
		// The sway offset adds up in x; after one second multiplier is 2, so one frame moves the
		// label by at most 2 pixels.
		actRect.x += Mathf.Sin(sinVal)*multiplier;
		multiplier += 2*Time.deltaTime;
		sinVal += 5*Time.deltaTime;
		actRect.y -= buoyancySpeed*Time.deltaTime;
	}
	
	public bool done(){
		return elapsedTime > maxTime;
	}
	
	public void renderMe() {
		if (elapsedTime <= 0.5f) {
			// Fades in over the first half second, for example to 0.5 alpha at 0.25 s, and fades
			// out from 1.5 s, to 0.5 at 1.75 s.
			WbGuiManager.setGlobalAlphaValue(elapsedTime*2);
		} else if (elapsedTime >= 1.5f && elapsedTime <= 2.0f) {
			WbGuiManager.setGlobalAlphaValue((2-elapsedTime)*2);
		}
		else if (elapsedTime > 2.0f) {
			WbGuiManager.setGlobalAlphaValue(0.0f);
		}	
		
		GUI.Label(actRect, "" + points, pointStyle);
		
		WbGuiManager.setGlobalAlphaValue(1f);
	}
	
}
