using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// WbWeather-Sky-dome-controller
/// This class controls the sun position and rotation, also rotation and texture of the skydomes.
/// </summary>
public class WbWeatherSystem : WbTimeObject, WbPersistanceable, WbStateable
{
	#region Custom fields
	/// <summary>
	/// Should be set to the child object of the sysem holding the directional light
	/// </summary>
	public Light directionalLight ;
	public Light contraDirectionalLight ;
	/// <summary>
	/// Links to the two child objects 'innerSkyDome' and 'outerSkyDome'
	/// </summary>
	public GameObject innerSkyDome ;
	public GameObject outerSkyDome ;	
	/// <summary>
	/// x defines the start of the sunrise, y the end of it
	/// </summary>
	public Vector2 sunriseDeltaTime;
	/// <summary>
	/// x defines the start of the sundown, y the end of it
	/// </summary>
	public Vector2 sundownDeltaTime;
	/// <summary>
	/// Define the color of the daylight.
	/// </summary>
	public Color dayLightColor;
	/// <summary>
	/// Define the color of the night-light.
	/// </summary>
	public Color nightLightColor;
	/// <summary>
	/// Define the sunrise light color.
	/// </summary>
	public Color sunriseColor;
	/// <summary>
	/// Define the sundown light color.
	/// </summary>
	public Color sundownColor;
	/// <summary>
	/// Speed of rotation for the skydome in certain axis
	/// </summary>
	public float skyboxSpeed=1;
	/// <summary>
	/// The Lightteture for day (bright background with stars)
	/// </summary>
	public Texture daySkyTexture;
	/// <summary>
	/// The Lightteture for the night (dark background with stars)
	/// </summary>
	public Texture nightSkyTexture;
	/// <summary>
	/// The Lightteture for the sunrise (normal background with stars)
	/// </summary>
	public Texture sunriseSkyTexture;
	/// <summary>
	/// The Lightteture for the sudown (normal background with stars)
	/// </summary>
	public Texture sundownSkyTexture;
	/// <summary>
	/// Damping for the sun/moon position
	/// </summary>
	public float lightPositionDampFactor = 10.0f;
	/// <summary>
	/// Damping for the light color
	/// </summary>
	public float lightColorDampFactor = 10.0f;
	
	///atmosphäre:
	public string audioStreamDayAtmo;
	public string audioStreamNightAtmo;
	public string audioStreamMorningAtmo;
	public string audioStreamEveningAtmo;
	
	
	public GameObject lensFlareObject;
	#endregion
	
	#region System fields
	// Sun rotation angle
	private float sunAngle = 45.0f;
	
	// Distance between the sun and the center of the skydome.
	private float sunZDistance = 5000;
	// The radius of the sun, calculated;
	private float sunRadius;
	
	// The lensflare of the sun
	private LensFlare sunFlare;
	
	private Vector3 directionalLightPosition;
	private Vector3 contraDirectionalLightPosition;
	private Vector3 lensflareObjectPosition;
	
	private Color directionalLightColor;
	private Color contraDirectionalLightColor;
	
	private float soundBlendFactor = 2f;
	
	private WbCamMain cam;
	#endregion
	
	
	bool dayStreamIsPlaying,morningStreamisPlaying, eveningStreamisPlaying,nightStreamIsPlaying;
	
	private static WbWeatherSystem instance;
	/// <summary>
	/// Throws WbException until wbAwake has run.
	/// </summary>
	public static WbWeatherSystem getInstance ()
	{
		if ( instance == null )
		{
			throw new WbException("Komponente WbWeatherSystem existiert noch nicht");
		} 
		return instance;
	}
	
	#region Standard Unity systems
	public override void wbAwake ()
	{
		base.wbAwake();
		instance = this;

		// Keep current skydome materials from being destroyed. 
		// They're always needed.
		DontDestroyOnLoad(innerSkyDome.renderer.material);
		DontDestroyOnLoad(outerSkyDome.renderer.material);
		
		// Fixed at the origin, turned 45 degrees around Y. The lights aim at Vector3.zero every
		// frame.
		this.transform.position = Vector3.zero;
		this.transform.eulerAngles = new Vector3(0f,45f,0f);
		this.directionalLight.transform.position = new Vector3(0f,0f,sunZDistance); 
		// Targets start equal to the current positions, so the Slerp in commonUpdate leaves the
		// lights in place until a target changes.
		directionalLightPosition = directionalLight.transform.position;
		contraDirectionalLightPosition = contraDirectionalLight.transform.position;
		lensflareObjectPosition = lensFlareObject.transform.position;
		
		// Radius of the circle the sun moves on
		sunRadius = sunZDistance / Mathf.Tan( sunAngle ); 
		
		sunFlare = (LensFlare)lensFlareObject.GetComponent("LensFlare");
		
		// Set the lights into daylight
		directionalLightColor = dayLightColor;
		contraDirectionalLightColor = dayLightColor;
		
		// Overwritten by every commonUpdate from the light colour.
		RenderSettings.ambientLight = new Color(0.25f,0.25f,0.25f,1.0f);
	}
	// Use this for initialization
	public override void wbStart ()
	{
		base.wbStart();	
		cam = WbCamMain.getInstance();
		
		// Set the inital sky texture depending on the date and time of the physical device
		float timeOfDay;
		DateTime tempDateTime = WbTimeSystem.getInstance().getDateTime();
		// Hours with a fraction, e.g. 6:30 gives 6.5.
		timeOfDay = tempDateTime.Hour + (WbTimeSystem.getInstance().getDateTime().Minute/60f);
		// Daytime runs from sunrise start to sundown end, both bounds exclusive.
		if ( 	timeOfDay > sunriseDeltaTime.x && timeOfDay < sundownDeltaTime.y)
		{
			// Show the sun in case this is day time
			float mid = (sunriseDeltaTime.x + sunriseDeltaTime.y)/2;
			// Flare brightness rises linearly from 0 at sunrise start to 1 at the middle of the
			// sunrise window. With sunrise 6 to 8 at 6:30: mid 7, t 0.5, brightness 0.5. Later
			// times clamp to 1.
			float time = Mathf.Clamp01( (timeOfDay - sunriseDeltaTime.x)/(mid - sunriseDeltaTime.x));
			this.sunFlare.brightness = Mathf.Lerp(0.0f,1.0f,time);
			this.innerSkyDome.renderer.material.mainTexture = this.daySkyTexture;
			this.outerSkyDome.renderer.material.mainTexture = this.daySkyTexture;
			
			this.innerSkyDome.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.0f);
			directionalLightColor = dayLightColor;
			contraDirectionalLightColor = dayLightColor;
		}
		else
		{
			this.innerSkyDome.renderer.material.mainTexture = this.nightSkyTexture;
			this.outerSkyDome.renderer.material.mainTexture = this.nightSkyTexture;
			
			this.innerSkyDome.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.0f);
			directionalLightColor = nightLightColor;
			contraDirectionalLightColor = directionalLightColor;
			this.sunFlare.brightness = 0;
		}
	}	
	public void initWheaterSystem ()
	{
	}
	
	public override bool wbDelete()
	{
		nightStreamIsPlaying = false;
		dayStreamIsPlaying = false;
		return false;
	}
	#endregion
	
	public override void commonUpdate ()
	{
		//shift system:
		try{
		// Without a camera this throws and the domes keep their position. Rotation, lights and
		// ambient still update.
		Vector3 pos = WbCamMain.getInstance().transform.position;
		// Domes follow the camera only in x and z, at a fixed height of -1500.
		innerSkyDome.transform.position = new Vector3(pos.x,-1500,pos.z);
		outerSkyDome.transform.position = new Vector3(pos.x,-1500,pos.z);
		}catch(WbException)
		{
			// Cam ist noch nicht erstellt ... ggf. über Menü
		}
		innerSkyDome.transform.Rotate(0,skyboxSpeed*Time.deltaTime,0);
		outerSkyDome.transform.Rotate(0,skyboxSpeed*Time.deltaTime,0);
		
		
		// t = damp factor times frame time. At 10 and 60 fps t is about 0.17, so each frame covers
		// about a sixth of the remaining way. Below 10 fps t reaches 1 and the target is reached
		// at once.
		directionalLight.transform.position = Vector3.Slerp ( directionalLight.transform.position , directionalLightPosition, this.lightPositionDampFactor * Time.deltaTime );
		contraDirectionalLight.transform.position = Vector3.Slerp ( contraDirectionalLight.transform.position , contraDirectionalLightPosition, this.lightPositionDampFactor * Time.deltaTime );
		lensFlareObject.transform.position = Vector3.Slerp( lensFlareObject.transform.position, lensflareObjectPosition, this.lightPositionDampFactor * Time.deltaTime );
		
		directionalLight.transform.LookAt(Vector3.zero);
		contraDirectionalLight.transform.LookAt(Vector3.zero);
		lensFlareObject.transform.LookAt(Vector3.zero);
		
		
		directionalLight.color = Color.Lerp(directionalLight.color , directionalLightColor, this.lightColorDampFactor * Time.deltaTime );
		contraDirectionalLight.color = Color.Lerp(contraDirectionalLight.color, contraDirectionalLightColor, this.lightColorDampFactor * Time.deltaTime );
		
		// Half the grayscale of the current light, e.g. white light gives 0.5 gray.
		float ambientBrightness = directionalLight.color.grayscale * 0.5f;
		RenderSettings.ambientLight = ambientBrightness*new Color(1,1,1,1);
	}
	
//atmosphäre:
	
	private void playAtmoSound(float currentTime)
	{
		// Each phase starts its stream only if not already flagged and clears the other flags, so
		// a phase change plays once. Morning runs from sunrise start inclusive to sunrise end
		// exclusive, day from sunrise end to sundown start, evening up to sundown end, night
		// outside sunrise start to sundown end.
		if(!isAllowedWeatherStream){
			return;
		}
		if(!dayStreamIsPlaying && currentTime >= sunriseDeltaTime.y && currentTime <= sundownDeltaTime.x)
		{//dayAtmo
			WbAudioBgController.getInstance().playMusic(audioStreamDayAtmo, 3f);
			dayStreamIsPlaying = true;
			morningStreamisPlaying = false;
			eveningStreamisPlaying = false;
			nightStreamIsPlaying = false;
		}
		if(!morningStreamisPlaying && currentTime >= sunriseDeltaTime.x && currentTime < sunriseDeltaTime.y)
		{///morningAtmo
			WbAudioBgController.getInstance().playMusic(audioStreamMorningAtmo, 3f);
			dayStreamIsPlaying = false;
			morningStreamisPlaying = true;
			eveningStreamisPlaying = false;
			nightStreamIsPlaying = false;
		}
		if(!eveningStreamisPlaying && currentTime > sundownDeltaTime.x && currentTime <= sundownDeltaTime.y)
		{//eveningAtmo
			WbAudioBgController.getInstance().playMusic(audioStreamEveningAtmo, 3f);
			dayStreamIsPlaying = false;
			morningStreamisPlaying = false;
			eveningStreamisPlaying = true;
			nightStreamIsPlaying = false;
		}
		if(!nightStreamIsPlaying && ((currentTime > sundownDeltaTime.y || currentTime < sunriseDeltaTime.x))){
			//nightAtmo
			WbAudioBgController.getInstance().playMusic(audioStreamNightAtmo, 3f);
			dayStreamIsPlaying = false;
			morningStreamisPlaying = false;
			eveningStreamisPlaying = false;
			nightStreamIsPlaying = true;
		}
	}
	bool isAllowedWeatherStream = true;
	public void continueAtmoSound()
	{
		isAllowedWeatherStream = true;
		dayStreamIsPlaying = false;
		morningStreamisPlaying = false;
		eveningStreamisPlaying = false;
		nightStreamIsPlaying = false;
		// Flags are cleared first so the current phase's stream starts again. Only the whole hour
		// is passed, so 7:45 counts as 7.
		playAtmoSound(WbTimeSystem.getInstance().getDateTime().Hour);
	}
	
	public void prohibitAtmoSound()
	{
		isAllowedWeatherStream = false;
	}
	
	
	
	
	public void setState (WbObjectState stateObject)
	{
	}
	
	public WbObjectState getState ()
	{
		// Records only the prefab path; setState ignores the state.
		WbObjectState state = new WbObjectState(this.getFullPrefabPath());
		return state;
	}
}
