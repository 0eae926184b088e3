/*
 * Draws an on-screen keyboard of 39 keys for entering a name, a clinic name or a birth date, as
 * chosen by setType, and hands the result to the WbCreateProfileScreen component on the same
 * object. In text modes, keys append to inputString up to 11 characters. Case switches to lower
 * after the first letter and back to upper when the field is emptied. In date mode only digit keys
 * work, filling the eight slots of inputDate in DDMMYYYY order, and isButtonEnabled disables
 * digits that would form an impossible day or month. resetInputData creates inputDate, which date
 * mode reads, so it has to run before a date entry is drawn.
 */
using UnityEngine;

/// <summary>
/// Creates the screen for keyboard-input by user.
/// Provides input via keyboard for name and clinic name
/// as well as date for patients birthday.
/// To cancel input of keyboard, shows button x and to
/// finish and approve input checkmark-button.
/// </summary>
public class WbTastaturScreen : WbMainMenuScreen {

    /// <summary>
    /// DATE is the first value, so type is DATE until setType is called.
    /// </summary>
    public enum inputType {DATE, NAME, CLINIC};

    public GUIStyle tastaturBackStyle;
	
	public GUIStyle inputBackRosaStyle;
	
	public GUIStyle inputBackWhiteStyle;
	
	public GUIStyle inputFieldStyle;
	
	public GUIStyle tastaturButtonStyle;
	
	public GUIStyle tastaturUmschaltButtonStyle;
	
	public GUIStyle tastaturEraseButtonStyle;
	
	public GUIStyle stringStyle;
	
	private Rect rosaCardRect;
	
	private Rect inputBackRosaRect;
	
	private Rect inputBackWhiteRect;
	
	private Rect tastaturBackRect;
	
	private Rect dayRect;
	
	private Rect monthRect;
	
	private Rect yearRect;
	
	private Rect stringRect;
	
	/// <summary>
	/// One rect per key, indexed like upperKeys.
	/// </summary>
	private Rect[] buttonRects;
	
	private string fieldNameString;
	
	private string fieldClinicString;
	
	private string fieldBirthdayString;
	
	private string okButtonString;

    private string[] lowerKeys;
	
	private string[] upperKeys;
	
	/// <summary>
	/// Points at upperKeys or lowerKeys; only key labels and typed letters depend on it, since
	/// digits are the same in both.
	/// </summary>
	private string[] keysToUse;
	
	private bool upperCase;
	
	private Rect agreeButtonRect;
	
	private inputType type;
	
	/// <summary>
	/// Next inputDate slot to fill, from 0 to 8; at 8 all slots are full and no digit key is
	/// enabled.
	/// </summary>
	private int dateIndex;
	
	private string inputString;
	
	/// <summary>
	/// Eight digits in DDMMYYYY order, with -1 for an empty slot.
	/// </summary>
	private int[] inputDate;
	
	/// <summary>
	/// Enables the confirm button: in text modes once at least one character is entered, in date
	/// mode once the last year digit is set.
	/// </summary>
	private bool inputComplete;

    /// <summary>
    /// Sets up the keys: 0-9 digits "1".."9","0", 10 erase, 34 space, 38 shift, the others letters.
    /// </summary>
    public override void Awake() {
        base.Awake();
        this.headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_CREATEPROFILE");
        this.fieldNameString = WbTextProvider.getText("01_MAINMENUE_LABEL_NAME");
        this.fieldClinicString = WbTextProvider.getText("01_MAINMENUE_LABEL_CLINICNAME");
        this.fieldBirthdayString = WbTextProvider.getText("01_MAINMENUE_LABEL_BIRTHDAY");
        this.okButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_OK");
        // The empty entries at 10 and 38 are drawn with their own styles and no label; entry 34 is
        // the space bar.
        this.upperKeys = new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "",
            "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P",
            "A", "S", "D", "F", "G", "H", "J", "K", "L",
            "Z", "X", "C", "V", " ", "B", "N", "M", ""};
        // Lower-case copy with the same indices; digits and the space stay unchanged.
        this.lowerKeys = new string[this.upperKeys.Length];
        for(int i = 0; i < this.upperKeys.Length; i++) {
            this.lowerKeys[i] = this.upperKeys[i].ToLower();
        }
        this.keysToUse = this.upperKeys;
        this.inputString = "";

        this.rosaCardRect = new Rect(140, 20, 1000, 540);
        this.inputBackRosaRect = new Rect(190, 40, 900, 50);
        this.inputBackWhiteRect = new Rect(190, 95, 900, 60);
        this.stringRect = new Rect(210, 100, 860, 50);
        this.dayRect = new Rect(210, 100, 80, 50);
        this.monthRect = new Rect(300, 100, 80, 50);
        this.yearRect = new Rect(390, 100, 160, 50);
        this.tastaturBackRect = new Rect(190, 170, 900, 370);
        this.buttonRects = new Rect[this.upperKeys.Length];
        // First row holds keys 0 to 10 at 78-pixel steps; each later row starts further right.
        for(int i = 0; i <= 10; i++) {
            this.buttonRects[i] = new Rect(215 + 78 * i, 185, 70, 60);
        }
        for(int i = 11; i <= 20; i++) {
            this.buttonRects[i] = new Rect(254 + 78 * (i - 11), 255, 70, 60);
        }
        for(int i = 21; i <= 29; i++) {
            this.buttonRects[i] = new Rect(273 + 78 * (i - 21), 325, 70, 60);
        }
        for(int i = 30; i <= 37; i++) {
            // Index 34 is left out of the row count so B (35) sits right after V (33); the space
            // bar then gets its own wide rect below.
            this.buttonRects[i] = new Rect(293 + 78 * (i < 34 ? i - 30 : i - 31), 395, 70, 60);
        }
        this.buttonRects[34] = new Rect(410, 465, 460, 60);
        // Shift goes to the left of Z in the fourth row.
        this.buttonRects[38] = new Rect(215, 395, 70, 60);
        this.agreeButtonRect = new Rect(900, 465, 170, 60);
    }

    /// <summary>
    /// Calls wbUpdate from parent and then termines next screen
    /// depending on determination of screen.
    /// Manages fading. Resett fading if state = out.
    /// </summary>
    public override void wbUpdate() {
        base.wbUpdate();
        if(this.state != states.OFF) {
            if (this.state == states.SLIDEIN) {
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.GO;
                }
            } else if (this.state == states.GO) {
            } else if (this.state == states.OUT) {
                if (this.fading == 1.0f) {
                    this.fading = 0.0f;
                    this.state = states.OFF;
                    ((WbMainMenu) this.GetComponent(typeof(WbMainMenu))).switchToScreen(this.nextScreen, this.goBack);
                    // goBack is passed first and cleared after, so a confirm that set it reaches
                    // switchToScreen as true.
                    this.goBack = false;
                    // Only the slot position is reset here; inputDate keeps its digits until
                    // resetInputData.
                    this.dateIndex = 0;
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
            
            GUI.Label(this.inputBackWhiteRect, "", this.inputBackWhiteStyle);
			
			if(this.type == inputType.CLINIC) {
				GUI.Label(this.inputBackRosaRect, this.fieldClinicString, this.inputBackRosaStyle);
				GUI.Label(this.stringRect, this.inputString, this.stringStyle);
				
			} else if(this.type == inputType.NAME) {
				GUI.Label(this.inputBackRosaRect, this.fieldNameString, this.inputBackRosaStyle);
                GUI.Label(this.stringRect, this.inputString, this.stringStyle);
				
			} else if(this.type == inputType.DATE) {
				GUI.Label(this.inputBackRosaRect, this.fieldBirthdayString, this.inputBackRosaStyle);
				// Empty slots show as spaces; see getDayString.
				GUI.Label(this.dayRect, this.getDayString(), this.inputFieldStyle);
                GUI.Label(this.monthRect, "" + this.getMonthString(), this.inputFieldStyle);
                GUI.Label(this.yearRect, "" + this.getYearString(), this.inputFieldStyle);
			}
			
			GUI.Label(this.tastaturBackRect, "", this.tastaturBackStyle);
			
			// The button is enabled only while inputComplete is true.
			if(WbGuiComponents.WbButton(this.agreeButtonRect, this.inputComplete, false, this.guiStyleProvider.normalMitRandButtonStyle, 10, this.okButtonString, "", WbButtonType.acceptButton)[1]) {
				// Writes into the WbCreateProfileScreen component on the same GameObject; a date
				// stores both the digit array and a DD-MM-YYYY text.
				if(this.type == inputType.CLINIC) {
					((WbCreateProfileScreen) this.GetComponent(typeof(WbCreateProfileScreen))).clinicName = this.inputString;
				} else if(this.type == inputType.NAME) {
					((WbCreateProfileScreen) this.GetComponent(typeof(WbCreateProfileScreen))).playerName = this.inputString;
				} else if(this.type == inputType.DATE) {
					((WbCreateProfileScreen) this.GetComponent(typeof(WbCreateProfileScreen))).date = this.inputDate;
					((WbCreateProfileScreen) this.GetComponent(typeof(WbCreateProfileScreen))).dateString = this.getDayString() + "-" + this.getMonthString() + "-" + this.getYearString();
				}
				// Returns to the screen that opened the keyboard; the switch itself happens in
				// wbUpdate after the fade-out.
				this.nextScreen = this.backScreen;
				this.goBack = true;
				this.state = states.OUT;
			}
			
			for(int i = 0; i < this.buttonRects.Length; i++) {
				if(i == 10) {
					// Erase is never disabled; in date mode it steps back one slot.
					if(WbGuiComponents.WbButton(this.buttonRects[i], true, false, this.tastaturEraseButtonStyle, 10, "", "", WbButtonType.tastaturButton)[1]) {
						this.buttonPressed(i);
					}
				} else if(i == 34) {
					// Space is off in date mode and once the text is 11 characters long.
					if(WbGuiComponents.WbButton(this.buttonRects[i], this.type != inputType.DATE && this.isButtonEnabled(i), false, this.tastaturButtonStyle, 10, "", "", WbButtonType.tastaturButton)[1]) {
						this.buttonPressed(i); //SPACE
					}
				} else if(i == 38) {
					if(WbGuiComponents.WbButton(this.buttonRects[i], this.type != inputType.DATE, false, this.tastaturUmschaltButtonStyle, 10, "", "", WbButtonType.tastaturButton)[1]) {
						this.buttonPressed(i);
					}
				} else {
					// Letter and digit keys show the current case's label; isButtonEnabled decides
					// per key.
					if(WbGuiComponents.WbButton(this.buttonRects[i], this.isButtonEnabled(i), false, this.tastaturButtonStyle, 10, this.keysToUse[i], "", WbButtonType.tastaturButton)[1]) {
						this.buttonPressed(i);
					}
				}
			}
			
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Determines wether the selected keyboard-button is enabled or not.
    /// </summary>
    /// <param name="index">
    /// The index of the button.
    /// </param>
    /// <returns>
    /// True, if button is enabled, false otherwise.
    /// </returns>
    private bool isButtonEnabled(int index) {
		// Date rules: keys above 9 are off; key index i types digit i+1, and key 9 types 0.
		if(this.type == inputType.DATE) {
			if(index > 9) {
				return false;
			} else {
				switch (this.dateIndex) {
                    case 0:
                        // First day digit: only keys 0, 1, 2 and 9, which are digits 1, 2, 3 and
                        // 0.
                        if(index > 2 && index != 9) {
                            return false;
                        }
                        return true;
                    case 1:
                        // A day tens digit of 3 allows only 30 and 31; a tens digit of 0 blocks 0,
                        // so day 00 cannot be entered.
                        if(this.inputDate[0] == 3) {
                            if(index != 0 && index != 9) {
                                return false;
                            }
                        } else if(this.inputDate[0] == 0) {
                            if(index == 9) {
                                return false;
                            }
                        }
                        return true;
                    case 2:
                        // The month tens digit may only be 0 or 1 (keys 9 and 0).
                        if(index != 0 && index != 9) {
                            return false;
                        }
                        return true;
                    case 3:
                        // The full day, e.g. 3 and 1 give 31, is used to rule out months too short
                        // for it.
                        int day = this.inputDate[0] * 10 + this.inputDate[1];
                        // Month 1x with day 31 allows only 10 or 12 (keys 9 and 1).
                        if(this.inputDate[2] == 1 && day > 30) {
                            if(index != 1 && index != 9) {
                                return false;
                            }
                        } else if(this.inputDate[2] == 1) {
                            // Month 1x with a day up to 30 allows 10, 11 or 12.
                            if(index != 0 && index != 1 && index != 9) {
                                return false;
                            }
                        } else if(day > 30) {
                            // Day 31 in month 0x turns off the keys for 2, 4, 6, 9 and 0, leaving
                            // 01, 03, 05, 07 and 08.
                            if(this.inputDate[2] == 0 && (index == 1 || index == 3 || index == 5 || index == 8 || index == 9)) {
                                return false;
                            } else if(index == 1 || index == 3 || index == 5 || index == 8){
                                return false;
                            }
                            return true;
                        } else if(day > 29) {
                            if(index == 1 ||(this.inputDate[2] == 0 && index == 9)) {
                                return false;
                            }
                        } else if(this.inputDate[2] == 0 && index == 9) {
                            return false;
                        }
                        return true;
                    // Year digits have no limits.
                    case 4: return true;
                    case 5: return true;
                    case 6: return true;
                    case 7: return true;
                }
			}
		} else {
			// Text modes: every key that asks is allowed while fewer than 11 characters are
			// entered.
			if(this.inputString.Length < 11) {
                return true;
            } else {
                return false;
            }
		}
        // Reached in date mode when dateIndex is 8, so all digit keys are off after the eighth
        // digit.
        return false;
    }
    
    /// <summary>
    /// EventHandler if a button is pressed.
    /// Switch between upper and lower case, if necessary.
    /// </summary>
    /// <param name="index">
    /// The index of the button.
    /// </param>
	private void buttonPressed(int index) {
		// Length before this key, used below to detect the first typed or the last erased
		// character.
		int oldInputLength = this.inputString.Length;
		if(index == 10) {
			if(this.type == inputType.DATE) {
				// Clears the slot before the current position; at slot 0, erase does nothing.
				if(this.dateIndex > 0) {
					this.dateIndex--;
					this.inputDate[this.dateIndex] = -1;
				}
			} else {
                if(this.inputString.Length > 0) {
                    this.inputString = this.inputString.Substring(0, (this.inputString.Length - 1));
                }
			}
		} else if (index == 34) {
			// Space is appended directly, and inputComplete is recomputed below in any case.
			this.inputString += " ";
			this.inputComplete = true;
		} else if (index == 38) {
			this.upperCase = !this.upperCase;
			if(this.upperCase) {
				this.keysToUse = this.upperKeys;
			} else {
				this.keysToUse = this.lowerKeys;
			}
		} else {
			if(this.type == inputType.DATE) {
				// Digit labels are the same in both key sets, so the label can be parsed as a
				// base-10 number.
				this.inputDate[this.dateIndex] = System.Convert.ToInt32((this.keysToUse[index]), 10);
				this.dateIndex++;
			} else {
				this.inputString += (this.keysToUse[index]);
			}
		}
		
		if(this.type == inputType.DATE) {
			// A date counts as complete only when the last year digit is filled; erasing it makes
			// the date incomplete again.
			if(inputDate[7] > -1) {
				this.inputComplete = true;
			} else {
				this.inputComplete = false;
			}
		} else {
			if(this.inputString.Length > 0) {
				this.inputComplete = true;
			} else {
				this.inputComplete = false;
			}
		}
		
		if(this.type != inputType.DATE) {
            // Automatic case: typing the first character switches to lower case, so "M" is
            // followed by lower-case letters, and erasing back to empty returns to upper case.
            if(this.inputString.Length == 1 && oldInputLength == 0) {
                this.upperCase = false;
                this.keysToUse = this.lowerKeys;

            } else if(this.inputString.Length == 0 && oldInputLength == 1) {
                this.upperCase = true;
                this.keysToUse = this.upperKeys;
            }
        }
	}

    /// <summary>
    /// Gets the string of the day value in the inputDate array.
    /// Replaces all -1 with a space.
    /// </summary>
    /// <returns>
    /// Day value as string.
    /// </returns>
	public string getDayString() {
		// Joins the two slots and turns each -1 into a space: 1 and -1 give "1-1", shown as "1 ",
		// and two empty slots give two spaces.
		return ("" + this.inputDate[0] + this.inputDate[1]).Replace("-1", " ");
	}
	
	/// <summary>
    /// Gets the string of the month value in the inputDate array.
    /// Replaces all -1 with a space.
    /// </summary>
    /// <returns>
    /// Month value as string.
    /// </returns>
	public string getMonthString() {
		return ("" + this.inputDate[2] + this.inputDate[3]).Replace("-1", " ");
	}
	
	/// <summary>
    /// Gets the string of the year value in the inputDate array.
    /// Replaces all -1 with a space.
    /// </summary>
    /// <returns>
    /// Year value as string.
    /// </returns>
	public string getYearString() {
		return ("" + this.inputDate[4] + this.inputDate[5] + this.inputDate[6] + this.inputDate[7]).Replace("-1", " ");
	}
	
	/// <summary>
    /// Sets the type of input (date, name or clinic).
    /// </summary>
    /// <param name="type">
    /// The input-type.
    /// </param>
	public void setType(inputType type) {
		// Call before resetInputData, which picks the key case from the type.
		this.type = type;
	}
	
	/// <summary>
    /// Reset input data (keyboard)
    /// </summary>
	public void resetInputData() {
		this.inputString = "";
		// Eight empty date slots; dateIndex is reset in wbUpdate on leaving, not here.
		this.inputDate = new int[]{-1, -1, -1, -1, -1, -1, -1, -1};
		this.inputComplete = false;
		// Text input starts in upper case for the first letter; date mode uses the lower set,
		// whose digits are identical.
		if(this.type != inputType.DATE) {
			this.upperCase = true;
			this.keysToUse = this.upperKeys;
		} else {
			this.upperCase = false;
			this.keysToUse = this.lowerKeys;
		}
	}
}
