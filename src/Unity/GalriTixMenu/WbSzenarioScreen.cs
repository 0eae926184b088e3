/*
 * Drives a menu screen that lists nine scenarios three to a page, lets the player page through
 * them, preview a description and start one at a chosen difficulty. Awake builds one button group
 * per slot, and wbUpdate moves the screen through the SLIDEIN, GO and OUT states, enabling each
 * slot by the profile's highest mission number while in GO. renderMe draws the slots on each GUI
 * pass, turns a slot's difficulty result into a loadScenario call and its preview result into a
 * description, and handles the pager. nextPage and lastPage restyle the slots for the new page and
 * hide the description, and leaving the screen resets everything to the first page.
 */
using UnityEngine;

/// <summary>
/// Creates the screen to select scenarios for user.
/// Provides pager to display different scenarios.
/// Shows scenario-description.
/// </summary>
public class WbSzenarioScreen : WbMainMenuScreen {

    /// <summary>
    /// Indexed by scenario number, so each of the three style arrays needs at least one entry per
    /// scenario; Awake reads entries 0 to 2 and the pager reads up to page*3+2.
    /// </summary>
    public GUIStyle[] szenarioActiveStyle;
	
	public GUIStyle[] szenarioFocusedStyle;

	public GUIStyle[] szenarioDisabledStyle;
    
	public GUIStyle satellite1Style;
	
	public GUIStyle satellite2Style;
	
	public GUIStyle satellite3Style;
	
	public GUIStyle pagerLeftStyle;
	
	public GUIStyle pagerRightStyle;
	
	public GUIStyle pagerMainStyle;
	
	/// <summary>
	/// All rects and positions below are relative to contentRect, since renderMe draws inside a GUI
	/// group opened on it.
	/// </summary>
	private Rect rosaCardRect;
	
	private Vector2 szenarioPosition1;

	private Vector2 szenarioPosition2;

	private Vector2 szenarioPosition3;
	
	private Rect pagerLeftRect;
	
	private Rect pagerRightRect;
	
	private Rect pagerMainRect;
	
	public WbTextScrollBox textScrollBox;
	
	private Rect textGroupRect;
	
	/// <summary>
	/// One group per slot; the same groups serve every page and only get new styles, so slot 1
	/// always stands for scenario index page*3.
	/// </summary>
	private WbHaendlerButtonGroup szenarioPosition1Group;
	
    private WbHaendlerButtonGroup szenarioPosition2Group;
	
    private WbHaendlerButtonGroup szenarioPosition3Group;
    
	/// <summary>
	/// Zero-based page index; itemString shows it one-based.
	/// </summary>
	private int pageNumber;
	
	private int numberOfPages;
	
	/// <summary>
	/// Pager label such as "2 / 3", rebuilt whenever pageNumber changes.
	/// </summary>
	private string itemString;
	
	private int numberOfSzenarios;
	
	/// <summary>
	/// Last return of a slot group's renderMe: element 0 is used as the chosen difficulty, with 0
	/// meaning none, and a nonzero element 1 asks for the slot's description.
	/// </summary>
	private int[] result;

	/// <summary>
	/// Zero-based index of the scenario whose description is showing, or -1 for none; it also keeps
	/// setTextData from running again on every pass for the same slot.
	/// </summary>
	private int szenarioToShow;
	
	private string text;

    /// <summary>
    /// Sets up the pager over the scenarios (three a page) and the first page's button groups.
    /// </summary>
    public override void Awake() {
        base.Awake();
        this.headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_SZENARIO");
        this.numberOfSzenarios = 9;
        // Rounds up to whole pages of three: nine scenarios give (9+2)/3 = 3 pages, ten would give
        // 4.
        this.numberOfPages = (this.numberOfSzenarios + 2) / 3;
        this.pageNumber = 0;
        this.itemString = (this.pageNumber + 1) + " / " + this.numberOfPages;
        this.szenarioToShow = -1;
        this.rosaCardRect = new Rect(290, 80, 700, 460);
        this.szenarioPosition1 = new Vector2(420, 110);
        this.szenarioPosition2 = new Vector2(620, 110);
        this.szenarioPosition3 = new Vector2(820, 110);
        this.textGroupRect = new Rect(330, 300, 620, 160);
        this.pagerLeftRect = new Rect(420, 475, 60, 50);
        this.pagerMainRect = new Rect(500, 475, 280, 50);
        this.pagerRightRect = new Rect(800, 475, 60, 50);
        // Each slot starts with the first page's styles, indices 0 to 2; the pager swaps them
        // later through setTextures.
        this.szenarioPosition1Group = new WbHaendlerButtonGroup(true, this.szenarioPosition1, this.szenarioActiveStyle[0], this.szenarioFocusedStyle[0], this.szenarioDisabledStyle[0], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
        this.szenarioPosition2Group = new WbHaendlerButtonGroup(true, this.szenarioPosition2, this.szenarioActiveStyle[1], this.szenarioFocusedStyle[1], this.szenarioDisabledStyle[1], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
        this.szenarioPosition3Group = new WbHaendlerButtonGroup(true, this.szenarioPosition3, this.szenarioActiveStyle[2], this.szenarioFocusedStyle[2], this.szenarioDisabledStyle[2], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
    }

    /// <summary>
    /// Calls wbUpdate from parent and then
    /// sets page for scenarios. Shows scenario-description
    /// if scenario-button is pressed.
    /// Manages fading. If screen fades out, reset fade and start next screen.
    /// </summary>
    public override void wbUpdate() {
        base.wbUpdate();
        if(this.state != states.OFF) {
            if (this.state == states.SLIDEIN) {
                // The base class advances fading; once it reaches exactly 1 the slide-in is done,
                // fading is cleared for the next transition and the screen takes input.
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.GO;
                }
            } else if (this.state == states.GO) {
                // A slot is enabled when its zero-based scenario index is at most the highest
                // mission number, or in debug or cheat mode. With highest mission 4 on the second
                // page, indices 3 and 4 are enabled and 5 is disabled.
                this.szenarioPosition1Group.update((this.pageNumber * 3 + 0) <= WbGamerProfile.getCurrentProfile().getHighestMissionNr() || WbGameManager.getInstance().debugVersion || WbGameManager.getInstance().cheatEnabled, false, false);
                this.szenarioPosition2Group.update((this.pageNumber * 3 + 1) <= WbGamerProfile.getCurrentProfile().getHighestMissionNr() || WbGameManager.getInstance().debugVersion || WbGameManager.getInstance().cheatEnabled, false, false);
                this.szenarioPosition3Group.update((this.pageNumber * 3 + 2) <= WbGamerProfile.getCurrentProfile().getHighestMissionNr() || WbGameManager.getInstance().debugVersion || WbGameManager.getInstance().cheatEnabled, false, false);
            } else if (this.state == states.OUT) {
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.OFF;
                    // Resets description, page and label so the screen reopens on page 1 with
                    // nothing previewed.
                    this.szenarioToShow = -1;
                    this.pageNumber = 0;
                    this.itemString = (this.pageNumber + 1) + " / " + this.numberOfPages;
                    ((WbMainMenu) this.GetComponent(typeof(WbMainMenu))).switchToScreen(this.nextScreen, this.goBack);
                    this.goBack = false;
                    // The groups are built anew rather than restyled, so they return with page 1
                    // styles and fresh state.
                    this.szenarioPosition1Group = new WbHaendlerButtonGroup(true, this.szenarioPosition1, this.szenarioActiveStyle[0], this.szenarioFocusedStyle[0], this.szenarioDisabledStyle[0], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
                    this.szenarioPosition2Group = new WbHaendlerButtonGroup(true, this.szenarioPosition2, this.szenarioActiveStyle[1], this.szenarioFocusedStyle[1], this.szenarioDisabledStyle[1], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
                    this.szenarioPosition3Group = new WbHaendlerButtonGroup(true, this.szenarioPosition3, this.szenarioActiveStyle[2], this.szenarioFocusedStyle[2], this.szenarioDisabledStyle[2], new GUIStyle[]{this.satellite1Style, this.satellite2Style, this.satellite3Style});
                }
            }
        }
    }

    /// <summary>
    /// Renders all GUI-elements of this screen.
    /// </summary>
    public override void renderMe() {
        if(this.state != states.OFF) {
            base.renderMe();
            GUI.BeginGroup(this.contentRect);
                
            GUI.Label(this.rosaCardRect, "", this.guiStyleProvider.rosaCardStyle);
            
            // A slot is drawn only if its scenario exists, which matters on a last page that is
            // not full; with nine scenarios every page is full.
            if(this.pageNumber * 3 < this.numberOfSzenarios) {
                this.result = this.szenarioPosition1Group.renderMe();
                if(this.result[0] != 0) {
                    // loadSzenario takes a one-based number, so slot 1 passes page*3+1; on the
                    // third page (index 2) slot 3 with difficulty 2 calls loadSzenario(9, 2).
                    this.loadSzenario((this.pageNumber * 3) + 1, this.result[0]);
                }
                // Comparing with szenarioToShow loads the description only when a different slot
                // asks, not again on every GUI pass.
                if(this.result[1] != 0 && this.szenarioToShow != this.pageNumber * 3) {
                    this.szenarioToShow = this.pageNumber * 3;
                    this.setTextData(this.pageNumber * 3);
                }
            }
            if(this.pageNumber * 3 + 1 < this.numberOfSzenarios) {
                this.result = this.szenarioPosition2Group.renderMe();
                if(this.result[0] != 0) {
                    this.loadSzenario((this.pageNumber * 3) + 2, this.result[0]);
                }
                if(this.result[1] != 0 && this.szenarioToShow != this.pageNumber * 3 + 1) {
                    this.szenarioToShow = this.pageNumber * 3 + 1;
                    this.setTextData(this.pageNumber * 3 + 1);
                }
            }
            if(this.pageNumber * 3 + 2 < this.numberOfSzenarios) {
                this.result = this.szenarioPosition3Group.renderMe();
                if(this.result[0] != 0) {
                    this.loadSzenario((this.pageNumber * 3) + 3, this.result[0]);
                }
                if(this.result[1] != 0 && this.szenarioToShow != this.pageNumber * 3 + 2) {
                    this.szenarioToShow = this.pageNumber * 3 + 2;
                    this.setTextData(this.pageNumber * 3 + 2);
                }
            }
            
            GUI.Label(this.pagerMainRect, this.itemString, this.pagerMainStyle);

            // Element 1 of WbButton's result is taken as the click; the left arrow goes back one
            // page.
            if(WbGuiComponents.WbButton(this.pagerLeftRect, true, false, this.pagerLeftStyle, 10)[1]) {
                this.lastPage();
            }
            if(WbGuiComponents.WbButton(this.pagerRightRect, true, false, this.pagerRightStyle, 10)[1]) {
                this.nextPage();
            }

            // Drawn after the slots, so the description box lies over them within the group.
            this.renderTextSzenario();

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Sets next page.
    /// </summary>
    private void nextPage() {
        // Wraps past the last page: with three pages, index 2 goes to 0.
        this.pageNumber = (this.pageNumber + 1) % this.numberOfPages;
        this.itemString = (this.pageNumber + 1) + " / " + this.numberOfPages;
        // Restyles each slot for the new page's scenario indices; a slot with no scenario keeps
        // its old style and renderMe skips drawing it.
        if((this.pageNumber * 3) < this.numberOfSzenarios) {
            this.szenarioPosition1Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3], this.szenarioFocusedStyle[this.pageNumber * 3], this.szenarioDisabledStyle[this.pageNumber * 3]);
        }
        if((this.pageNumber * 3 + 1) < this.numberOfSzenarios) {
            this.szenarioPosition2Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3 + 1], this.szenarioFocusedStyle[this.pageNumber * 3 + 1], this.szenarioDisabledStyle[this.pageNumber * 3 + 1]);
        }
        if((this.pageNumber * 3 + 2) < this.numberOfSzenarios) {
            this.szenarioPosition3Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3 + 2], this.szenarioFocusedStyle[this.pageNumber * 3 + 2], this.szenarioDisabledStyle[this.pageNumber * 3 + 2]);
        }
        // Hides any description, since it belonged to a slot of the old page.
        this.szenarioToShow = -1;
    }
    
    /// <summary>
    /// Sets last page.
    /// </summary>
    private void lastPage() {
        this.pageNumber -= 1;
        // The explicit wrap is needed because C#'s % would leave -1 negative; with three pages,
        // index 0 goes to 2.
        if(this.pageNumber < 0) {
            this.pageNumber = this.numberOfPages - 1;
        }
        this.itemString = (this.pageNumber + 1) + " / " + this.numberOfPages;
        // Same restyling as in nextPage, for the page just selected.
        if((this.pageNumber * 3) < this.numberOfSzenarios) {
            this.szenarioPosition1Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3], this.szenarioFocusedStyle[this.pageNumber * 3], this.szenarioDisabledStyle[this.pageNumber * 3]);
        }
        if((this.pageNumber * 3 + 1) < this.numberOfSzenarios) {
            this.szenarioPosition2Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3 + 1], this.szenarioFocusedStyle[this.pageNumber * 3 + 1], this.szenarioDisabledStyle[this.pageNumber * 3 + 1]);
        }
        if((this.pageNumber * 3 + 2) < this.numberOfSzenarios) {
            this.szenarioPosition3Group.setTextures(this.szenarioActiveStyle[this.pageNumber * 3 + 2], this.szenarioFocusedStyle[this.pageNumber * 3 + 2], this.szenarioDisabledStyle[this.pageNumber * 3 + 2]);
        }
        this.szenarioToShow = -1;
    }

    /// <summary>
    /// Starts the scenario to load via gameManager.
    /// </summary>
    /// <param name="szenario">
    /// The scenario to load.
    /// </param>
    /// <param name="difficultyLevel">
    /// The scenario-difficulty.
    /// </param>
	private void loadSzenario(int szenario, int difficultyLevel) {
        // Both arguments arrive one-based and are shifted to zero-based: scenario 9 at difficulty
        // 2 becomes loadScenario(8, (WbServerity)1).
        WbGameManager.getInstance().loadScenario(szenario - 1, (WbServerity)(difficultyLevel - 1));
	}

    /// <summary>
    /// Renders the scenario-description text box.
    /// </summary>
    private void renderTextSzenario() {
        // -1 means no description is chosen, which holds after Awake, after leaving the screen and
        // after each page change.
        if(this.szenarioToShow > -1) {
            this.textScrollBox.renderMe();
        }
    }

    /// <summary>
    /// Gets the text identificator of scenario-description.
    /// </summary>
    /// <param name="szenario">
    /// The scenario.
    /// </param>

    private string getSzenarioId(int szenario) {
        // Maps a zero-based scenario index to its text key; any index outside 0 to 8 yields an
        // empty key.
        switch (szenario) {
            case 0:
                return "ID_Szenario_01_Beschreibung";
            case 1:
                return "ID_Szenario_02_Beschreibung";
            case 2:
                return "ID_Szenario_03_Beschreibung";
            case 3:
                return "ID_Szenario_04_Beschreibung";
            case 4:
                return "ID_Szenario_05_Beschreibung";
            case 5:
                return "ID_Szenario_06_Beschreibung";
            case 6:
                return "ID_Szenario_07_Beschreibung";
            case 7:
                return "ID_Szenario_08_Beschreibung";
            case 8:
                return "ID_Szenario_10_Beschreibung";
            default:
                return "";
        }
        
    }
    
    /// <summary>
    /// Sets the scenario-description.
    /// </summary>
    /// <param name="szenario">
    /// The scenario.
    /// </param>
	public void setTextData(int szenario) {
        // Looks up the text for the key and hands it with textGroupRect to the scroll box, which
        // renderTextSzenario draws while szenarioToShow is set.
        this.text = WbTextProvider.getText(this.getSzenarioId(szenario));
		this.textScrollBox.setData(this.textGroupRect, this.text);
	}

}
