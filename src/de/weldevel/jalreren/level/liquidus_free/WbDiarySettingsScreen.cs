/*
 * Lets the player change the master music and effects volumes. onShowUp copies both volumes from
 * WbAudioProvider. Each plus or minus button changes the provider's value by 0.1 and reads it
 * back, so the bar shows whatever the provider stored. While in GO, each bar's clipping group
 * width is eased toward 86 times its volume. The credits button fades out to the MITWIRKENDE
 * screen.
 */
using UnityEngine;


public class WbDiarySettingsScreen : WbDiaryScreen
{
    public GUIStyle plusStyle;		// style of the plus-button in the main menu
    public GUIStyle minusStyle;	// style of the minus-button in the main menu
    public GUIStyle anzeigeBackStyle;	// style for the value "background" in the main menu
    public GUIStyle balkenBackStyle;	// style for the value "background" in the main menu
    public GUIStyle balkenStyle;
	public GUIStyle optionHeaderTextStyle;
	
	private Rect rosaCardRect;
	private Rect  musicHeaderRect;
	private Rect  soundHeaderRect;
	private Rect  musicGroupRect;
	private Rect  soundGroupRect;
	private Rect  optionBackRect;
	private Rect  anzeigeRect;
	private Rect  musicBalkenGroupRect;
	private Rect  soundBalkenGroupRect;
	private Rect  balkenRect;
	private Rect  plusRect;
	private Rect  minusRect;
	private Rect creditsButtonRect;
	
	/// <summary>
	/// These hold the volumes as read back from WbAudioProvider, and each is multiplied by 86 to
	/// get its bar width.
	/// </summary>
	private float sfxValue;
	private float musicValue;
	/// <summary>
	/// Velocity state that Mathf.SmoothDamp keeps between frames, one per bar.
	/// </summary>
	private float sfxVelocity;
	private float musicVelocity;
	
	public WbDiarySettingsScreen ()
	{
	}

	// Musik und Sound je mit Minus, Balken und Plus; darunter der Button zu den Mitwirkenden
	public override void Awake ()
	{
		base.Awake ();
		headerText = WbTextProvider.getText ("01_MAINMENUE_SCREENHEADER_SETTINGS");
		rosaCardRect = new Rect (290, 80, 700, 460);
		musicHeaderRect = new Rect (340, 110, 600, 50);
		musicGroupRect = new Rect (510, 170, 260, 70);
		soundHeaderRect = new Rect (340, 260, 600, 50);
		soundGroupRect = new Rect (510, 320, 260, 70);
		// Positions from here on are relative to musicGroupRect or soundGroupRect, so the same
		// rectangles serve both rows.
		optionBackRect = new Rect (0, 0, 260, 70);
		minusRect = new Rect (10, 5, 60, 60);
		anzeigeRect = new Rect (85, 20, 90, 30);
		// The bar starts at width 0, and the group clips the 86-wide balkenRect, so only the part
		// covered by the group's width is visible.
		musicBalkenGroupRect = new Rect (87, 22, 0, 26);
		soundBalkenGroupRect = new Rect (87, 22, 0, 26);
		balkenRect = new Rect (0, 0, 86, 26);
		plusRect = new Rect (190, 5, 60, 60);
		creditsButtonRect = new Rect (490, 460, 300, 60);
	}

	// Die Balken starten bei den Lautstaerken, die der Audio-Provider gerade hat
	public override void onShowUp ()
	{
		musicValue = WbAudioProvider.getInstance ().getMasterMusicVolume ();
		sfxValue = WbAudioProvider.getInstance ().getMasterFxVolume ();
	}

	public override void wbUpdate ()
	{
		base.wbUpdate ();
		if (state != states.OFF) {
			if (state == states.IN) {
				if (fading == 1) {
					fading = 0;
					state = states.GO;
				}
			} else if (state == states.GO) {
				// Eases toward the target in about 0.1 s: volume 0.5 gives a target width of 43.
				// The bars move only while in GO, so they keep their previous width during the
				// slide-in.
				musicBalkenGroupRect.width = Mathf.SmoothDamp (musicBalkenGroupRect.width, 86 * musicValue, ref musicVelocity, 0.1f);
				soundBalkenGroupRect.width = Mathf.SmoothDamp (soundBalkenGroupRect.width, 86 * sfxValue, ref sfxVelocity, 0.1f);
			} else if (state == states.OUT) {
				if (fading == 1) {
					fading = 0;
					state = states.OFF;
					((WbDiary)this.GetComponent (typeof(WbDiary))).switchToScreen (nextScreen, goBack);
					goBack = false;
				}
			}
		}
	}
	
	public override void renderMe ()
	{
		if (state != states.OFF) {
			base.renderMe ();
			GUI.BeginGroup (contentRect);
			// MainRosaCard
			GUI.Label (rosaCardRect, "", guiStyleProvider.rosaCardStyle);
			GUI.Label (musicHeaderRect, WbTextProvider.getText ("01_MAINMENUE_LABEL_MUSIC"), optionHeaderTextStyle);
			GUI.Label (soundHeaderRect, WbTextProvider.getText ("01_MAINMENUE_LABEL_SOUND"), optionHeaderTextStyle);
			
			// MUSIC
			GUI.BeginGroup (musicGroupRect);
			GUI.Label (optionBackRect, "", anzeigeBackStyle);
			GUI.Label (anzeigeRect, "", balkenBackStyle);
			GUI.BeginGroup (musicBalkenGroupRect);
			GUI.Label (balkenRect, "", balkenStyle);
			GUI.EndGroup ();
			if (WbGuiComponents.WbButton (plusRect, true, false, plusStyle, 0)[1]) {
				WbAudioProvider.getInstance ().setMasterMusicVolume (WbAudioProvider.getInstance ().getMasterMusicVolume () + 0.1f);
				// Reading the value back picks up any limit the provider applies to the new
				// volume.
				musicValue = WbAudioProvider.getInstance ().getMasterMusicVolume ();
			}
			if (WbGuiComponents.WbButton (minusRect, true, false, minusStyle, 0)[1]) {
				WbAudioProvider.getInstance ().setMasterMusicVolume (WbAudioProvider.getInstance ().getMasterMusicVolume () - 0.1f);
				musicValue = WbAudioProvider.getInstance ().getMasterMusicVolume ();
			}
			GUI.EndGroup ();
			
			// SOUND
			GUI.BeginGroup (soundGroupRect);
			GUI.Label (optionBackRect, "", anzeigeBackStyle);
			GUI.Label (anzeigeRect, "", balkenBackStyle);
			GUI.BeginGroup (soundBalkenGroupRect);
			GUI.Label (balkenRect, "", balkenStyle);
			GUI.EndGroup ();
			// Uses the same plus rectangle as the music row, placed by the enclosing sound group.
			if (WbGuiComponents.WbButton (plusRect, true, false, plusStyle, 0)[1]) {
				WbAudioProvider.getInstance ().setMasterFxVolume (WbAudioProvider.getInstance ().getMasterFxVolume () + 0.1f);
				sfxValue = WbAudioProvider.getInstance ().getMasterFxVolume ();
			}
			if (WbGuiComponents.WbButton (minusRect, true, false, minusStyle, 0)[1]) {
				WbAudioProvider.getInstance ().setMasterFxVolume (WbAudioProvider.getInstance ().getMasterFxVolume () - 0.1f);
				sfxValue = WbAudioProvider.getInstance ().getMasterFxVolume ();
			}
			GUI.EndGroup ();
			if (WbGuiComponents.WbButton (creditsButtonRect, true, false, guiStyleProvider.normalMitRandButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_CREDITS"))[1]) {
				// The page fades out first, and switchToScreen runs once fading reaches 1 in the
				// OUT branch.
				nextScreen = WbMainMenu.screens.MITWIRKENDE;
				state = states.OUT;
			}
			GUI.EndGroup ();
		}
	}
}
