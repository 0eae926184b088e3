/*
 * Wraps a WiiAudioStream that exists only after play, and fades its own volume with a
 * WbSoundFader. Each update multiplies the faded volume by the audio provider's master music or fx
 * volume. Before play, most calls return early or do nothing.
 */
using UnityEngine;

/**
 * A streamed sound like the background music, faded and scaled by the master volumes.
 */
public class WbSoundStream
{
	private string path;
	
	private WbSoundType soundType;
	
	private WiiAudioStream stream;
	
	private bool block;
	
	private WbSoundFader fader;
	
	private bool loop;
	
	private float volume = 1.0f;
	
	private bool stopStream = true;
	
	public WbSoundStream(string path, WbSoundType soundType)
	{
		this.path = path;
		this.soundType = soundType;
		this.fader = new WbSoundFader(this.volume);
	}
	
	public void update()
	{
		if (this.stream == null)
			return;
		this.updateVolume();
	}
	
	public void play()
	{
		if (!this.block) {
			// A new stream is created on each unblocked play call, and the stored loop setting is
			// applied to it.
			this.stream = new WiiAudioStream(this.path, 15, 0.0f);
			this.stream.looped = this.loop;
			this.stopStream = false;
		}
	}
	
	public void stop()
	{
		if (this.stream != null) {
			this.stream.Stop();
			this.stopStream = true;
		}
	}
	
	public void pause(bool paused)
	{
		if (this.stream != null)
			this.stream.paused = paused;
	}
	
	public void blockStream(bool block)
	{
		// Before play has created a stream, this returns without storing the flag.
		if (this.stream == null)
			return;
		this.block = block;
		if (block && this.stream != null) {
			this.stream.volume = 0.0f;
			this.pause(true);
		} else {
			this.stream.volume = 1.0f;
			this.pause(false);
		}
	}
	
	public void setLoop(bool loop)
	{
		this.loop = loop;
		if (this.stream != null)
			this.stream.looped = loop;
	}
	
	public bool getLoop()
	{
		return this.stream != null && this.stream.looped;
	}
	
	public bool isPlaying()
	{
		return this.stream != null && this.stream.playing;
	}
	
	public void setVolume(float vol, float time)
	{
		this.fader.startTransition(vol, time);
		this.updateVolume();
	}
	
	public void setVolume(float vol)
	{
		this.setVolume(vol, 0.0f);
	}
	
	public float getVolume()
	{
		// Reads the stream directly, so play must have run first.
		return this.stream.volume;
	}
	
	public void updateVolume()
	{
		this.fader.update();
		this.volume = this.fader.getVolume();
		// Only a playing stream of type Music or Fx is changed. For example, a fader at 0.5 with a
		// master music volume of 0.8 gives 0.4.
		if (this.stream != null && !this.stopStream && this.soundType == WbSoundType.Music)
			this.stream.volume = this.volume * WbAudioProvider.getInstance().getMasterMusicVolume();
		if (this.stream != null && !this.stopStream && this.soundType == WbSoundType.Fx)
			this.stream.volume = this.volume * WbAudioProvider.getInstance().getMasterFxVolume();
	}
}
