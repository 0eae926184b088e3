using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Helper class to realize smooth transitions.
 */
public class WbSoundFader
{
	
	/**
	 * was the fader triggered or still in standby.
	 */
	private enum FaderState
	{
		STATE_NONE,
		STATE_FADE
	};
		
	/**
	 * The volume to fade from.
	 */
	private float sourceVolume;
	
	/**
	 * The volume to fade to.
	 */
	private float targetVolume = 1.0f;
	
	/**
	 * The curent volume.
	 */
	private float volume;
	
	/**
	 * The complete time left for the fade in seconds.
	 */
	private float fadeTime;
	
	/**
	 * The actual age of the fade in seconds.
	 */
	private float fadeAge;
	
	/**
	 * The current state of the fader.
	 */
	private FaderState faderState;
		
	/**
	 * Creates a new sound fader with a given start volume.
	 * @param startVolume the volume to start from.
	 */
	public WbSoundFader(float startVolume)
	{
		// Starts idle (STATE_NONE), so the volume stays at startVolume until startTransition is
		// called.
		volume = startVolume;
	}
		
	/**
	 * Starts a transition from the current volume to the targetvolume.
	 * @param target the volume to reach. Gets clamped between 0 and 1.
	 * @param time the time in seconds to reach the target.
	 */
	public void startTransition(float target, float time) 
	{
		targetVolume = Mathf.Clamp01(target);
		// Fades begin at the current volume, so restarting mid-fade continues from where the last
		// one stopped.
		sourceVolume = volume;
		// A time of 0 makes the next update jump straight to the target.
		fadeTime = time;
		fadeAge = 0.0f;
		faderState = FaderState.STATE_FADE;
	}
	
	
	/**
	 * Updated the fader with respect to the framerate.
	 */
	public void update()
	{
		if (faderState == FaderState.STATE_NONE)
			return;
		
		// Guards the division below; the target is applied at once.
		if (fadeTime == 0) {
			volume = targetVolume;
			faderState = FaderState.STATE_NONE;
		} else {
			fadeAge += Time.deltaTime;
			// if the fadeAge is pretty high (e.g. since it was ended) we clamp it.
			float lerpVal = Mathf.Clamp01(fadeAge / fadeTime);
			volume = Mathf.Lerp(sourceVolume, targetVolume, lerpVal);
			// check if there is no fading anymore
			if (volume == targetVolume)
				faderState = FaderState.STATE_NONE;
		}
	}
		
	/**
	 * Gets the updated volume.
	 * @return the current volume.
	 */
	public float getVolume() 
	{
		return volume;
	}
}

/**
 * Provides a simple 3D and 2D Sound and Music API.
 * 
 * Standard resource for the Audio Listener and Source objects.
 * Putt it on a game object for instantiating them either from
 * a loaded bundle or drag it to your believe of necessity.
 */
public class WbAudioProvider : WbBaseBehaviour
{
	
	/// <summary>
	/// Set in Awake; a later Awake on another instance replaces it.
	/// </summary>
	private static WbAudioProvider instance;
	
	/**
	 * Master Volume for songs gets multiplied to a stream.
	 */
	private float masterMusicVolume = 1.0f;
	
	/**
	 * Master Volume for fx sounds gets multiplied with source volume.
	 */
	private float masterFxVolume = 1.0f;
	
	/**
	 * The global volume which affects both FX and Music (and in fact everything except
	 * 3D Sources that are not connected to the bus (maybe extend this in future versions))
	 */
	private float globalVolume = 1.0f;
	
	/**
	 * The fader for smooth global volume transitions.
	 */
    private WbSoundFader fader;
	
	/**
	 * AudioListener which is used for ingame sounds.
	 */
	public AudioListener audioListener;

	/// <summary>
	/// The audiolistener instance which is a child of this provider
	/// and is used for playing sounds in the game.
	/// </summary>
	private AudioListener audioListenerInstance;
    private List<WbAudioController> currentAudioController = new List<WbAudioController>();
    private List<WbSoundStream> currentSoundStreams = new List<WbSoundStream>();

	bool soundBlock = false;
	
	public static WbAudioProvider getInstance ()
	{
		return instance;
	}
	
	public void Awake() 
	{
		// Assigned before audioProviderWasLoaded, so getInstance already works inside that call.
		instance = this;
		DontDestroyOnLoad(this);
		audioListenerInstance = (AudioListener)Instantiate(audioListener);
		// Parenting keeps the listener with this object, which DontDestroyOnLoad carries across
		// scenes.
		audioListenerInstance.transform.parent = transform;
        this.fader = new WbSoundFader(this.globalVolume);
        WbGameManager.getInstance().audioProviderWasLoaded();
	}
	
	/// <summary>
	/// Updates possible audiostreams and sounds and methods
	/// which need updating per frame.
	/// </summary>
	public override void wbUpdate()
	{
		// Global volume is updated first, so streams and sources read this frame's value.
		this.updateGlobalVolume();
		
		// Streams and controllers must not be added or removed from these callbacks; changing a
		// List during foreach throws InvalidOperationException.
		foreach(WbSoundStream stream in this.currentSoundStreams)
        {
			stream.update();
        }

		foreach(WbAudioController aController in this.currentAudioController)
        {
			aController.updateSource();
        }
	}
	
	/// <summary>
	/// Gets the AudioListener which is a child of this provider.
	/// </summary>
	/// <returns>
	/// The listener.
	/// </returns>
    public AudioListener getAudioListener()
    {
        return this.audioListenerInstance;
    }
	
	/// <summary>
	/// Registers the audio source which requests more info on the audio info.
	/// dont get to the 32 sound resources limit if you want constant 60 fps !
	/// </summary>
	/// <param name='audioController'>
	/// Audio controller with the sound.
	/// </param>
    public void registerAudioSource(WbAudioController audioController)
    {
        this.currentAudioController.Add(audioController);
    }

	/// <summary>
	/// Removes the audio source.
	/// </summary>
	/// <param name='audioController'>
	/// Audio controller to remove.
	/// </param>
    public void removeAudioSource(WbAudioController audioController)
    {
        if (this.currentAudioController.Contains(audioController))
            this.currentAudioController.Remove(audioController);
    }

	/// <summary>
	/// Creates a sound stream like the background music
	/// with a specific type fx/song.
	/// </summary>
	/// <returns>
	/// The stream.
	/// </returns>
	/// <param name='streamName'>
	/// The fullname of the stream music file.
	/// </param>
	/// <param name='soundType'>
	/// Sound type.
	/// </param>
    public WbSoundStream createStream(string streamName, WbSoundType soundType)
    {
        WbMessageConsole.printMessage("Erstelle neuen Stream: " + streamName, WbMessageType.Info);
        WbSoundStream tmp = new WbSoundStream(streamName, soundType);
        tmp.blockStream(this.soundBlock);
        this.currentSoundStreams.Add(tmp);
        tmp.update();
        return tmp;
    }

	/// <summary>
	/// Deletes the sound stream.
	/// </summary>
	/// <param name='stream'>
	/// Sound stream to delete!
	/// </param>
    public void deleteStream(WbSoundStream stream)
    {
        WbMessageConsole.printMessage("Loesche Stream: "+stream, WbMessageType.Info);
        stream.stop();
        this.currentSoundStreams.Remove(stream);
    }
	
	/// <summary>
	/// Blocks all sound streams and sources.
	/// </summary>
    public void blockAllSounds()
    {
        // The flag is also handed to streams created later by createStream.
        this.soundBlock = true;
        foreach (WbAudioController aController in this.currentAudioController)
        {
            aController.blockSource();
        }

        foreach (WbSoundStream stream in this.currentSoundStreams)
        {
            stream.blockStream(true);
        }
    }

	/// <summary>
	/// Resumes all sound streams and sources.
	/// </summary>
    public void resumeAllSounds()
    {
        this.soundBlock = false;
        foreach (WbAudioController aController in this.currentAudioController)
        {
            aController.resumeSource();
        }

        foreach (WbSoundStream stream in this.currentSoundStreams)
        {
            stream.blockStream(false);
        }
    }
	
	/// <summary>
	/// Gets the master fx volume.
	/// </summary>
	/// <returns>
	/// The master fx volume.
	/// </returns>
    public float getMasterFxVolume()
    {
        // Effective volume is master times global, e.g. 0.5 × 0.8 = 0.4.
        return this.masterFxVolume * this.globalVolume ;
    }

	/// <summary>
	/// Gets the master music volume.
	/// </summary>
	/// <returns>
	/// The master music volume.
	/// </returns>
    public float getMasterMusicVolume()
    {
        return this.masterMusicVolume * this.globalVolume;
    }

	/// <summary>
	/// Sets the master fx volume.
	/// </summary>
	/// <param name='vol'>
	/// Volume.
	/// </param>
    public void setMasterFxVolume(float vol)
    {        
        this.masterFxVolume = Mathf.Clamp01(vol);
    }

	/// <summary>
	/// Sets the master music volume.
	/// </summary>
	/// <param name='vol'>
	/// Volume.
	/// </param>
    public void setMasterMusicVolume(float vol)
    {
        this.masterMusicVolume = Mathf.Clamp01(vol);
    }
	
	/// <summary>
	/// Sets the global volume with a given volume and transition time.
	/// The global volume affects both FX and Music (and in fact everything except
	/// 3D Sources that are not connected to the bus (maybe extend this in future versions))
	/// </summary>
	/// <param name='vol'>
	/// Volume value.
	/// </param>
	/// <param name='time'>
	/// Transition time in seconds to adjust to the given volume value.
	/// </param>
    public void setGlobalVolume(float vol, float time)
    {
        // Out-of-range values are only logged; the fader clamps them to 0..1.
        if (!(vol >= 0 && vol <= 1))
            WbMessageConsole.printMessage("Trying to set an insane global bus volume value: "+vol, WbMessageType.Error);
        this.fader.startTransition(vol, time);
        // Applies the first step now, so a time of 0 takes effect before this returns.
        this.updateGlobalVolume();

    }

    public void updateGlobalVolume()
    {
        this.fader.update();
        this.globalVolume = this.fader.getVolume();
		
    }
	
	/// <summary>
	/// Sets the listener gain with a given value.
	/// Affects sounds that are connected to the 3D Bus.
	/// </summary>
	/// <param name='vol'>
	/// Gain value between 0 .. 1.
	/// </param>
    public void setListenerGain(float vol)
    {
         if (!(vol >= 0 && vol <= 1))
            WbMessageConsole.printMessage("Trying to set an insane listener volume value: "+vol, WbMessageType.Error);

        // AudioListener.volume is Unity's static gain for all listeners. The value is clamped even
        // after the error is logged.
        AudioListener.volume = Mathf.Clamp01(vol);
    }
}
