/*
 * Coordinates the in-game HUD parts: HuDButtonRad, HuDSteuerkreuz, hudTier and the ring menu. Each
 * frame, releasing up, down or right switches HuDSteuerkreuz's state. HuDButtonRad fades out while
 * the minimap state or the ring menu is on, and hudTier is hidden or shown when the ring menu
 * turns on or off. A requested fade-out is driven by polling every part's fadeOut until all report
 * completion.
 */
using UnityEngine;


public class WbHeadUpDisplay : WbGuiStateBase
{
	public WbHuDButtonRad HuDButtonRad;
	public WbHuDSteuerkreuz HuDSteuerkreuz;
	public WbHudTier hudTier;
	private WbInputProvider inputProvider;
	public enum hudSounds
	{
		hudEinfaden,
		hudAusfaden,
		hudCharaWechselEinfaden,
		hudCharaWechselAusfaden,
		hudAuf,
		hudZu,
		attrEinfaden,
		attrAusfaden,
		minimapEinfaden,
		minimapAusfaden,
		minimapInfoEin,
		minimapInfoAus,
		tierHudEinfaden,
		tierHudAusfaden
	}
	private WbRingmenu ringMenu;
	
	// Instance
	private static WbHeadUpDisplay instance;
	
	private bool fadingOut = false;
	
	private bool ringMenuIsShown = false;

	public override void Start ()
	{
		base.Start ();
		inputProvider = WbInputProvider.currentProvider;
		// Set in Start, so getInstance and showRingMenu find null before Start has run.
		instance = this;
		ringMenu = (WbRingmenu)this.GetComponent (typeof(WbRingmenu));
	}

	public static WbHeadUpDisplay getInstance ()
	{
		return instance;
	}

	public override void wbUpdate ()
	{
		if (inputProvider.getUpButtonUp ()) {
			HuDSteuerkreuz.setState (WbHuDSteuerkreuz.states.REQUIREMENT);
		}
		if (inputProvider.getDownButtonUp ()) {
			HuDSteuerkreuz.setState (WbHuDSteuerkreuz.states.ATTRIBUTE);
		}
		if (inputProvider.getRightButtonUp ()) {
			HuDSteuerkreuz.setState (WbHuDSteuerkreuz.states.MINIMAP);
		}
		if (fadingOut) {
			bool fadingComplete = true;
			// Every part's fadeOut is called each frame with no short-circuit, so all parts keep
			// fading together.
			if (!HuDButtonRad.fadeOut ()) {
				fadingComplete = false;
			}
			if (!HuDSteuerkreuz.fadeOut ()) {
				fadingComplete = false;
			}
			if (!hudTier.fadeOut ()) {
				fadingComplete = false;
			}
			
			if (!ringMenu.fadeOut ()) {
				fadingComplete = false;
			}
			// The GUI manager is notified and the sounds component removed only when all four
			// parts report done.
			if (fadingComplete) {
				WbGuiManager.getInstance ().fadingComplete ();
				((WbGuiStateSounds)this.GetComponent (typeof(WbGuiStateSounds))).remove ();
			}
		}
		if (HuDSteuerkreuz.getState () == WbHuDSteuerkreuz.states.MINIMAP || WbRingmenu.isOn) {
			HuDButtonRad.fadeOut ();
		} else {
			HuDButtonRad.fadeIn ();
		}
		// Acts only when WbRingmenu.isOn changes, so hide or show is called once per switch.
		if (ringMenuIsShown != WbRingmenu.isOn) {
			if (WbRingmenu.isOn) {
				hudTier.hide ();
			} else {
				hudTier.show ();
			}
			ringMenuIsShown = WbRingmenu.isOn;
		}
	}
	
	public static bool showRingMenu (WbClickableGameObject clickableGameObject)
	{
		return instance.ringMenu.setClickableGameObject (clickableGameObject);
	}
	
	public override bool fadeOut ()
	{
		fadingOut = true;
		// Returns false here, and completion is reported to WbGuiManager from wbUpdate instead.
		return false;
	}
	
	public override void renderMe ()
	{
		hudTier.renderMe ();
		ringMenu.renderMe ();
		HuDButtonRad.renderMe ();
		HuDSteuerkreuz.renderMe ();
	}
	
	public WbHuDSteuerkreuz.states getSteuerkreuzState ()
	{
		return HuDSteuerkreuz.getState ();
	}

	public bool getTierHudActive ()
	{
		return hudTier.getState () == WbHudTier.states.GO;
	}

    public WbHumanType getCharacterShown()
    {
        return HuDButtonRad.getCharacter();
    }
}
