using UnityEngine;

/// <summary>
/// Spielt den Clip der AudioSource am selben GameObject mit der Effekt-Lautstaerke des WbAudioProvider ab.
/// Meldet sich beim WbAudioProvider an, der es in jedem Frame aktualisiert und global blockt/fortsetzt.
/// </summary>
public class WbAudioController : MonoBehaviour
{
	/// <summary>Lautstaerke dieses Sounds (wird mit der Master-Effekt-Lautstaerke multipliziert).</summary>
	public float volume = 1.0f;

	private AudioSource source;
	private bool blocked = false;
	private bool paused = false;
	private bool pausedByBlock = false;

	public void Awake()
	{
		source = GetComponent<AudioSource>();
		WbAudioProvider.getInstance().registerAudioSource(this);
	}

	public void play()
	{
		paused = false;
		if (!blocked)
		{
			updateSource();
			source.Play();
		}
	}

	public void stop()
	{
		paused = false;
		pausedByBlock = false;
		source.Stop();
	}

	public void pause()
	{
		if (source.isPlaying)
		{
			source.Pause();
			paused = true;
		}
	}

	public void resumePausedClip()
	{
		if (paused && !blocked)
		{
			source.Play();
			paused = false;
		}
	}

	public bool isPlaying()
	{
		return source.isPlaying;
	}

	/// <summary>Meldet den Controller beim WbAudioProvider ab (vor dem Zerstoeren des Objekts).</summary>
	public void removeAudioController()
	{
		WbAudioProvider.getInstance().removeAudioSource(this);
	}

	public void updateSource()
	{
		source.volume = volume * WbAudioProvider.getInstance().getMasterFxVolume();
	}

	public void blockSource()
	{
		blocked = true;
		if (source.isPlaying)
		{
			source.Pause();
			pausedByBlock = true;
		}
	}

	public void resumeSource()
	{
		blocked = false;
		if (pausedByBlock)
		{
			source.Play();
			pausedByBlock = false;
		}
	}
}
