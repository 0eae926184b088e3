using UnityEngine;

public class WbGuiStateSounds : WbBaseBehaviour 
{
    public WbAudioController[] audioController;
	// Use this for initialization
	public void Start ()
	{
	}

    /// <summary>
    /// Indexes audioController, and the enums below give indices 0, 1 and 2, so the array must be
    /// at least that long.
    /// </summary>
    public void play(int soundToPlay)
    {
        audioController[soundToPlay].play();
    }

    public void remove()
    {
        foreach (WbAudioController controller in audioController)
        {
			controller.removeAudioController();
		} //end foreach
	} //end remove

    // Sound-Indizes der Preloader (vor / nach dem Einblenden)
    public enum soundTypes
    {
        prefade,
        postfade
    }

    // Sound-Indizes des Dialogsystems und des Benachrichtigungsscreens
    public enum soundsIndex
    {
        VISUALIZE,
        SPEAKING,
        NEUTRALIZE
    }
} //end class
