/*
 * Draws a vertical bar with a nunchuk column and a remote column, the items from three lists
 * supplied by the owner (nunchuk-only, remote-only and both), and a hit marker for each column.
 * The owner sets the item lists through setNunchuk, setRemote and setBoth, and they must be set
 * before renderMe runs in a drawing state, because the render loops iterate them directly.
 * setNunchukHitState and setRemoteHitState show a Right or Wrong marker over that column's hit
 * area. wbUpdate returns the marker to Normal after timeToShowHit seconds, counting only while the
 * GUI is in GAME state. All item drawing happens inside a group opened with backgroundRect, so
 * item positions are relative to the bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgPlayHorse01Gui : WbMgGuiMaster {

    /// <summary>
    /// Display state of one column's hit marker. Normal draws no marker; Right and Wrong pick the
    /// matching style in renderHitState.
    /// </summary>
    public enum WbMgPlayHorse01HitState {
        Normal,
        Right,
        Wrong
    }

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
    /// The lists are held by reference from the caller, so items added, moved or removed there show
    /// on the next render without calling the setters again.
    /// </summary>
    private List<WbMgPlayHorse01Item> nunchukList;
    private List<WbMgPlayHorse01Item> remoteList;
    private List<WbMgPlayHorse01Item> bothList;
    /// <summary>
    /// Icon sizes. The render methods centre each icon on its item position by subtracting half of
    /// these.
    /// </summary>
    private Vector2 nunchukSize;
    private Vector2 remoteSize;

    private Rect hitAreaRect;
    private Rect backgroundRect;
    private Rect separationLineRect;
    private Rect hitAreaRemoteRect;
    private Rect hitAreaNunchukRect;

    /// <summary>
    /// Marker states and their timers. Each timer counts seconds since its state was last set and
    /// is zeroed whenever that state changes.
    /// </summary>
    private WbMgPlayHorse01HitState nunchukState;
    private WbMgPlayHorse01HitState remoteState;
    private float fadeTimeRemote;
    private float fadeTimeNunchuk;
    private float timeToShowHit;

    // Leiste links: Nunchuk-Spalte um x 31, Remote-Spalte um x 90, Trefferfeld unten (ein Symbol verlaesst es, bevor es bei Screen.height entfernt wird)
    public override void Start() {
        base.Start();
        // The rects below are relative to backgroundRect because they are drawn inside a group
        // opened with it, so separationLineRect at y 0 starts at the top of the bar.
        backgroundRect = new Rect(20, 120, 122, 480);
        separationLineRect = new Rect(60, 0, 2, 480);
        // hitAreaRect spans both columns and is only handed out through getHitAreaRect; drawing
        // uses the two per-column rects.
        hitAreaRect = new Rect(0, 340, 122, 73);
        hitAreaNunchukRect = new Rect(3, 340, 56, 73);
        hitAreaRemoteRect = new Rect(62, 340, 56, 73);
        nunchukSize = new Vector2(56, 73);
        remoteSize = new Vector2(56, 73);
        // A Right or Wrong marker stays for half a second; see wbUpdate.
        timeToShowHit = 0.5f;
    }

    public override void wbUpdate() {

        base.wbUpdate();

        #region Normal, wenn in gewisser Zeit kein Treffer oder Fehler
        // The timers advance only in GAME, so during pause or fades a marker that is showing is
        // held rather than expiring.
        if (guiState == WbMgGuiMaster.WbMgGuiState.GAME) {

            if (remoteState != WbMgPlayHorse01HitState.Normal) {
                fadeTimeRemote += Time.deltaTime;
                // Example: with deltaTime 0.02 the timer passes 0.5 after 26 frames, then the
                // state returns to Normal and the timer is zeroed.
                if (fadeTimeRemote > timeToShowHit) {
                    fadeTimeRemote = 0;
                    remoteState = WbMgPlayHorse01HitState.Normal;
                }
            }

            if (nunchukState != WbMgPlayHorse01HitState.Normal) {
                fadeTimeNunchuk += Time.deltaTime;
                if (fadeTimeNunchuk > timeToShowHit) {
                    fadeTimeNunchuk = 0;
                    nunchukState = WbMgPlayHorse01HitState.Normal;
                }
            }
        }
        #endregion
    }

    public override void renderMe() {
        switch (guiState) {
            case WbMgGuiMaster.WbMgGuiState.FADE_IN:
            case WbMgGuiMaster.WbMgGuiState.GAME:
            case WbMgGuiMaster.WbMgGuiState.PAUSEMENU:
            case WbMgGuiMaster.WbMgGuiState.FADE_OUT:
                // backgroundRect is drawn in the top group first and then opened as a nested
                // group, so later calls use coordinates inside the bar. Both groups are closed
                // before base.renderMe runs.
                GUI.BeginGroup(topGroupRect);
                renderBackground ();
                GUI.BeginGroup (backgroundRect);
                renderSeparation ();
                renderHitArea ();
                renderNunchuck ();
                renderRemote ();
                // Items are drawn before renderHitState, so the markers sit on top of any icon
                // inside the hit area.
                renderBoth ();
                renderHitState ();
                GUI.EndGroup ();
                GUI.EndGroup ();
                break;
        }
        base.renderMe ();
    }

    public void renderBackground() {
        GUI.Label(backgroundRect, "", backgroundStyle);
    }

    public void renderSeparation() {
        GUI.Label(separationLineRect, "", separationLine);
    }

    public void renderHitArea() {
        GUI.Label(hitAreaNunchukRect, "", hitAreaNunchuk);
        GUI.Label(hitAreaRemoteRect, "", hitAreaRemote);
    }

    /// <summary>
    /// Reads nunchukList directly, so setNunchuk must have been called before the first render in a
    /// drawing state.
    /// </summary>
    public void renderNunchuck() {
        foreach (WbMgPlayHorse01Item nunchuk in nunchukList) {
            Vector2 pos = nunchuk.getPosition();
            // Example: an item at (31, 376) gives a 56x73 rect starting at (3, 339.5), roughly
            // covering hitAreaNunchukRect.
            Rect r = new Rect(pos.x - nunchukSize.x / 2, pos.y - nunchukSize.y / 2, nunchukSize.x, nunchukSize.y);
            GUI.Label(r, "", nunchukNormalStyle);
        }
    }

    public void renderRemote() {
        foreach (WbMgPlayHorse01Item remote in remoteList) {
            Vector2 pos = remote.getPosition();
            Rect r = new Rect(pos.x - remoteSize.x / 2, pos.y - remoteSize.y / 2, remoteSize.x, remoteSize.y);
            GUI.Label(r, "", remoteNormalStyle);
        }
    }

    public void renderBoth() {
        foreach (WbMgPlayHorse01Item both in bothList) {
            Vector2 pos = both.getPosition();
            Rect r = new Rect(pos.x - nunchukSize.x / 2, pos.y - nunchukSize.y / 2, nunchukSize.x, nunchukSize.y);
            GUI.Label(r, "", nunchukNormalStyle);

            // The fixed 58 shifts the remote icon into the right column. For pos.x 31 the rect
            // starts at 61 and is centred at 89, beside the nunchuk icon drawn from the same
            // position.
            Rect r1 = new Rect(pos.x - remoteSize.x / 2 + 58, pos.y - remoteSize.y / 2, remoteSize.x, remoteSize.y);
            GUI.Label(r1, "", remoteNormalStyle);
        }
    }

    public void renderHitState() {
        // Fuer die Treffer ins Hit_Areale
        #region Nunchuk Aus-/Einblenden
        if (fadeTimeNunchuk < timeToShowHit / 5){
            // Fades in over the first fifth of the display time. With timeToShowHit 0.5, the alpha
            // at 0.05 s is 0.05*5/0.5 = 0.5, and it reaches 1 at 0.1 s.
            WbGuiManager.setGlobalAlphaValue((fadeTimeNunchuk * 5) / timeToShowHit);
        } else if (fadeTimeNunchuk > (timeToShowHit * 4 / 5)) {
            WbGuiManager.setGlobalAlphaValue((timeToShowHit - fadeTimeNunchuk) * 5 / fadeTimeNunchuk);
        }
        #endregion

        // Normal has no case, so no marker is drawn even though the alpha was set above.
        switch (nunchukState) {
            case WbMgPlayHorse01HitState.Wrong:
                GUI.Label(hitAreaNunchukRect, "", nunchukWrongStyle);
                break;
            case WbMgPlayHorse01HitState.Right:
                GUI.Label(hitAreaNunchukRect, "", nunchukRightStyle);
                break;
        }
        // Restores full alpha, so the remote marker and anything drawn later do not inherit the
        // nunchuk fade.
        WbGuiManager.setGlobalAlphaValue(1);

        #region Remote Aus-/Einblenden
        if (fadeTimeRemote < timeToShowHit / 5){
            // Same fade rules as the nunchuk marker, driven by the remote's own timer.
            WbGuiManager.setGlobalAlphaValue((fadeTimeRemote * 5) / timeToShowHit);
        } else if (fadeTimeRemote > (timeToShowHit * 4 / 5)) {
            WbGuiManager.setGlobalAlphaValue((timeToShowHit - fadeTimeRemote) * 5 / fadeTimeRemote);
        }
        #endregion

        switch (remoteState) {
            case WbMgPlayHorse01HitState.Wrong:
                GUI.Label(hitAreaRemoteRect, "", remoteWrongStyle);
                break;
            case WbMgPlayHorse01HitState.Right:
                GUI.Label(hitAreaRemoteRect, "", remoteRightStyle);
                break;
        }
        WbGuiManager.setGlobalAlphaValue(1);
    }

    /// <summary>
    /// Rect spanning both columns' hit areas, in coordinates inside backgroundRect.
    /// </summary>
    public Rect getHitAreaRect () {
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
    /// Zeroing the timer means a new hit restarts the full display and fade, even if a marker is
    /// already showing.
    /// </summary>
    public void setRemoteHitState(WbMgPlayHorse01HitState remoteState) {
        this.remoteState = remoteState;
        fadeTimeRemote = 0;
    }

    public void setNunchukHitState(WbMgPlayHorse01HitState nunchukState) {
        this.nunchukState = nunchukState;
        fadeTimeNunchuk = 0;
    }

    /// <summary>
    /// Clears both markers to Normal, so nothing is drawn over the hit areas until a new hit state
    /// is set.
    /// </summary>
    public void reset() {
        nunchukState = WbMgPlayHorse01HitState.Normal;
        remoteState = WbMgPlayHorse01HitState.Normal;
        fadeTimeNunchuk = 0;
    }
}
