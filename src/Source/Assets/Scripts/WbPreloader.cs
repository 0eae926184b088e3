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
		DontDestroyOnLoad(this);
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
		GUI.Label(LogoRect,"",LogoStyle[(int)WbTextProvider.getLanguage()]);		
		GUI.Label(debugTextRect,debugText,debugTextStyle);
		GUI.EndGroup();
	}
	
	public void setPercentageDone(float percentage){
		if(type == types.DYNAMIC){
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
		return false;
	}
	public void setFadeTime(float startTime){
		
	}
}
