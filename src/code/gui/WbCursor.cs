/*
 * Draws a software mouse cursor through Unity's immediate-mode GUI in place of the hidden system
 * cursor, and its size pulses with a sine wave. Each frame wbUpdate builds the drawing rectangle
 * from the position that renderMe stored on the previous GUI pass. renderMe then refreshes that
 * position from WbGuiManager and draws the current texture plus an optional tooltip. One instance
 * is kept in a static field and survives scene loads, and other code changes the texture, offset,
 * tooltip and visibility through the setters.
 */
using UnityEngine;

using System;

public class WbCursor : WbBaseBehaviour
{	
	private static WbCursor instance;
	public float multiplier = 5.0f;		// Multiplier - more is more
	public float speed = 5.0f;			// frequenz des Flackerns
	private bool isCursorShown = false;
	public Texture mainCursor;
	private Texture actCursor;
	public float  size;
private float  actSize;
	public float  zDistance;
	private float  sinVal = 0;
	private Vector2 position;
	private Rect mouseRect;
	private Vector2 tooltipPosition;
	private String tooltipText;
	private bool showTooltip = false;
	private bool showHelp = false;
	private Vector2 mousePositionOffset = new Vector2 (0, 0);
    private bool isCursorDisabled = true;
    private Vector3 mousePosition;

	public void Awake ()
	{
		Screen.showCursor = false;
		// The last Awake wins, and getInstance throws until some instance has run Awake.
		instance = this;
		DontDestroyOnLoad (this);
	}

	// Startet mit dem Standard-Mauszeiger, der dem Zeiger folgt
	public void Start ()
	{
		resetCursor ();
	}

	public static WbCursor getInstance ()
	{
		if (instance == null) {
			throw new WbException ("Komponente WbCursor existiert noch nicht");
		}
		return instance;
	}

	public override void wbUpdate ()

	{
        // With no input provider the pulse and the rectangle stay frozen.
        if (WbInputProvider.currentProvider == null)
        {
            return;
        }
        showHelp = WbGuiManager.getInstance ().tooltips;
		// The pulse adds between 0 and multiplier to the size, so with multiplier 5 a cursor of
		// size 32 ranges from 32 to 37.
		actSize = Mathf.Abs (Mathf.Sin (sinVal) * multiplier);
		sinVal += speed * Time.deltaTime;
		sinVal %= 360;
        // The cursor is centred horizontally on the pointer and its top edge sits at the pointer:
        // size 32, actSize 4 and position.x 100 give x 82.
        mouseRect.x = position.x - ((size + actSize) / 2) + mousePositionOffset.x;
        mouseRect.y = position.y + mousePositionOffset.y;
        mouseRect.width = size + actSize;
        mouseRect.height = size + actSize;
		tooltipPosition.x = position.x;
        tooltipPosition.y = position.y;
        mousePosition.x = WbInputProvider.currentProvider.getControllerPointerPosition().x;
        mousePosition.y = WbInputProvider.currentProvider.getControllerPointerPosition().y - 25;
        mousePosition.z = zDistance;
    }

	public void renderMe ()
	{
        
        // While disabled, the stored position is kept, so the cursor stays where it was.
        if (!isCursorDisabled)
        {
            position = GUIUtility.ScreenToGUIPoint(WbGuiManager.getInstance().mousePositionOnScreen);
		}
        
        if (isCursorShown) {
			GUI.DrawTexture (mouseRect, actCursor);
			if (showTooltip && showHelp) {
				WbGuiComponents.WbTooltip (tooltipPosition, tooltipText, WbGuiComponents.tooltipArrowDirection.DOWN, 0);
			}
		}
	}

    public void disableCursor(bool state)
    {
        isCursorDisabled = state;
        WbMessageConsole.printMessage("Cursor inaktiv: " + isCursorDisabled, WbMessageType.Info);
    }

    //Misc

    public bool isCursorVisible ()
	{
		return isCursorShown;
	}
	
	public void setCursor (Texture newCursorTexture)
	{
		actCursor = newCursorTexture;
	}

    public Texture getCursor ()
	{
		return actCursor;
	}
	
	public void setToolip (String tooltipText)
	{
		// An empty string hides the tooltip but leaves the previous text stored.
		if (tooltipText != "") {
			showTooltip = true;
			this.tooltipText = tooltipText;
		} else {
			showTooltip = false;
		}
	}

	public void setOffset (Vector2 mousePositionOffset)
	{
		this.mousePositionOffset = mousePositionOffset;
	}

	public void showCursor (bool show)
	{
		isCursorShown = show;
	}

	// Standard-Mauszeiger: Haupttextur, kein Versatz, folgt wieder dem Zeiger
	public void resetCursor ()
	{
		// Visibility is left as it was.
		actCursor = mainCursor;
		mousePositionOffset = new Vector2 (0, 0);
		isCursorDisabled = false;
	}
}
