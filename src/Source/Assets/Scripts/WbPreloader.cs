/*
 * A loading screen that slides a background panel with logo, progress bar and debug line down from
 * the top and holds it while loading runs. wbUpdate moves one fading value from 0 to 1 per phase.
 * A fadeOut call starts the exit, after which the panel slides back up and tells the GUI manager
 * the fade is done.
 */
using UnityEngine;

public class WbPreloader : WbGuiStateBase{
	
	public GUIStyle preloaderStyle;
	public GUIStyle preloaderBackStyle;
	public GUIStyle backgroundMiddleStyle;
	public GUIStyle backgroundLeftStyle;
	public GUIStyle backgroundRightStyle;
	public GUIStyle zipfelStyle;
	public GUIStyle[] LogoStyle;
	public GUIStyle debugTextStyle;
	
	private Rect preloaderRect;
	private Rect preloaderBackRect;
	private Rect backgroundGroup;
	private Rect backgroundMiddleRect;
	private Rect backgroundLeftRect;
	private Rect backgroundRightRect;
	private Rect[] ZipfelRects;
	private Rect LogoRect;
	private Rect debugTextRect;

	private float fading = 0.0f;


	public enum types{DYNAMIC,STATIC};
	public types type = types.DYNAMIC;
	
	private enum states{IN,GO,OUT,OFF};
	private states state = states.IN;
	
	private string debugText;
	
	public void Awake(){
		// Kept across scene loads so the screen stays up while a scene loads.
		DontDestroyOnLoad(this);
	}
	
	public override void Start(){
		Vector2 guiSize = WbGuiManager.getInstance().aspectRatio;
		backgroundGroup = new Rect(0,-560,guiSize.x,560);
		backgroundLeftRect = new Rect(0,0,160,560);
		backgroundMiddleRect = new Rect(160,0,guiSize.x-320,560);
		backgroundRightRect = new Rect(guiSize.x-160,0,160,560);
		LogoRect = new Rect((guiSize.x-400)/2,100,400,200);
		preloaderBackRect = new Rect((guiSize.x-257)/2,380,257,40);
		// A DYNAMIC bar starts empty and grows through setPercentageDone; a STATIC bar is full
		// from the start.
		preloaderRect = new Rect((guiSize.x-237)/2,390,type == types.STATIC ? 237 : 0,20);
		ZipfelRects = new Rect[8];
		for(int i = 0; i<ZipfelRects.Length;i++){
			// Eight strips split the width evenly along the panel's bottom, e.g. 128 each at a
			// width of 1024.
			ZipfelRects[i] = new Rect(i*guiSize.x/ZipfelRects.Length,520,guiSize.x/ZipfelRects.Length,40);
		}
		debugTextRect = new Rect(20,470,guiSize.x-40,30);
		debugText = "";
		base.Start();
	}
	
	public override void wbUpdate(){
		if(state == states.IN){
			if(fading==0.0f)GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundTypes.prefade);
			if(fading == 1.0f){state=states.GO;fading = 0.0f; return;}
			fading+=Time.deltaTime*1.0f;
			if(fading>1.0f)fading = 1.0f;
			
			backgroundGroup.y = WbGuiComponents.brrr(-560,0,fading);		
		}else if(state==states.OUT){
			if(fading==0.0f)GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundTypes.postfade);
			// Once faded out it reports to the manager, goes OFF so wbUpdate does nothing more,
			// and removes its sound component.
			if(fading == 1.0f){WbGuiManager.getInstance().fadingComplete();state=states.OFF;fading = 0.0f;GetComponent<WbGuiStateSounds>().remove();return;}
			fading+=Time.deltaTime*1.0f;
			if(fading>1.0f)fading = 1.0f;
			
			backgroundGroup.y = Mathf.SmoothStep(0,-560,fading);
		}
	}
	
	public override void renderMe(){
		//build the screen
		GUI.BeginGroup(backgroundGroup);
		
		GUI.Label(preloaderBackRect,"",preloaderBackStyle);
		GUI.Label(preloaderRect,"",preloaderStyle);
				
		//background
		GUI.Label(backgroundLeftRect,"",backgroundLeftStyle);
		GUI.Label(backgroundMiddleRect,"",backgroundMiddleStyle);
		GUI.Label(backgroundRightRect,"",backgroundRightStyle);
		for(int i = 0; i<ZipfelRects.Length;i++){
			GUI.Label(ZipfelRects[i],"",zipfelStyle);
		}
		// The logo style is picked by the language's int value, so LogoStyle needs an entry for
		// each language.
		GUI.Label(LogoRect,"",LogoStyle[(int)WbTextProvider.getLanguage()]);		
		GUI.Label(debugTextRect,debugText,debugTextStyle);
		GUI.EndGroup();
	}
	
	public void setPercentageDone(float percentage){
		if(type == types.DYNAMIC){
			// Percent 0..100 scales the full 237 width, e.g. 50 gives 118.5; STATIC bars ignore
			// this.
			preloaderRect.width = 237f*percentage/100f;
		}
	}
	
	public void setDebugText(string debugText){
		this.debugText = debugText;
	}
	
	public bool fadingInComplete(){
		if(state==states.GO)return true;
		return false;
	}
	
	public override bool fadeOut(){
		state=states.OUT;
		if(type == types.DYNAMIC){
			setPercentageDone(100.0f);
		}
		// False is returned right away; the exit finishes later in wbUpdate.
		return false;
	}
	public void setFadeTime(float startTime){
		
	}
}
