using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;



/// <summary>
/// MiniGame Hot Spot 
/// Die Katze versucht vorbeiziehende Blasen mit der Pfote zu treffen. Bewegen Sie die Controller entsprechend,
/// um die Blasen links, rechts oder oben zum Platzen zu bringen. 
/// </summary>
public class WbMgPlayCat01 : WbMgPetMaster
{
    /// <summary> Die Spielzeit für das MiniSpiel </summary>
    public float playTime;

    /// <summary>
    /// Maximaler Abstand, bei dem ein Fangpunkt ein Objekt fängt
    /// </summary>
    public float maxDistance;

    /// <summary> Enum der das MiniGame in verschiedene Zustände unterscheidet. 
    ///   Ist anfangs im Countdown und läuft dann. </summary>
    private enum WbMgPlayingCatStates { Countdown, Running }

    /// <summary>
    /// Variable zum Speichern der aktuellen Zeit in MinutenSekunden ("Minuten : Sekunden")
    /// </summary>
    private string playStringTime;

    /// <summary> State-Handler für die Verwaltung des MGs anhand seines MGLogik-Zustandes </summary>
    private WbMgPlayingCatStates petStates;

    /// <summary> Handler um die Zeit (playTime) zu stoppen/laufen zu lassen </summary>
    private bool isTimeOn;

    /// <summary>
    /// Die Zeit die gewartet werden muss bis eine Bubble in den Raum kommt
    /// </summary>
    private float timeToWaitBubbles;

    /// <summary> waitedTime stoppt die Zeit für das Warten nach den Bubbles </summary>
    private float waitedTime;

    /// <summary>
    /// Die Punkte, welche von der Bubble gefangen werden
    /// </summary>
    private Vector3[] catchPoints;

    /// <summary>
    /// Dictionary, welches alle Bubbles enthält.
    /// </summary>
    private Dictionary<int, WbMgBubble> bubbles;

    /// <summary>
    /// X Position von dem Fangpunkt der Bubbles
    /// </summary>
    public float bubbleX;

    /// <summary>
    /// Mehrfache Anwendung des Countdowns wird geblockt mit dieser Variable
    /// </summary>
    private bool isCountdownStarted;

    /// <summary>
    /// Maximale Anzahl an Bubbles in dem Dictionary bubbles
    /// </summary>
    public int maxBubbles;

    /// <summary>
    /// Bufferarray für die deaktivierten Bubbles.
    /// </summary>
    private ArrayList deactivatedBubbles;

    /// <summary> Audioelement, welches das Geräusch wiedergibt, wenn getroffen wird. </summary>
    public AudioClip remoteAudio;
    /// <summary> Das GameObject für den Hintergrund und die Schüsseln </summary>
    public GameObject bgObject;
    /// <summary> Partikel etc. </summary>
    public GameObject particleObject;
    /// <summary> Prefab für Bubble. </summary>
    public GameObject bubble1Object;
    /// <summary> Prefab für Bubble. </summary>
    public GameObject bubble2Object;

    /// <summary>
    /// Gibt an, ob der Wechsel in den laufenden Zustand nach dem Countdown bereits erfolgt ist.
    /// </summary>
    private bool stateInitialized;

    /// <summary> Minimale Zeit der Action <-> Bubble-Hit.  </summary>
    public float minTimeToSplashBubbles;
    /// <summary> Maximale Zeit der Action <-> BubbleHit. </summary>
    public float maxTimeToSplashBubbles;

    /// <summary> Vergangene Zeit seit Beginn der aktuellen Aktion. </summary>
    private float timeToSplashBubbles = 0;

    /// <summary>
    /// Variable zum Speichern der Höhe von den Bubblen
    /// </summary>
    public float[] heights = new float[3];

    /// <summary>
    /// This holds the last detected action, 1 to 5. 0 means none yet and keeps checkBubbles from
    /// running.
    /// </summary>
    private int lastAction = 0;

    /// <summary> Prüft ob MiniGame gerade in der Gameloop gepaused werden soll. </summary>
    private bool isRunning = true;

    /// <summary>
    /// Animation und Sounds vorbereiten und initialisieren, welche für Minispiel benötigt werden.
    /// </summary>
    protected override void sceneSetup()
    {
        base.sceneSetup();

        this.cursor.showCursor(false);

        // Sitting loops on layer 0. The swipe clips run once on layer 1 above it, and the cat
        // falls back to sitting when a clip ends.
        selectedAnimal.animation["sitting"].wrapMode = WrapMode.Loop;
        selectedAnimal.animation["sitting"].layer = 0;

        selectedAnimal.animation["hotspots_high"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_high"].layer = 1;
        selectedAnimal.animation["hotspots_high"].weight = 1;
        selectedAnimal.animation["hotspots_high"].speed = 1.4f;

        selectedAnimal.animation["hotspots_right_low"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_right_low"].layer = 1;
        selectedAnimal.animation["hotspots_right_low"].weight = 1;
        selectedAnimal.animation["hotspots_right_low"].speed = 1.4f;

        selectedAnimal.animation["hotspots_right_middle"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_right_middle"].layer = 1;
        selectedAnimal.animation["hotspots_right_middle"].weight = 1;
        selectedAnimal.animation["hotspots_right_middle"].speed = 1.4f;

        selectedAnimal.animation["hotspots_left_low"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_left_low"].layer = 1;
        selectedAnimal.animation["hotspots_left_low"].weight = 1;
        selectedAnimal.animation["hotspots_left_low"].speed = 1.4f;

        selectedAnimal.animation["hotspots_left_middle"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_left_middle"].layer = 1;
        selectedAnimal.animation["hotspots_left_middle"].weight = 1;
        selectedAnimal.animation["hotspots_left_middle"].speed = 1.4f;

        bgObject.name = "Mg_CatHotspots_Background";
        bgObject.transform.position = selectedAnimal.transform.position + new Vector3(-127, 0, -55);
        // Continuous emission stays off. A hit emits a single burst through Emit().
        particleObject.particleEmitter.emit = false;
        particleObject.name = "Mg_CatHotspots_Particles";

        // The cat tree ball is hidden during the game and shown again in sceneRestore.
        if (GameObject.Find("Obj_Pen_Cat_C_Ext_Cattreeball") != null)
            GameObject.Find("Obj_Pen_Cat_C_Ext_Cattreeball").renderer.enabled = false;
    }

    /// <summary>
    /// Logik initialisieren. Fangpunkte, Bubbleanzahl und Spielzeit werden gesetzt.
    /// </summary>
    protected override void gameLogicInitializing()
    {
        deactivatedBubbles = new ArrayList();

        // This array is indexed by action - 1. heights[0] is used for the low swipes (1 and 5),
        // heights[1] for the middle ones (2 and 4) and heights[2] for the high one (3), so heights
        // needs at least three entries.
        catchPoints = new Vector3[] {
            new Vector3(bubbleX, heights[0], selectedAnimal.transform.position.z + 35),
            new Vector3(bubbleX, heights[1], selectedAnimal.transform.position.z + 25),
            new Vector3(bubbleX, heights[2], selectedAnimal.transform.position.z + 10),
            new Vector3(bubbleX, heights[1], selectedAnimal.transform.position.z - 15),
            new Vector3(bubbleX, heights[0], selectedAnimal.transform.position.z - 25)
        };

        // Starting with waitedTime equal to the first interval spawns a bubble on the first
        // running frame. With playTime 45, both are 20 / 45 ≈ 0.44 s.
        waitedTime = 20f / (90 - playTime);
        bubbles = new Dictionary<int, WbMgBubble>();
        makeBubbles();

        playStringTime = WbMgMaster.ConvertTimeToString((int)(playTime * 60));
        gui.setTime(playStringTime);
        petStates = WbMgPlayingCatStates.Countdown;
        selectedAnimal.animation.Play("sitting");
    }

    /// <summary>
    /// Zeit, Countdown und die Variablen werden zurückgesetzt
    /// </summary>
    protected override void gameLogicReset()
    {
        gui.resetGuiFading();
        isRunning = false;
        // A reset always restarts at 45, not at the value set in the inspector.
        playTime = 45;
        playStringTime = WbMgMaster.ConvertTimeToString((int)(playTime * 60));
        this.cursor.showCursor(false);
        gui.setTime(playStringTime);
        isRunning = true;
        isTimeOn = false;
        mgPoints = 0;
        gui.setPoints((int)mgPoints);
        waitedTime = 20f / (90 - playTime);
        // The free list is rebuilt from all keys after clearing, so each bubble is listed once.
        deactivatedBubbles.Clear();
        foreach (KeyValuePair<int, WbMgBubble> pair in bubbles)
        {
            deactivatedBubbles.Add(pair.Key);
            pair.Value.resetBubble();
        }

        isCountdownStarted = false;
        petStates = WbMgPlayingCatStates.Countdown;
    }

    /// <summary>
    /// Pausiert MiniGame
    /// </summary>
    protected override void gameLogicPaused()
    {
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 0;
        }

        this.cursor.showCursor(true);
    }

    /// <summary>
    /// Fährt mit dem Minispiel fort.
    /// </summary>
    protected override void gameLogicContinue()
    {
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 1;
        }

        this.cursor.showCursor(false);
    }


    /// <summary>
    /// Logik des MiniGames - Die Gameloop ist enthalten.
    /// Nach dem Countdown werden Bubbles erzeugt und bewegt, Bewegungen ausgewertet und die Spielzeit heruntergezählt.
    /// </summary>
    /// <returns>Gibt true zurück, solange das Minispiel läuft; false, sobald die Spielzeit abgelaufen ist.</returns>
    protected override bool gameLogicRunning()
    {
        // Zählt den Gui-Countdown nur einmal runter und die Animation startet gleichzeitig an.
        if (isCountdownStarted == false)
        {
            // The countdown starts once per round. gameLogicReset clears isCountdownStarted so
            // that it can start again.
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
        }

        // The switch to Running happens once, on the first frame in which the GUI reports the
        // countdown finished.
        if (gui.isGameRunning() && stateInitialized == false)
        {
            gui.resetCountdown();
            petStates = WbMgPlayingCatStates.Running;
            stateInitialized = true;
        }

        // Wann immer der Countdown läuft, mach nichts.
        if (petStates == WbMgPlayingCatStates.Countdown)
            return true;

        // Fängt Zeit an, wo der Countdown fertig ist.
        if (isTimeOn == false)
        {
            isTimeOn = true;
        }

        // Die Wartezeit (Freuquenz beim Erscheinen) von Bubbles verkürzt sich im Verlauf des Minispiels.
        timeToWaitBubbles = 20f / (90 - playTime);

        waitedTime += Time.deltaTime;
        // activateBubble resets waitedTime only if a free bubble exists. Otherwise it tries again
        // every frame.
        if (waitedTime >= timeToWaitBubbles)
        {
            // Spawnt eine Bubble aus dem deactivatedBubbles.
            activateBubble();
        }

        // Es wird geschaut, ob es eine Bewegung ist.
        int a;
        // getMovement returns 0 while a swipe clip plays, so a new action never starts mid-swipe.
        if ((a = getMovement()) > 0)
        {
            makeAction(a);
            lastAction = a;
        }

        // Zeit wird überprüft, um abbzufragen ob die Bubble zerplatzt ist.
        if (selectedAnimal.animation.IsPlaying("hotspots_right_low") ||
            selectedAnimal.animation.IsPlaying("hotspots_right_middle") ||
            selectedAnimal.animation.IsPlaying("hotspots_high") ||
            selectedAnimal.animation.IsPlaying("hotspots_left_middle") ||
            selectedAnimal.animation.IsPlaying("hotspots_left_low"))
        {
            // The timer runs only while a swipe clip plays. makeAction sets it to 0 at the start
            // of each swipe.
            timeToSplashBubbles += Time.deltaTime;

            // Außerhalb des Intervalls macht das Catched keinen Sinn. Ohne Aktion wird nichts geprüft.
            if (timeToSplashBubbles >= minTimeToSplashBubbles && timeToSplashBubbles <= maxTimeToSplashBubbles && lastAction != 0)
                checkBubbles(lastAction);
        }

        // Bewegt aktive Bubbles und übergibt deaktivierte Bubbles in das Array.
        foreach (KeyValuePair<int, WbMgBubble> pair in bubbles)
        {
            // Inactive bubbles are not moved. translate returning false means the bubble reached
            // its end and becomes free again.
            if (pair.Value.getActive())
            {
                if (!pair.Value.translate())
                {
                    deactivatedBubbles.Add(pair.Key);
                }
            }
        }

        // Spielzeit wird runtergezählt.
        playTime -= Time.deltaTime;
        playStringTime = WbMgMaster.ConvertTimeToString((int)(playTime * 60));
        gui.setTime(playStringTime);

        gui.setPoints((int)mgPoints);

        // Wenn playTime unter 0 ist, ist das Minispiel vorbei.
        if (playTime < 0)
        {
            // At the end every bubble is parked at its start, and the method returns false.
            foreach (KeyValuePair<int, WbMgBubble> pair in bubbles)
            {
                deactivatedBubbles.Add(pair.Key);
                pair.Value.resetBubble();
            }
            this.isRunning = false;
            this.isTimeOn = false;
            WbMessageConsole.printMessage("MG-Spielen verloren.", WbMessageType.Info);
        }

        return this.isRunning;
    }

    /// <summary>
    /// Deaktivierte Bubble wird hier aktiviert.
    /// </summary>
    private void activateBubble()
    {
        if (deactivatedBubbles.Count > 0)
        {
            // Entries of deactivatedBubbles are keys into bubbles. A random free one is activated
            // and removed from the list.
            int index = Random.Range(0, deactivatedBubbles.Count);
            bubbles[(int)deactivatedBubbles[index]].setActive(true);
            deactivatedBubbles.RemoveAt(index);
            waitedTime = 0;
        }
    }

    /// <summary>
    /// Führt Aktion abhängig vom gegebenen Int aus.
    /// 
    /// 1 - Rechts-Unten
    /// 2 - Rechts-Mitte
    /// 3 - Oben
    /// 4 - Links-Mitte
    /// 5 - Links-Unten
    /// 
    /// </summary>
    /// <param name="actAction"> Aktuelle Aktion </param>
    private void makeAction(int actAction)
    {
        // Führt den Bewegungsablauf für die Katze/Ball/Bubble durch.
        // Nur wenn die Katze nicht gerade eine Animation durchführen tut.
        if (!selectedAnimal.animation.IsPlaying("hotspots_right_low") &&
            !selectedAnimal.animation.IsPlaying("hotspots_right_middle") &&
            !selectedAnimal.animation.IsPlaying("hotspots_high") &&
            !selectedAnimal.animation.IsPlaying("hotspots_left_middle") &&
            !selectedAnimal.animation.IsPlaying("hotspots_left_low"))
        {

            // Spielt Pawswing - Sound ab
            playPawSwingSound();

            // Zeitstopper wird gerade für die Bewegung passend auf 0 gesetzt. So bekommt man die neue Zeittoleranz mit.
            timeToSplashBubbles = 0;

            // Each hit window counts from the start of the swipe. The high swipe allows 0.24 to
            // 0.4 s, twice the 0.12 to 0.2 s of the side swipes.
            switch (actAction)
            {
                // Rechts unten, Linie A
                case 1:
                    selectedAnimal.animation.CrossFade("hotspots_right_low", 0.1f);
                    minTimeToSplashBubbles = 0.12f;
                    maxTimeToSplashBubbles = 0.2f;
                    break;

                // Rechts, Linie B
                case 2:
                    selectedAnimal.animation.CrossFade("hotspots_right_middle", 0.1f);
                    minTimeToSplashBubbles = 0.12f;
                    maxTimeToSplashBubbles = 0.2f;
                    break;

                // Mitte, Linie C
                case 3:
                    selectedAnimal.animation.CrossFade("hotspots_high", 0.1f);
                    minTimeToSplashBubbles = 0.24f;
                    maxTimeToSplashBubbles = 0.4f;
                    break;

                // Links, Linie D
                case 4:
                    selectedAnimal.animation.CrossFade("hotspots_left_middle", 0.1f);
                    minTimeToSplashBubbles = 0.12f;
                    maxTimeToSplashBubbles = 0.2f;
                    break;

                // Links unten, Linie E
                case 5:
                    selectedAnimal.animation.CrossFade("hotspots_left_low", 0.1f);
                    minTimeToSplashBubbles = 0.12f;
                    maxTimeToSplashBubbles = 0.2f;
                    break;
            }
        }
    }

    /// <summary>
    /// Erstellt die Blasen
    /// </summary>
    private void makeBubbles()
    {
        for (int i = 0; i < maxBubbles; i++)
        {
            // The prefab is picked 50/50 and the height from one of the three lanes. Every key
            // goes into the free list, so all bubbles start inactive.
            int x = Random.Range(0, 2);
            if (x == 0)
            {
                bubbles.Add(i, new WbMgBubble(heights[Random.Range(0, 3)], bubbleX, bubble1Object));
            }
            else
            {
                bubbles.Add(i, new WbMgBubble(heights[Random.Range(0, 3)], bubbleX, bubble2Object));
            }
            deactivatedBubbles.Add(i);
        }
    }

    /// <summary>
    /// Überprüft ob Bubble platzt, abhängig von Entfernung.
    /// 
    /// 1 - Rechts-Unten
    /// 2 - Rechts-Mitte
    /// 3 - Oben
    /// 4 - Links-Mitte
    /// 5 - Links-Unten
    /// 
    /// </summary>
    /// <param name="actAction"> Derzeitige Aktion</param>
    private void checkBubbles(int actAction)
    {
        foreach (KeyValuePair<int, WbMgBubble> pair in bubbles)
        {
            // A bubble is hit when the distance from its center to the catch point, minus half its
            // size, is below maxDistance.
            if (pair.Value.getActive() && (Vector3.Distance(pair.Value.getPosition(), catchPoints[actAction - 1]) - (pair.Value.getSize() / 2.0f)) < maxDistance)
            {
                // Smaller and faster bubbles score more: round(2.5 / size * |step| * 80). Size 1
                // with step 0.5 gives 100 points, and size 0.5 with step 0.8 gives 320.
                gui.addArcardePoint((int)Mathf.Round((2.5f / pair.Value.getSize()) * Mathf.Abs(pair.Value.getStep()) * 80),
                   new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(pair.Value.getPosition()).x,
                   Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(pair.Value.getPosition()).y));

                audioController[7].play();
                WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.ShortRumble);
                mgPoints += (int)Mathf.Round((2.5f / pair.Value.getSize()) * Mathf.Abs(pair.Value.getStep()) * 80);
                particleObject.transform.position = pair.Value.getPosition();
                particleObject.particleEmitter.Emit();
                pair.Value.resetBubble();
                deactivatedBubbles.Add(pair.Key);
                particleObject.particleEmitter.emit = false;
            }
        }
    }
    /// <summary>
    /// Gibt die Bewegungsaktion zurück, falls eine Bewegung erfolgt ist.
    /// 
    /// 1 - Rechts-Unten
    /// 2 - Rechts-Mitte
    /// 3 - Oben
    /// 4 - Links-Mitte
    /// 5 - Links-Unten
    /// 
    /// </summary>
    /// <returns>Aktionsnummer oder 0, wenn keine Bewegung erkannt wurde.</returns>
    private int getMovement()
    {
        // Nur wenn die Katze nicht gerade eine Animation durchführen tut.
        if (!selectedAnimal.animation.IsPlaying("hotspots_right_low") &&
            !selectedAnimal.animation.IsPlaying("hotspots_right_middle") &&
            !selectedAnimal.animation.IsPlaying("hotspots_high") &&
            !selectedAnimal.animation.IsPlaying("hotspots_left_middle") &&
            !selectedAnimal.animation.IsPlaying("hotspots_left_low"))
        {
            // A strong shake above 2 on one device while the other stays below 1.4 picks that
            // device's side. Both above 2 gives the high swipe. If x dominates y, the middle lane
            // is chosen, and ties also go to the middle. Readings between 1.4 and 2 on the quieter
            // device give no action.
            if (WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 2 &&
                WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() < 1.4f)
                if (Mathf.Abs(WbInputProvider.currentProvider.getControllerAcclearation().x) >= Mathf.Abs(WbInputProvider.currentProvider.getControllerAcclearation().y))
                    // Bewegung mit dem Controller entspricht der Bubble links-mittig
                    return 4;
                else
                    // Bewegung mit dem Controller entspricht der Bubble links-unten
                    return 5;
            else if (WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 2 &&
                WbInputProvider.currentProvider.getControllerAcclerationVectorLength() < 1.4f)
                if (Mathf.Abs(WbInputProvider.currentProvider.getNunchukAcceleration().x) >= Mathf.Abs(WbInputProvider.currentProvider.getNunchukAcceleration().y))
                    // Bewegung mit dem Nunchuk entspricht der Bubble rechts-mittig
                    return 2;
                else
                    // Bewegung mit dem Nunchuk entspricht der Bubble rechts-unten
                    return 1;
            else if (WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 2 &&
                WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 2)
                // Beide controller entspricht der Bubble oben
                return 3;
        }

        // Keine veränderung im Bewegungsablauf.
        return 0;
    }

    /// <summary>
    /// Spielt einen zufällig gewählten Pawswing-Sound ab. Läuft dieser bereits, wird er vorher gestoppt.
    /// </summary>
    private void playPawSwingSound()
    {
        // Range(0, 15) yields 0 to 14, and everything from 4 up maps to 0. Slot 3 plays with
        // probability 12/15 and slots 4 to 6 with 1/15 each.
        int iter = Random.Range(0, 15);
        if (iter >= 4) iter = 0;

        if (isSoundPlaying(iter + 3))
        {
            stopSound(iter + 3);
        }
        playSound(iter + 3);
    }

    protected override void sceneRestore()
    {
        WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
        // Prefab instances and bubble objects are destroyed here before the base class restores
        // the scene.
        foreach (KeyValuePair<string, GameObject> s in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + s.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            GameObject.Destroy(s.Value);
        }
        foreach (KeyValuePair<int, WbMgBubble> pair in bubbles)
        {
            pair.Value.destroyBubble();
        }

        bubbles.Clear();
        deactivatedBubbles.Clear();
        mgPrefabComponent.Clear();

        if (GameObject.Find("Obj_Pen_Cat_C_Ext_Cattreeball") != null)
            GameObject.Find("Obj_Pen_Cat_C_Ext_Cattreeball").renderer.enabled = true;

        base.sceneRestore();
    }
}
