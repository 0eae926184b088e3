/*
 * Keeps one pet's small name-and-health panel on screen above the pet while the pet is near the
 * current human and in front of the main camera. update decides visibility, projects the point
 * above the pet to screen space and animates the panel through IN, GO, OUT and OFF. renderMe draws
 * the panel and reports whether the pet is highlighted or has its ring menu open. hide and show
 * set a flag that update reads, so hiding makes a showing panel slide out on the next update.
 */
using UnityEngine;

public class WbSmallTierHud {
    private enum states {
        IN,
        GO,
        OUT,
        OFF
    }

    private Vector2 position;
    private Vector3 positionIn3DSpace;
    private WbPet pet;
    private GUIStyle backStyle;
    private GUIStyle indikatorStyle;
    private Rect mainGroupRect;
    private Rect mainRect;
    private Rect healthGroupRect;
    private Rect indikatorRect;
    private states state;
    private float fading;
    private int distance;
    /// <summary>
    /// Collider height, read once in the constructor; the panel is anchored this far above the
    /// pet's transform position.
    /// </summary>
    private float petHeight;
    private bool showAllStats;
    private bool hidden;
    private float fadeoutVelocity;

    // Small name and health panel that floats above the given pet
    public WbSmallTierHud(WbPet pet, GUIStyle backStyle, int distance, GUIStyle indikatorStyle) {
        this.pet = pet;
        this.backStyle = backStyle;
        this.distance = distance;
        this.indikatorStyle = indikatorStyle;
        // Starts 200 px above the screen, where the IN slide begins.
        mainGroupRect = new Rect(0f, -200f, 180f, 70f);
        mainRect = new Rect(0f, 0f, 180f, 70f);
        healthGroupRect = new Rect(53f, 48f, 0f, 12f);
        indikatorRect = new Rect(0f, 0f, 73f, 12f);
        petHeight = pet.collider.bounds.size.y;
        state = states.OFF;
    }

    public void update() {
        if (pet == null) {
            return;
        }

        bool inView = false;

        // While hidden, inView stays false, so a showing panel goes OUT.
        if (!hidden) {
            Vector2 petPosition = new Vector2(pet.transform.position.x, pet.transform.position.z);
            Vector2 humanPosition = new Vector2(WbHuman.getCurrentHuman().transform.position.x, WbHuman.getCurrentHuman().transform.position.z);

            // Distance is measured on the ground plane only, using x and z.
            if (Vector2.Distance(petPosition, humanPosition) < distance) {
                Vector3 cameraForward = WbCamMain.getInstance().camera.transform.TransformDirection(Vector3.forward);

                // A positive dot product means the pet lies in front of the camera, so points
                // behind it are never projected.
                if (Vector3.Dot(cameraForward.normalized, (pet.transform.position - WbCamMain.getInstance().camera.transform.position).normalized) > 0f) {
                    // Only OFF goes to IN: a panel still sliding out finishes OUT and reaches OFF
                    // before it can slide in again.
                    if (state == states.OFF) {
                        state = states.IN;
                    }

                    inView = true;
                }
            }
        }

        if (!inView && state != states.OFF) {
            state = states.OUT;
        }

        if (pet.isObjectHighlighted() || pet.isRingMenuOpen()) {
            showAllStats = true;
        }
        else {
            showAllStats = false;
        }

        if (state != states.OFF) {
            positionIn3DSpace = pet.transform.position;
            positionIn3DSpace.y = pet.transform.position.y + petHeight;
            // Screen y counts up from the bottom and GUI y down from the top, hence the flip
            // below; for example, height 768 and point y 500 give a panel top of 768 - 500 - 70 =
            // 198, which puts its 70 px bottom edge on the point.
            position = WbCamMain.getInstance().camera.WorldToScreenPoint(positionIn3DSpace);
            // Health bar width is health times the 73 px indicator width.
            healthGroupRect.width = pet.getHealth() * 73f;
        }

        if (pet.isObjectHighlighted() || pet.isRingMenuOpen()) {
            showAllStats = true;
        }
        else {
            showAllStats = false;
        }

        if (state == states.IN) {
            // State switches return early, so on that frame the panel stays where it was.
            if (fading == 1f) {
                state = states.GO;
                fading = 0f;
                return;
            }

            fading += Time.deltaTime * 2f;

            if (fading > 1f) {
                fading = 1f;
            }

            // x is divided by the GUI stretch factor and shifted by 90, half the 180 px panel
            // width, to centre the panel over the pet.
            mainGroupRect.x = position.x / WbGuiManager.getInstance().aspectRatioStretchFactor - 90f;
            mainGroupRect.y = WbGuiComponents.brrr(-200f, Screen.height - position.y - 70f, fading);
        }
        else if (state == states.GO) {
            mainGroupRect.x = position.x / WbGuiManager.getInstance().aspectRatioStretchFactor - 90f;
            mainGroupRect.y = Screen.height - position.y - 70f;
        }
        else if (state == states.OUT) {
            if (fading == 1f) {
                state = states.OFF;
                fading = 0f;
                return;
            }

            fading += Time.deltaTime * 2f;

            if (fading > 1f) {
                fading = 1f;
            }

            mainGroupRect.x = position.x / WbGuiManager.getInstance().aspectRatioStretchFactor - 90f;
            // Only y eases back to -200, while x keeps tracking the pet.
            mainGroupRect.y = Mathf.SmoothDamp(mainGroupRect.y, -200f, ref fadeoutVelocity, 0.3f);
        }
    }

    public bool renderMe() {
        if (pet == null) {
            return false;
        }

        if (state != states.OFF) {
            GUI.BeginGroup(mainGroupRect);
            GUI.Label(mainRect, WbTextProvider.getText(pet.getNameId()), backStyle);
            GUI.BeginGroup(healthGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.EndGroup();
        }

        // Returned even while OFF, so the big panel can open for a pet whose small panel is not
        // shown.
        return showAllStats;
    }

    public WbPet getPet() {
        return pet;
    }

    public void show() {
        hidden = false;
    }

    public void hide() {
        hidden = true;
    }
}
