/// <summary>
/// Static front end for GUI sounds: Start stores the component in a static field, and play and stop
/// index audioController by the sound enum's integer value.
/// </summary>
public class WbGlobalSounds : WbBaseBehaviour
{
    private static WbGlobalSounds instance;
    public WbAudioController[] audioController;

    public void Start()
    {
        WbGlobalSounds.instance = this;
    }

    public static void play(GlobalGuiSounds soundToPlay)
    {
        WbGlobalSounds.instance.audioController[ (int) soundToPlay].play();
    }

    public static void stop(GlobalGuiSounds soundToStop)
    {
        WbGlobalSounds.instance.audioController[ (int) soundToStop].stop();
    }
}
