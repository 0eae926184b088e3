/*
 * Runs a circular menu of action buttons around the screen centre for one clicked game object.
 * setClickableGameObject fills the menu from the object's action buttons and starts the opening
 * spin. Update animates the layout for each state and enlarges the hovered button. At CLOSED it
 * starts the chosen action or releases the camera's centring, then returns to OFF. renderMe draws
 * the buttons and records hover and click into buttonWithFocus and actionToStart, and a click
 * starts CLOSING. The object survives scene loads, and the static isOn is true from opening until
 * the CLOSED step.
 */
using UnityEngine;

public class WbRingmenu : WbBaseBehaviour {
    private enum states {
        OFF,
        OPENING,
        GO,
        CLOSING,
        CLOSED
    }

    public static bool isOn;

    private int        radius;
    private Vector2    ringCenter;
    private Rect[]     buttonRects;
    /// <summary>
    /// The hovered button counted from 1, with 0 meaning none; set by renderMe and reset at the end
    /// of each GO update, so hover has to be seen again every frame.
    /// </summary>
    private int        buttonWithFocus;
    private WbRingmenuButton[]    buttonStyles;
    private WbClickableGameObject source;
    /// <summary>
    /// Index of the clicked button, or -1 while none is clicked; at CLOSED, a value of 0 or more
    /// starts that action.
    /// </summary>
    private int        actionToStart;
    private states     state;
    private float      fading;
    private bool[]     buttonState;
    private float      currentAngle;
    private float      angleStep;
    /// <summary>
    /// Per-button SmoothDamp velocities, kept across frames and sized with the buttons.
    /// </summary>
    private float[]    yVelocity;
    private float[]    xVelocity;
    private bool       fadingOut;
    private int i;
    private int j;

    public void Awake() {
        DontDestroyOnLoad(this);
    }

    // Opens the ring menu around the screen centre with the active buttons of the clicked object
    public bool setClickableGameObject(WbClickableGameObject src) {
        // Only one object at a time: any call before the menu is back in OFF is refused with
        // false.
        if (state != states.OFF) {
            return false;
        }

        source = src;
        buttonStyles = src.getActionButtons();
        buttonRects = new Rect[buttonStyles.Length];
        xVelocity = new float[buttonStyles.Length];
        yVelocity = new float[buttonStyles.Length];
        // The centre is in GUI coordinates, so the screen width is divided by the stretch factor.
        ringCenter = new Vector2(Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor / 2f, Screen.height / 2f);

        for (i = 0; i < buttonRects.Length; i++) {
            // Buttons start collapsed to zero size at the centre and grow out from there.
            buttonRects[i] = new Rect(ringCenter.x, ringCenter.y, 0f, 0f);
        }

        buttonWithFocus = 0;
        actionToStart = -1;
        fading = 0f;
        // Clearing fadingOut lets a later fadeOut close this menu.
        fadingOut = false;
        state = states.OPENING;
        isOn = true;
        return true;
    }

    public void Update() {
        if (state == states.OFF) {
            return;
        }

        if (state == states.OPENING) {
            if (fading == 1f) {
                fading = 0f;
                state = states.GO;
            }
            else {
                fading += Time.deltaTime;

                if (fading > 1f) {
                    fading = 1f;
                }

                currentAngle = 0f;
                angleStep = 360f / buttonStyles.Length;

                for (i = 0; i < buttonStyles.Length; i++) {
                    // Over one second the radius grows from 0 to 80 px, the sizes from 0 to 64 px,
                    // and the whole ring turns once; buttons are spaced 360/n degrees apart, for
                    // example 90 degrees for four buttons.
                    radius = (int)Mathf.SmoothStep(00f, 80f, fading);
                    buttonRects[i].width = Mathf.SmoothStep(0f, 64f, fading);
                    buttonRects[i].height = Mathf.SmoothStep(0f, 64f, fading);
                    buttonRects[i].x = ringCenter.x - buttonRects[i].width / 2f + radius * Mathf.Cos(currentAngle + Mathf.SmoothStep(0f, 360f, fading) * Mathf.Deg2Rad);
                    buttonRects[i].y = ringCenter.y - buttonRects[i].height / 2f + radius * Mathf.Sin(currentAngle + Mathf.SmoothStep(0f, 360f, fading) * Mathf.Deg2Rad);
                    currentAngle += angleStep * Mathf.Deg2Rad;
                }
            }
        }
        else if (state == states.GO) {
            // The hovered button is drawn at 128 px in its own slot, and the others spread over
            // the rest of the ring with a step of 360/(n+2), leaving a wider gap on both sides of
            // it; with four buttons and the second one hovered, it sits at 90 degrees and the rest
            // sit at 210, 270 and 330.
            if (buttonWithFocus > 0) {
                angleStep = 360 / (buttonStyles.Length + 2);
                currentAngle = (buttonWithFocus - 1) * (360f / buttonStyles.Length) * Mathf.Deg2Rad;

                for (i = 0; i < buttonStyles.Length; i++) {
                    j = (i + buttonWithFocus - 1) % buttonStyles.Length;

                    if (i == 0) {
                        radius = 80;
                        buttonRects[j].width = 128f;
                        buttonRects[j].height = 128f;
                        buttonRects[j].x = ringCenter.x - buttonRects[j].width / 2f + radius * Mathf.Cos(currentAngle);
                        buttonRects[j].y = ringCenter.y - buttonRects[j].height / 2f + radius * Mathf.Sin(currentAngle);
                        currentAngle += angleStep * Mathf.Deg2Rad;
                    }
                    else {
                        radius = 80;
                        currentAngle += angleStep * Mathf.Deg2Rad;
                        buttonRects[j].width = 64f;
                        buttonRects[j].height = 64f;
                        // Unfocused buttons glide to their slots, while the focused one jumps
                        // straight to its position and size.
                        buttonRects[j].x = Mathf.SmoothDamp(buttonRects[j].x, ringCenter.x - buttonRects[j].width / 2f + radius * Mathf.Cos(currentAngle), ref xVelocity[j], 0.1f);
                        buttonRects[j].y = Mathf.SmoothDamp(buttonRects[j].y, ringCenter.y - buttonRects[j].height / 2f + radius * Mathf.Sin(currentAngle), ref yVelocity[j], 0.1f);
                    }
                }
            }
            else {
                currentAngle = 0f;
                angleStep = 360f / buttonStyles.Length;

                for (i = 0; i < buttonStyles.Length; i++) {
                    radius = 80;
                    buttonRects[i].width = 64f;
                    buttonRects[i].height = 64f;
                    buttonRects[i].x = Mathf.SmoothDamp(buttonRects[i].x, ringCenter.x - buttonRects[i].width / 2f + radius * Mathf.Cos(currentAngle), ref xVelocity[i], 0.1f);
                    buttonRects[i].y = Mathf.SmoothDamp(buttonRects[i].y, ringCenter.y - buttonRects[i].height / 2f + radius * Mathf.Sin(currentAngle), ref yVelocity[i], 0.1f);
                    currentAngle += angleStep * Mathf.Deg2Rad;
                }
            }

            // buttonWithFocus still holds the hover from the last renderMe here; releasing
            // acknowledge with nothing hovered dismisses the menu without an action.
            if (WbInputProvider.currentProvider.getAcknowledgeButtonUp() && buttonWithFocus == 0) {
                state = states.CLOSING;
                WbGlobalSounds.play(GlobalGuiSounds.ringMenueFadeOutDiscard);
            }

            buttonWithFocus = 0;
        }
        else if (state == states.CLOSING) {
            if (fading == 1f) {
                fading = 0f;
                state = states.CLOSED;
            }
            else {
                fading += Time.deltaTime;

                if (fading > 1f) {
                    fading = 1f;
                }

                for (i = 0; i < buttonStyles.Length; i++)
                {
                    buttonRects[i].width = 64f;
                    buttonRects[i].height = 64f;
                    // The radius grows past the screen edge while the ring turns once, so the 64
                    // px buttons fly out.
                    radius = (int)Mathf.SmoothStep(80f, ringCenter.x + 150f, fading);
                    currentAngle = (i * (360f / buttonStyles.Length) + Mathf.SmoothStep(0f, 360f, fading)) * Mathf.Deg2Rad;
                    buttonRects[i].x = Mathf.SmoothDamp(buttonRects[i].x, ringCenter.x - buttonRects[i].width / 2f + radius * Mathf.Cos(currentAngle), ref xVelocity[i], 0.1f);
                    buttonRects[i].y = Mathf.SmoothDamp(buttonRects[i].y, ringCenter.y - buttonRects[i].height / 2f + radius * Mathf.Sin(currentAngle), ref yVelocity[i], 0.1f);
                }
            }
        }
        else if (state == states.CLOSED) {
            isOn = false;

            // Runs once: the action goes to the source, or, with no action, the camera stops
            // centring on it; in both cases the source is unhighlighted and its ring menu flag is
            // cleared.
            if (actionToStart >= 0) {
                source.startAction(actionToStart);
            }
            else {
                WbCamTarget.getInstance().releaseCenterOnSelectedObject();
            }

            source.unHighlightObject();
            source.setRingMenuOpenState(false);
            source = null;
            actionToStart = -1;
            state = states.OFF;
        }
    }

    public void renderMe() {
        if (state == states.OFF) {
            return;
        }

        for (i = 0; i < buttonStyles.Length; i++) {
            // Buttons react only in GO, so clicks during the spin are ignored; element 0 is used
            // as hover and element 1 as a click.
            buttonState = WbGuiComponents.WbButton(buttonRects[i], state == states.GO, false, buttonStyles[i].buttonStyle, 0, "", "", WbButtonType.ringmenueButton);

            if (buttonState[0]) {
                buttonWithFocus = i + 1;
            }

            // A click picks the action and starts CLOSING, and the action itself waits until the
            // buttons have flown out.
            if (buttonState[1]) {
                actionToStart = i;
                state = states.CLOSING;
                WbGlobalSounds.play(GlobalGuiSounds.ringMenueFadeOutAccept);
            }
        }
    }

    /// <summary>
    /// Returns false while the menu still has to close, starting CLOSING once with the discard
    /// sound, and returns true when already OFF or CLOSED, so callers can poll it until it returns
    /// true.
    /// </summary>
    public bool fadeOut() {
        if (state != states.CLOSED) {
            if (state != states.OFF) {
                if (!fadingOut) {
                    fadingOut = true;
                    state = states.CLOSING;
                    WbGlobalSounds.play(GlobalGuiSounds.ringMenueFadeOutDiscard);
                }

                return false;
            }

            if (!fadingOut) {
                fadingOut = true;
            }

            return true;
        }

        if (!fadingOut) {
            fadingOut = true;
        }

        return true;
    }
}
