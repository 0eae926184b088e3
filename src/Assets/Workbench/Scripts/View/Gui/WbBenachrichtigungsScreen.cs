using UnityEngine;

/// <summary>
/// informationscreen object, that display messages to the player
/// 
/// </summary>

public class WbBenachrichtigungsScreen: WbGuiStateBase {
	/// <summary>
	/// states of the object in its lifecycle
	/// 
	/// </summary>
	public enum states{
		IN,
		GO,
		OUT,
		OFF
	}

	/// <summary>
	/// style of the diming of the background
	/// 
	/// </summary>
	public GUIStyle darkenStyle;
	/// <summary>
	/// style of the back og tle main panel of the screen
	/// 
	/// </summary>
	public GUIStyle screenBackStyle;
	/// <summary>
	/// style of the ok-button of the screen
	/// 
	/// </summary>
	public GUIStyle buttonStyle;
	/// <summary>
	/// style of the header on the screen
	/// 
	/// </summary>
	public GUIStyle headerStyle;
	/// <summary>
	/// style of informationcards with message text
	/// 
	/// </summary>
	public GUIStyle cardBackStyle;
	/// <summary>
	/// style of the dog icon on the screen
	/// 
	/// </summary>
	public GUIStyle dogStyle;
	

	/// area of te screen in screen coordinates
	private Rect fullScreenRect;
	/// area of he mainscreen group
	private Rect mainScreenGroupRect;
	/// area of he mainscreen
	private Rect mainScreenRect;
	/// are of the ok-button
	private Rect buttonRect;
	/// area of te header
	private Rect headerRect;
	/// area of the informationcard
	private Rect cardBackRect;
	/// area of the dog icon
	private Rect dogRect;
	
	/// lifecycle state of the screen
	private states state;
	
	/// actual title
	private string headerText="";
	/// actual message text
	private string messageText="";

	/// the raction value for open/off-processes
	private float fading;

	/// default constructor
	public WbBenachrichtigungsScreen () {}

	/// sets the areas and reads the message and its title from the message action
	public override void Start()
	{
		Vector2 aspectRatio = WbGuiManager.getInstance().aspectRatio;
		fullScreenRect = new Rect(0, 0, aspectRatio.x, aspectRatio.y);
		// The panel is centred and starts at y -500, off the top, then slides to 28 during the
		// fade-in.
		mainScreenGroupRect = new Rect((aspectRatio.x - 600) / 2, -500, 600, 460);
		mainScreenRect = new Rect(0, 0, 600, 460);
		// The card starts as a 20-high strip at y 150. It grows to y 51 with height 244 during the
		// fade-in and shrinks back during the fade-out.
		cardBackRect = new Rect(40, 150, 520, 20);
		dogRect = new Rect(40, 310, 100, 100);
		buttonRect = new Rect(225, 370, 150, 56);
		headerRect = new Rect((aspectRatio.x - 500) / 2, -55, 500, 80);

		// Index 0 is the message text id and index 1 is the header text id.
		string[] infoScreenData = WbActShowMessage.getInfoScreenData();
		messageText = WbTextProvider.getText(infoScreenData[0]);
		headerText = WbTextProvider.getText(infoScreenData[1]);

		state = states.IN;
		base.Start();
	}

	/// processes fading
	public override void wbUpdate()
	{
		if(state==states.IN)
		{
			if(fading==0){
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
			}
			// The exact compare with 1 works because fading is clamped below. VISUALIZE plays
			// once, when the panel has arrived.
			if(fading==1){
				fading=0;
				state=states.GO;
				this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.VISUALIZE);
			}
			else
			{
				fading+=Time.deltaTime * 1;
				if(fading>1)
				{
					fading=1;
				}

				mainScreenGroupRect.y=WbGuiComponents.brrr(-500,28,fading);
				headerRect.y=WbGuiComponents.brrr(-55,60,fading);
				cardBackRect.y=WbGuiComponents.brrr(150,51,fading);
				cardBackRect.height=WbGuiComponents.brrr(20,244,fading);
			}
		}
		// These are not else-if checks. On the frame IN turns into GO, this check returns right
		// away.
		if(state==states.GO)
		{
			return;
		}
		if(state==states.OUT)
		{
			if (fading == 0) {
				WbGlobalSounds.play (GlobalGuiSounds.windowFadeOut);
			}

			// Sounds are removed before the action is notified. Afterwards OFF matches none of the
			// branches, so later updates do nothing.
			if (fading == 1) {
				fading = 0;
				state = states.OFF;
				this.GetComponent<WbGuiStateSounds>().remove();
				WbActShowMessage.infoScreenFinished ();
			} 
			else {
				fading+=Time.deltaTime * 1;
				if(fading>1)
				{
					fading=1;
				}
				mainScreenGroupRect.y=Mathf.SmoothStep(28,Screen.height,fading);
				headerRect.y=Mathf.SmoothStep(60,-55,fading);
				cardBackRect.y=WbGuiComponents.brrr(51,150,fading);
				cardBackRect.height=WbGuiComponents.brrr(244,20,fading);
			}
		}
	}

	/// draw elements od the screen
	public override void renderMe()
	{
		if(state == states.OFF)
		{
			return;
		}
		if(state == states.IN)
		{
			WbGuiManager.setGlobalAlphaValue (fading);
			GUI.Label (fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue (1);
		}
		else if (state == states.OUT) 
		{
			WbGuiManager.setGlobalAlphaValue (1- fading);
			GUI.Label (fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue (1);
		}
		else
		{
			GUI.Label(fullScreenRect,"",darkenStyle);
		}
		// Rects inside the group are relative to the sliding panel. The header below is drawn in
		// screen coordinates.
		GUI.BeginGroup(mainScreenGroupRect);
		GUI.Label(mainScreenRect,"",screenBackStyle);
	
		if(WbGuiComponents.WbButton(buttonRect,(state==states.GO),false,buttonStyle, 10,"Ok")[1])
		{
			state=states.OUT;
		}
		
		GUI.Label(cardBackRect,messageText,cardBackStyle);
		GUI.Label(dogRect,"",dogStyle);
		GUI.EndGroup();
		GUI.Label(headerRect,headerText,headerStyle);
	}
}
