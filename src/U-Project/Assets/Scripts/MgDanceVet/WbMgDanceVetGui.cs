/*
 * Draws a two-column bar: a background, a divider, one hit zone per controller column and the
 * moving item icons, whose lists are handed in through setNunchuk, setRemote and setBoth.
 * setNunchukHitState and setRemoteHitState set a column's hit result and restart its timer.
 * wbUpdate advances that timer only in GAME and drops the column back to Normal after
 * timeToShowHit. renderHitState reads the same timers on every GUI pass to fade the right or wrong
 * overlay in and out. Start must run before rendering, because it builds the rectangles from
 * hitAreaRect.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgDanceVetGui : WbMgGuiMaster {
	
		/// <summary>
		/// Normal is 0, so a fresh instance starts with both columns in Normal, and the switches in
		/// renderHitState draw nothing for it.
		/// </summary>
		public enum WbMgPlayHorse01HitState{ Normal=0, Right=1,Wrong=2 }; 
		public GUIStyle backgroundStyle;
		public GUIStyle separationLine;
		public GUIStyle hitAreaNunchuk;
		public GUIStyle hitAreaRemote;
		public GUIStyle nunchukNormalStyle;
		public GUIStyle nunchukWrongStyle;
		public GUIStyle nunchukRightStyle;
		public GUIStyle remoteNormalStyle;
		public GUIStyle remoteWrongStyle;
		public GUIStyle remoteRightStyle;
	
		/// <summary>
		/// The lists are kept by reference, so changes the caller makes appear on the next GUI
		/// pass. They must be set before the first render in an active state, because the foreach
		/// loops read them directly.
		/// </summary>
		private	List<WbMgPlayHorse01Item> nunchukList;
		private	List<WbMgPlayHorse01Item> remoteList;
		private List<WbMgPlayHorse01Item> bothList;
	
		private	Vector2 nunchukSize;
		private	Vector2 remoteSize;
	
		/// <summary>
		/// Set in the Inspector, in backgroundRect coordinates. Start copies its y and height into
		/// both column zones, so later edits move only the test overlay.
		/// </summary>
		public Rect hitAreaRect;
		private Rect backgroundRect;
		private Rect separationLineRect;
		private Rect hitAreaRemoteRect;
		private Rect hitAreaNunchukRect;
	
	
		WbMgPlayHorse01HitState nunchukState;
		WbMgPlayHorse01HitState remoteState;
		/// <summary>
		/// Seconds since the last hit state was set; both wbUpdate and renderHitState read these.
		/// </summary>
		float fadeTimeRemote;
		float fadeTimeNunchuk;
		float timeToShowHit;
		public GUIStyle hitAreaRectTest;

		// Leiste links: Nunchuk-Spalte um x 31, Remote-Spalte um x 90; das Trefferfeld kommt aus dem Inspector
		public override void Start() {
			base.Start();
			// The rects after backgroundRect are drawn inside the group it opens, so they are
			// relative to its top-left corner. Columns: nunchuk 3–58, divider 60–61, remote
			// 62–117.
			backgroundRect = new Rect(20, 120, 122, 480);
			separationLineRect = new Rect(60, 0, 2, 480);
			hitAreaNunchukRect = new Rect(3, hitAreaRect.y, 56, hitAreaRect.height);
			hitAreaRemoteRect = new Rect(62, hitAreaRect.y, 56, hitAreaRect.height);
			// Icons are as wide as a column and centred on the item position; an item at (31, 200)
			// gives the rect (3, 160, 56, 80).
			nunchukSize = new Vector2(56, 80);
			remoteSize = new Vector2(56, 80);
			// Overlay length in seconds: a 0.1 s fade-in and a fade-out after 0.4 s in
			// renderHitState; alpha is left alone in between.
			timeToShowHit = 0.5f;
		}

	    public override void wbUpdate() {
			
			base.wbUpdate();
			
			// Timers run only in GAME, so an overlay shown when the pause menu opens stays frozen
			// until play resumes.
			if(guiState == WbMgGuiState.GAME){
		        if(remoteState != WbMgPlayHorse01HitState.Normal)
				{			
					fadeTimeRemote += Time.deltaTime;
					// The state ends on the first frame past 0.5 s, and the timer is zeroed for
					// the next hit.
					if(fadeTimeRemote > timeToShowHit)
					{
						fadeTimeRemote = 0.0f;
						remoteState = WbMgPlayHorse01HitState.Normal;
						
					}
				}
				
				if(nunchukState != WbMgPlayHorse01HitState.Normal)
				{			
					fadeTimeNunchuk += Time.deltaTime;
					if(fadeTimeNunchuk > timeToShowHit)
					{
						fadeTimeNunchuk = 0.0f;
						nunchukState = WbMgPlayHorse01HitState.Normal;
						
					}
				}
			}
	    }
	
		public override void  renderMe() {
				
			switch(guiState) {
				case WbMgGuiState.FADE_IN:
				case WbMgGuiState.GAME:
				case WbMgGuiState.PAUSEMENU:
				case WbMgGuiState.FADE_OUT:
					// Background uses topGroupRect coordinates; everything after
					// BeginGroup(backgroundRect) is local to it and clipped by it. Both EndGroup
					// calls must stay paired with these.
					GUI.BeginGroup(topGroupRect);
					renderBackground();
					GUI.BeginGroup(backgroundRect);
					renderSeparation();
					renderHitArea();
					renderNunchuck();
					renderRemote();
					renderBoth();
					// Drawn last inside the group so the hit overlays lie over the icons.
					renderHitState();
					GUI.EndGroup();
					GUI.EndGroup();
									
					break;
			}
			
			// The base GUI is drawn after the bar, so it appears above it.
			base.renderMe();
		}
	
		public void renderBackground() {
			GUI.Label(backgroundRect,"",backgroundStyle);
		}
		
		public void renderSeparation() {
			GUI.Label(separationLineRect,"", separationLine);
		}
	
		public void renderHitArea() {	
			GUI.Label(hitAreaRect,"", hitAreaRectTest);	
			GUI.Label(hitAreaNunchukRect,"",hitAreaNunchuk);
			GUI.Label(hitAreaRemoteRect,"", hitAreaRemote);
		}
	
	
		public void renderNunchuck() {	
			foreach(WbMgPlayHorse01Item item in nunchukList){
				Vector2 pos = item.getPosition();
				Rect rect = new Rect(pos.x-(nunchukSize.x/2), pos.y-(nunchukSize.y/2),nunchukSize.x,nunchukSize.y);	
				GUI.Label(rect, "", nunchukNormalStyle);
			}	
		}
		public void renderRemote() {	
			foreach(WbMgPlayHorse01Item item in remoteList){
				Vector2 pos = item.getPosition();
				Rect rect = new Rect(pos.x-(remoteSize.x/2), pos.y-(remoteSize.y/2),remoteSize.x,remoteSize.y);		
				GUI.Label(rect, "", remoteNormalStyle);			
			}
		}	
		
		public void renderBoth() {	
			foreach(WbMgPlayHorse01Item item in bothList) {
				Vector2 pos = item.getPosition();
				
				
				Rect rect = new Rect(pos.x-(nunchukSize.x/2), pos.y-(nunchukSize.y/2),nunchukSize.x ,nunchukSize.y);		
				GUI.Label(rect, "", nunchukNormalStyle);
				
				
				// Each entry draws two icons: the nunchuk one centred on pos.x and the remote one
				// 58 further right; pos.x 31 puts them at x 3 and 61.
				Rect rect2 = new Rect(pos.x-(remoteSize.x/2)+58, pos.y-(remoteSize.y/2),remoteSize.x, remoteSize.y);		
				GUI.Label(rect2, "", remoteNormalStyle);
			}
		}
	
		public void renderHitState() {	
			// With timeToShowHit 0.5, fadeTime 0.05 gives alpha 0.05*5/0.5 = 0.5. After 0.4 s the
			// second branch lowers alpha, which reaches 0 at 0.5 s.
			if(fadeTimeNunchuk < (timeToShowHit/5)) {
				WbGuiManager.setGlobalAlphaValue((fadeTimeNunchuk*5)/timeToShowHit);
			} else if(fadeTimeNunchuk > (timeToShowHit*4)/5) {
				WbGuiManager.setGlobalAlphaValue((timeToShowHit-fadeTimeNunchuk)*5/fadeTimeNunchuk);
			}
	
			switch(nunchukState) {
				case WbMgPlayHorse01HitState.Wrong:
					GUI.Label(hitAreaNunchukRect,"",nunchukWrongStyle);
					break;
				
				case WbMgPlayHorse01HitState.Right:
					GUI.Label(hitAreaNunchukRect,"",nunchukRightStyle);
					break;
				default:
					break;
			}
			// Alpha goes back to 1 after each column so one fade does not leak into the other
			// column or into later GUI calls.
			WbGuiManager.setGlobalAlphaValue(1.0f);
			
			if(fadeTimeRemote < (timeToShowHit/5)) {
				WbGuiManager.setGlobalAlphaValue((fadeTimeRemote*5)/timeToShowHit);
			} else if(fadeTimeRemote > (timeToShowHit*4)/5) {
				WbGuiManager.setGlobalAlphaValue((timeToShowHit-fadeTimeRemote)*5/fadeTimeRemote);
			}
	
			switch(remoteState) {
				case WbMgPlayHorse01HitState.Wrong:
					GUI.Label(hitAreaRemoteRect,"", remoteWrongStyle);
					break;
				
				case WbMgPlayHorse01HitState.Right:
					GUI.Label(hitAreaRemoteRect,"", remoteRightStyle);
					break;
				default:
					break;
			}
			WbGuiManager.setGlobalAlphaValue(1.0f);
		}
	
		public Rect getHitAreaRect() {	
		
			return hitAreaRect;
		}
		public void setNunchuk(List<WbMgPlayHorse01Item> nunchukList) {
		
			this.nunchukList = nunchukList;
		}
		public void setRemote(List<WbMgPlayHorse01Item> remoteList) {
	
			this.remoteList = remoteList;
		}
		public void setBoth(List<WbMgPlayHorse01Item> bothList) {	
		
			this.bothList = bothList;
		}
	
		/// <summary>
		/// Resetting the timer means a new hit during a running overlay gets the full 0.5 s again.
		/// </summary>
		public void setRemoteHitState(WbMgPlayHorse01HitState remoteState) {
			this.remoteState = remoteState;
			fadeTimeRemote = 0.0f;
		}
	
		public void setNunchukHitState(WbMgPlayHorse01HitState nunchukState) {
			this.nunchukState = nunchukState;
			fadeTimeNunchuk = 0.0f;
		}
	
		public void reset() {
			nunchukState = WbMgPlayHorse01HitState.Normal;
			remoteState = WbMgPlayHorse01HitState.Normal;
			fadeTimeNunchuk = 0.0f;
		}
		
}
