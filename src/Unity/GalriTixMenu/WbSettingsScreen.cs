/*
 * Draws the settings card with two volume rows, music and sound effects, each with a minus button,
 * a fill bar and a plus button, plus a credits button. A press changes the master volume in the
 * audio provider by 0.1 and copies the provider's value back into musicValue or sfxValue. wbUpdate
 * then eases each bar's width toward 86 pixels times that value. The screen moves through SLIDEIN,
 * GO, OUT and OFF each time fading reaches 1.0. The credits button only sets the next screen and
 * OUT, so the actual switch happens in wbUpdate.
 */
using UnityEngine;

/// <summary>
/// Sets and manages the vaules for music- and sound-effects settings.
/// </summary>
public class WbSettingsScreen : WbMainMenuScreen {

    public GUIStyle plusStyle;
	
	public GUIStyle minusStyle;
	
	public GUIStyle anzeigeBackStyle;
	
	public GUIStyle balkenBackStyle;
	
	public GUIStyle balkenStyle;
	
	public GUIStyle optionHeaderTextStyle;
	
	private Rect rosaCardRect;
	
	private Rect musicHeaderRect;
	
	private Rect soundHeaderRect;
	
	private Rect musicGroupRect;
	
	private Rect soundGroupRect;
	
	private Rect optionBackRect;
	
	private Rect anzeigeRect;
	
	private Rect musicBalkenGroupRect;
	
	private Rect soundBalkenGroupRect;
	
	private Rect balkenRect;
	
	private Rect plusRect;
	
	private Rect minusRect;
    
    private Rect creditsButtonRect;
    
    private string musicString;
	
	private string soundString;
    
    private string creditsButtonString;
    
    /// <summary>
    /// Last sound-effects volume read from the audio provider; the bar's target width is 86 times
    /// this, so 1.0 fills the whole 86-pixel bar.
    /// </summary>
    private float sfxValue;
    
    private float musicValue;
    
    /// <summary>
    /// SmoothDamp keeps each bar's current speed here between frames; each bar has its own so the
    /// two easings stay independent.
    /// </summary>
    private float sfxVelocity;
    
    private float musicVelocity;

    /// <summary>
    /// Sets up the music and sound rows (minus, bar, plus) and the credits button.
    /// </summary>
    public override void Awake() {
        base.Awake();
        this.headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_SETTINGS");
        this.musicString = WbTextProvider.getText("01_MAINMENUE_LABEL_MUSIC");
        this.soundString = WbTextProvider.getText("01_MAINMENUE_LABEL_SOUND");
        this.creditsButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_CREDITS");
        this.rosaCardRect = new Rect(290, 80, 700, 460);
        this.musicHeaderRect = new Rect(340, 110, 600, 50);
        this.musicGroupRect = new Rect(510, 170, 260, 70);
        this.soundHeaderRect = new Rect(340, 260, 600, 50);
        this.soundGroupRect = new Rect(510, 320, 260, 70);
        // The rects from here on are relative to musicGroupRect or soundGroupRect, which is why
        // one set serves both rows.
        this.optionBackRect = new Rect(0, 0, 260, 70);
        this.minusRect = new Rect(10, 5, 60, 60);
        this.anzeigeRect = new Rect(85, 20, 90, 30);
        // Only the width changes after this; the group clips the 86-pixel balkenRect inside it, so
        // the group's width is the visible fill.
        this.musicBalkenGroupRect = new Rect(87, 22, 0, 26);
        this.soundBalkenGroupRect = new Rect(87, 22, 0, 26);
        this.balkenRect = new Rect(0, 0, 86, 26);
        this.plusRect = new Rect(190, 5, 60, 60);
        this.creditsButtonRect = new Rect(490, 460, 300, 60);
    }

    /// <summary>
    /// The bars start from the volumes the audio provider has now.
    /// </summary>
    public override void onShowUp() {
        this.musicValue = WbAudioProvider.getInstance().getMasterMusicVolume();
        this.sfxValue = WbAudioProvider.getInstance().getMasterFxVolume();
    }

    /// <summary>
    /// Calls wbUpdate from parent and then
    /// sets values for music and sound volume.
    /// If screen is shown, it calls slider-updates.
    /// If screen fades out, reset fade.
    /// </summary>
    public override void wbUpdate() {
        base.wbUpdate();
        if(this.state != states.OFF) {
            if (this.state == states.SLIDEIN) {
                // The screen enters GO only once fading equals 1.0, and fading is set back to 0
                // for the next transition.
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.GO;
                }
            } else if (this.state == states.GO) {
                // Eases the width toward its target in about 0.1 seconds; for musicValue 0.5 the
                // target is 86 * 0.5 = 43 pixels.
                this.musicBalkenGroupRect.width = Mathf.SmoothDamp(this.musicBalkenGroupRect.width, 86.0f * this.musicValue, ref this.musicVelocity, 0.1f);
                this.soundBalkenGroupRect.width = Mathf.SmoothDamp(this.soundBalkenGroupRect.width, 86.0f * this.sfxValue, ref this.sfxVelocity, 0.1f);
            } else if (this.state == states.OUT) {
                // The screen switch waits for the fade-out to end; goBack is passed first and
                // cleared after, so the next exit starts from false.
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.OFF;
                    ((WbMainMenu) this.GetComponent(typeof(WbMainMenu))).switchToScreen(this.nextScreen, this.goBack);
                    this.goBack = false;
                }
            }
        }
    }

    /// <summary>
    /// Renders all elements of this screen.
    /// </summary>
    public override void renderMe() {
        if(this.state != states.OFF) {
            base.renderMe();
            GUI.BeginGroup(this.contentRect);

            // All positions below are relative to contentRect.
            GUI.Label(this.rosaCardRect, "", this.guiStyleProvider.rosaCardStyle);
            
            GUI.Label(this.musicHeaderRect, this.musicString, this.optionHeaderTextStyle);
            GUI.Label(this.soundHeaderRect, this.soundString, this.optionHeaderTextStyle);
            
            GUI.BeginGroup(this.musicGroupRect);
            GUI.Label(this.optionBackRect, "", this.anzeigeBackStyle);
            GUI.Label(this.anzeigeRect, "", this.balkenBackStyle);
            GUI.BeginGroup(this.musicBalkenGroupRect);
            GUI.Label(this.balkenRect, "", this.balkenStyle);
            GUI.EndGroup();
            // The second entry of the array WbButton returns is taken as the press.
            if(WbGuiComponents.WbButton(this.plusRect, true, false, this.plusStyle, 0)[1]) {
                // The new volume is computed from the provider's current value rather than from
                // musicValue, then read back, so the bar follows whatever value the provider
                // stored.
                WbAudioProvider.getInstance().setMasterMusicVolume(WbAudioProvider.getInstance().getMasterMusicVolume() + 0.1f);
                this.musicValue = WbAudioProvider.getInstance().getMasterMusicVolume();
            }
            if(WbGuiComponents.WbButton(this.minusRect, true, false, this.minusStyle, 0)[1]) {
                WbAudioProvider.getInstance().setMasterMusicVolume(WbAudioProvider.getInstance().getMasterMusicVolume() - 0.1f);
                this.musicValue = WbAudioProvider.getInstance().getMasterMusicVolume();
            }
            GUI.EndGroup();
            
            GUI.BeginGroup(this.soundGroupRect);
            GUI.Label(this.optionBackRect, "", this.anzeigeBackStyle);
            GUI.Label(this.anzeigeRect, "", this.balkenBackStyle);
            GUI.BeginGroup(this.soundBalkenGroupRect);
            GUI.Label(this.balkenRect, "", this.balkenStyle);
            GUI.EndGroup();
            if(WbGuiComponents.WbButton(this.plusRect, true, false, this.plusStyle, 0)[1]) {
                WbAudioProvider.getInstance().setMasterFxVolume(WbAudioProvider.getInstance().getMasterFxVolume() + 0.1f);
                this.sfxValue = WbAudioProvider.getInstance().getMasterFxVolume();
            }
            if(WbGuiComponents.WbButton(this.minusRect, true, false, this.minusStyle, 0)[1]) {
                WbAudioProvider.getInstance().setMasterFxVolume(WbAudioProvider.getInstance().getMasterFxVolume() - 0.1f);
                this.sfxValue = WbAudioProvider.getInstance().getMasterFxVolume();
            }
            GUI.EndGroup();

            // Leaving is deferred: only nextScreen and state are set here, and wbUpdate switches
            // screens once the fade-out ends.
            if(WbGuiComponents.WbButton(this.creditsButtonRect, true, false, this.guiStyleProvider.normalMitRandButtonStyle, 10, this.creditsButtonString)[1]) {
                this.nextScreen = WbMainMenu.screens.MITWIRKENDE;
                this.state = states.OUT;
            }
            
            GUI.EndGroup();
        }
    }
}
