/*
 * Draws a fixed board of instrument slots, each a background plate with an icon. The look of each
 * slot depends on whether the premium or basic version of that instrument has been bought.
 * wbUpdate only runs the IN/GO/OUT transition that moves innerContentRect horizontally, and
 * renderMe draws every slot inside that rect so they all move together.
 */
using UnityEngine;

public class WbInstrumenteScreen : WbBuchhaltungScreen {
	
	public GUIStyle[] instrumentsPremium;
	public GUIStyle[] instrumentsBasic;
	public GUIStyle[] instrumentsOutline;
	
	public GUIStyle backBasic;
	public GUIStyle premiumBack;
	public GUIStyle inactiveBack;
	
	/// <summary>
	/// Plates and icons are paired by index: instrumentBack[a] goes with instrument[a] and with the
	/// style arrays at [a]. The first nine slots step down to the right and the rest step up to the
	/// right.
	/// </summary>
	private Rect[] instrumentBack = {new Rect(15,310,50,40),new Rect(55,335,50,40),
									 new Rect(95,355,50,40),new Rect(135,380,50,40),
									 new Rect(175,400,50,40),new Rect(215,425,50,40),
									 new Rect(255,445,50,40),new Rect(295,470,50,40),
									 new Rect(335,485,50,30),new Rect(285,255,50,40),
									 new Rect(325,230,50,40),new Rect(365,210,50,40),
									 new Rect(405,185,50,40),new Rect(445,165,50,40),
									 new Rect(485,145,50,40),new Rect(525,120,50,40),
									 new Rect(565,100,50,40)};
	private Rect[] instrument        = {new Rect(15,295,70,70),new Rect(55,320,66,66),
									new Rect(95,345,70,70),new Rect(135,370,70,70),
									new Rect(175,395,70,70),new Rect(215,420,70,70),
									new Rect(255,445,70,70),new Rect(295,470,66,66),
									new Rect(335,470,60,60),new Rect(282,240,70,70),
									new Rect(322,215,66,66),new Rect(362,190,70,70),
									new Rect(402,165,70,70),new Rect(442,140,70,70),
									new Rect(482,115,70,70),new Rect(522,90,70,70),
									new Rect(560,65,70,70)
									};
	
	private Rect innerContentRect = new Rect(0,0,800,534);
	
	// Karte ohne Blaettern
	public override void Start () {
		base.Start();
		type = screenTypes.NO_PAGER;
	}
	
	public override void wbUpdate () {
		base.wbUpdate();
		if(state!=states.OFF){
			switch(state){
				case states.IN:
					// When fading reaches exactly 1, the panel is in place and the state becomes
					// GO, where nothing moves. Once the state is OUT, it slides right toward 600
					// and then the WbBuchhaltung component is asked to show nextScreen.
					innerContentRect.x = WbGuiComponents.brrr(-500,0,fading);
					if(fading==1){
						fading = 0;
						state = states.GO;
					}
					break;
				case states.GO:
					break;
				case states.OUT:
					innerContentRect.x = Mathf.SmoothStep(0,600,fading);
					if(fading==1){
						fading=0;
						state = states.OFF;
						GetComponent<WbBuchhaltung>().setScreen(nextScreen);
					}
					break;
			}
		}
	}
	
	public override void renderMe (Rect contentRect) {
		if(state!=states.OFF){
			base.renderMe(contentRect);
			GUI.BeginGroup(contentRect);
			
			GUI.BeginGroup(innerContentRect);
			
			// Only indices 0 to 14 are drawn. Each is cast to WbInstruments for the content lookup
			// and also indexes all five arrays, so each array must hold at least 15 entries.
			for(int a = 0; a < 15; a++) {
								// Premium is checked first, so a slot with both versions bought
								// shows premium. The basic lookup runs only when premium is not
								// bought.
								if(WbContentProvider.getContentData(WbBuyInstrumentsScreen.getInstrumentContentString((WbInstruments)a, WbInstrumentTypes.PREMIUM)).getAvailability()==WbContentAvailability.Bought) {
									GUI.Label(instrumentBack[a],"",premiumBack);
									GUI.Label(instrument[a],"",instrumentsPremium[a]);
								} else if(WbContentProvider.getContentData(WbBuyInstrumentsScreen.getInstrumentContentString((WbInstruments)a, WbInstrumentTypes.BASIC)).getAvailability()==WbContentAvailability.Bought) {
									GUI.Label(instrumentBack[a],"",backBasic);
									GUI.Label(instrument[a],"",instrumentsBasic[a]);
								} else {
									GUI.Label(instrumentBack[a],"",inactiveBack);
									// The outline is drawn at alpha 0.7, and the value is set back
									// to 1 right after so the dimming does not carry into the next
									// slot's plate.
									WbGuiManager.setGlobalAlphaValue(0.7f);
									GUI.Label(instrument[a],"",instrumentsOutline[a]);
									WbGuiManager.setGlobalAlphaValue(1);
								}
							}
			
			GUI.EndGroup();
			
			GUI.EndGroup();
		}
	}
}
