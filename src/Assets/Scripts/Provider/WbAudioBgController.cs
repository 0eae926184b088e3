using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spielt die Hintergrundmusik als Stream des WbAudioProvider: eine neue Musik wird eingeblendet,
/// die alte in derselben Zeit ausgeblendet und danach geloescht.
/// </summary>
public class WbAudioBgController : WbBaseBehaviour
{
	private static WbAudioBgController instance;

	/// <summary>Pfad des Musik-Streams im Hauptmenue.</summary>
	public string menuMusic = "";

	private WbSoundStream currentStream;

	private List<WbSoundStream> fadingStreams = new List<WbSoundStream>();
	private List<float> fadingTimes = new List<float>();

	public static WbAudioBgController getInstance()
	{
		return instance;
	}

	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
	}

	public void playMenuMusic()
	{
		playMusic(menuMusic, 1.0f);
	}

	public void playMusic(string streamName, float fadeTime)
	{
		playMusic(streamName, fadeTime, true);
	}

	public void playMusic(string streamName, float fadeTime, bool loop)
	{
		if (currentStream != null)
		{
			fadeOutAndDelete(currentStream, fadeTime);
		}
		currentStream = startStream(streamName, fadeTime, loop);
	}

	/// <summary>
	/// Haelt die aktuelle Musik an und spielt eine andere; die angehaltene wird zurueckgegeben
	/// (fortsetzen mit countinueStoppedStream).
	/// </summary>
	public WbSoundStream pauseCurrentMusicStartOther(string streamName, float fadeTime)
	{
		WbSoundStream pausedStream = currentStream;
		if (pausedStream != null)
		{
			pausedStream.pause(true);
		}
		currentStream = startStream(streamName, fadeTime, true);
		return pausedStream;
	}

	/// <summary>
	/// Setzt eine mit pauseCurrentMusicStartOther angehaltene Musik fort und blendet die aktuelle aus.
	/// </summary>
	public void countinueStoppedStream(WbSoundStream stream, float fadeTime)
	{
		if (currentStream != null)
		{
			fadeOutAndDelete(currentStream, fadeTime);
		}
		currentStream = stream;
		currentStream.setVolume(0.0f);
		currentStream.pause(false);
		currentStream.setVolume(1.0f, fadeTime);
	}

	public override void wbUpdate()
	{
		for (int i = fadingStreams.Count - 1; i >= 0; i--)
		{
			fadingTimes[i] -= Time.deltaTime;
			if (fadingTimes[i] <= 0)
			{
				WbAudioProvider.getInstance().deleteStream(fadingStreams[i]);
				fadingStreams.RemoveAt(i);
				fadingTimes.RemoveAt(i);
			}
		}
	}

	private WbSoundStream startStream(string streamName, float fadeTime, bool loop)
	{
		WbSoundStream stream = WbAudioProvider.getInstance().createStream(streamName, WbSoundType.Music);
		stream.setLoop(loop);
		stream.setVolume(0.0f);
		stream.play();
		stream.setVolume(1.0f, fadeTime);
		return stream;
	}

	private void fadeOutAndDelete(WbSoundStream stream, float fadeTime)
	{
		stream.setVolume(0.0f, fadeTime);
		fadingStreams.Add(stream);
		fadingTimes.Add(fadeTime);
	}
}
