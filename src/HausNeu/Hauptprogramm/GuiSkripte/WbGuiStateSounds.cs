using UnityEngine;

public class WbGuiStateSounds : WbBaseBehaviour 
{
    public WbAudioController[] audioController;
	// Use this for initialization
	public void Start ()
	{
	}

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
} //end class
