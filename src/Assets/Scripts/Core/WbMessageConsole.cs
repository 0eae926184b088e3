using UnityEngine;

/// <summary>
/// Debug-Konsole: die statischen Methoden schreiben Meldungen ins Log (auch bevor eine Szene geladen ist);
/// das Objekt in der Debug-Konsolen-Szene meldet dem WbGameManager, dass die Konsole geladen ist.
/// </summary>
public class WbMessageConsole : MonoBehaviour
{
	public static void printMessage(string message, WbMessageType type)
	{
		Debug.Log("[" + type + "] " + message);
	}

	public static void printMemoryToConsole(string tag)
	{
		printMessage("Speicher " + tag + ": Mem1 " + WiiPerf.Memory1Allocated() + " / " + WiiPerf.Memory1Total()
			+ " Byte, Mem2 " + WiiPerf.Memory2Allocated() + " / " + WiiPerf.Memory2Total() + " Byte", WbMessageType.Info);
	}

	public void Start()
	{
		DontDestroyOnLoad(this);
		WbGameManager.getInstance().debugConsoleWasLoaded();
	}
}
