/*
 * Shows a modal popup that slides in from above, waits for a button, then slides down out of view.
 * setValues fills the texts, picture choices and button mode, resets the layout and starts the IN
 * phase. wbUpdate advances fading and moves the group, while renderMe draws it and turns a click
 * into the accepted flag plus the OUT phase. When OUT finishes, popUpFinished is called on
 * WbGuiManager, after which wasAccepted reports the choice.
 */
using UnityEngine;

public partial class WbPopup : WbBaseBehaviour
{	
	public enum buttonsToShow{
		NONE,
		ONE,
		TWO,
		TWO_IN_CHOICE_MODE
	}
	
	public enum characterToShow{
		/// <summary>
		/// NONE is -1, so the other values index characterStyles from 0; itemToShow uses the same
		/// scheme for itemStyles.
		/// </summary>
		NONE = -1,
		HAENDLER,
		PROFESSOR,
		KEEPER
	}
	
	public enum itemToShow{
		NONE = -1,
		BRONZE,
		SILVER,
		GOLD,
		HAIR,
		HAIRCOLOUR,
		CLOTH
	}
	public enum states{
		IN,
		OUT,
		GO,
		OFF
	}
	public GUIStyle back;
	public GUIStyle okButton;
	public GUIStyle notOkButton;
	public GUIStyle centerButton;
	public GUIStyle textStyle;
	public GUIStyle headerStyle;
	
	public GUIStyle buttonBack;
	
	public GUIStyle[] characterStyles ;
	public GUIStyle[] itemStyles;
	
	private string text,header,ok,notOk,centerText,rightButtonText, leftButtonText;
	private Rect groupRect,backRect,okButtonRect,notOkButtonRect,textRect, headerRect; 
	private Rect buttonBackRect, characterRect, centerButtonRect, itemRect;	
	private bool accepted;
	private characterToShow character;
	private itemToShow item;
	private buttonsToShow buttons;
	private states state;
	/// <summary>
	/// Progress of the current slide from 0 to 1, reset to 0 at each phase change.
	/// </summary>
	private float fading;
	
	public WbPopup ()
	{
	}
	
	// Use this for initialization
	public void Start () 
	{
		state = states.OFF;
	}
	
	// Update is called once per frame
	public override void wbUpdate () 
	{		
		if ( state != states.OFF )
		{
			if ( state == states.IN )
			{
				if ( fading == 1 )
				{
					state = states.GO;
					fading = 0;
				}
				else
				{
					// Fading pauses while the GUI manager is loading. Otherwise, at +1.5 per
					// second a slide takes about 0.67 seconds, and the state changes on the frame
					// after fading is clamped to 1.
					if(!WbGuiManager.getInstance().isLoading())
						fading+= Time.deltaTime*1.5f;
	
					if ( fading > 1 )
						fading = 1;
					
					// Moves from -460 (fully above the screen) to Screen.height/2 - 230, which
					// centres the 460-high group.
					groupRect.y = WbGuiComponents.brrr(-groupRect.height,Screen.height/2f-230,fading);
				}
			}
			else if (state == states.OUT )
			{
				if ( fading == 1 )
				{
					state = states.OFF;
					fading = 0;
					// The manager is notified only after the slide-out is complete, so wasAccepted
					// is final by then.
					WbGuiManager.getInstance().popUpFinished();	
				}
				else
				{
					if(!WbGuiManager.getInstance().isLoading())
					fading+= Time.deltaTime*1.5f;
					
					if ( fading > 1 )
						fading = 1;
					
					// Slides from the centred position down to Screen.height, just below the
					// visible area.
					groupRect.y = Mathf.SmoothStep(Screen.height/2f-230,Screen.height,fading);
				}
			}
		}
	}
	
	public void renderMe ()
	{
		if ( state != states.OFF )
		{
			GUI.BeginGroup(groupRect);
		
			// Back for text
			GUI.Label(backRect, "", back);
			
			// Top headline of popup
			GUI.Label(headerRect,header,headerStyle);
			
			//Text of popup
			GUI.Label(textRect,text,textStyle);

			
			if (buttons != buttonsToShow.NONE )
			{
				// Back under buttons
				GUI.Label(buttonBackRect, "", buttonBack);
				if ( buttons == buttonsToShow.ONE )
				{
					if ( WbGuiComponents.WbButton(centerButtonRect,state == states.GO,false,centerButton,10, centerText,"",WbButtonType.standartButton)[1] )
					{
						accepted = true;
						state = states.OUT;
						WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
					}
				}
				else if ( buttons == buttonsToShow.TWO )
				{
					if ( WbGuiComponents.WbButton(notOkButtonRect,state == states.GO,false,notOkButton,10, notOk,"",WbButtonType.discardButton)[1] )
					{
						accepted = false;
						state = states.OUT;
						WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
					}
					if ( WbGuiComponents.WbButton(okButtonRect,state == states.GO,false,okButton,10, ok,"",WbButtonType.acceptButton)[1] )
					{
						accepted = true;
						state = states.OUT;
						WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
					}
				}
				else if(buttons == buttonsToShow.TWO_IN_CHOICE_MODE)
				{
          // Both buttons use the okButton style and the standard type here, unlike TWO, which uses
          // the discard and accept types.
          if ( WbGuiComponents.WbButton(notOkButtonRect,state == states.GO,false,okButton,10, rightButtonText,"",WbButtonType.standartButton)[1] )
          {
            accepted = false;
            state = states.OUT;
						WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
          }
          if ( WbGuiComponents.WbButton(okButtonRect,state == states.GO,false,okButton,10, leftButtonText,"",WbButtonType.standartButton)[1] )
          {
            accepted = true;
            state = states.OUT;
						WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
          }
				}
			}
			
			if ( character != characterToShow.NONE)
			{
				GUI.Label(characterRect,"",characterStyles[(int)character]);
			}
			
			if ( item != itemToShow.NONE )
			{
				GUI.Label(itemRect,"",itemStyles[(int)item]);
			}
			
			GUI.EndGroup();
		}
	}
	
	public void setValues(string header, string text, characterToShow character,itemToShow item, buttonsToShow buttons, string leftButtonText, string rightButtonText)
	{
		this.text = text;
		this.header = header;
		this.item = item;
		this.buttons = buttons;
		state = states.IN;
		this.character = character;
		this.leftButtonText = leftButtonText;
		this.rightButtonText = rightButtonText; 
		// reset reads leftButtonText and rightButtonText, so they must be assigned before this
		// call; it also clears accepted and fading.
		reset();
		WbGlobalSounds.play(GlobalGuiSounds.popupFadeIn);
	}
	
	public bool wasAccepted ()
	{
		return accepted;	
	}
	
	/// <summary>
	/// Closing this way leaves accepted false unless a button already set it, since setValues
	/// cleared it.
	/// </summary>
	public void fadeOut ()
	{
		state = states.OUT;
		WbGlobalSounds.play(GlobalGuiSounds.popupFadeOut);
	}

	// Setzt Layout, Buttontexte und Zustand fuer ein neues Popup; die Gruppe startet oberhalb des Bildschirms
	private void reset ()
	{
		float guiWidth = Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor;
		// Centres the 760-wide group in the stretched GUI width: a 1280-pixel screen with factor 1
		// gives 640 - 380 = 260.
		groupRect			= new Rect(guiWidth / 2f - 380, -460, 760, 460);
		characterRect		= new Rect(0, 160, 200, 300);
		backRect			= new Rect(140, 0, 620, 380);
		headerRect			= new Rect(220, 20, 380, 50);
		textRect			= new Rect(220, 80, 380, 280);
		itemRect			= new Rect(610, 100, 120, 120);
		buttonBackRect		= new Rect(250, 370, 400, 90);
		notOkButtonRect		= new Rect(270, 380, 170, 70);
		okButtonRect		= new Rect(460, 380, 170, 70);
		centerButtonRect	= new Rect(365, 380, 170, 70);
		
		ok			= leftButtonText;
		notOk		= rightButtonText;
		centerText	= "OK";
		
		accepted	= false;
		fading		= 0;
	}
}
