using UnityEngine;

/// <summary>
/// Mit diesem Script kann eine Nachricht im Style einer Kopfschmerz-Pille
/// erstellt werden, die von oben reinspringt, ein bisschen hüpft und sich
/// dann in ein rundes, hübsches Glöckchen verwandelt, das man anklicken kann.
/// </summary>
/// 
public partial class WbMcHuepf : WbBaseBehaviour {


	public GUIStyle oneBellStyle;
	public GUIStyle twoBellsStyle;
	public GUIStyle threeBellsStyle;
	public GUIStyle szenarioTaskFinishedStyle;
	public GUIStyle smsArrivedStyle;

	private Rect groupRect;
	private Rect[] buttonRects;

	private states state;

	/// <summary>
	/// Dieses Array bekommt für JEDE Nachricht eine Enum-Variable zugewiesen, in der der Zustand gespeichert wird
	/// </summary>
	private MessageState[] messageStates;

	/// <summary>
	/// In diesem Array wird geschrieben, von welcher Position der Slot am Handy die Nachricht ausgeht
	/// </summary>
	private int[] positions;




	private float[] speedMulitiplier;
	private float[] actTimes; //Speichert die Zeit der aktuellen Animation / brauche für jede Animation eine, sonst werden die Phasen übersprungen
	private float[] xVelocity;

	private WbMcHuepfMessage howMuchBells; //Speichert die Info, um wie viele Nachrichten es geht

	private bool[] buttonState;

	private float fadingTime; //zeit, um den Button einzublenden
	private float yVelocity;

	private enum MessageState {
		JUMP_IN = 0,
		STAY = 1,
		SHRINK = 2,
		SMALL = 3,
		OUT = 4,
		OFF = 5,
		WAITING = 6
	}

	public enum WbMcHuepfMessage {
		ONEBELL = 0,
		TWOBELLS = 1,
		THREEBELLS = 2,
		TASKFINISHED = 3
	}

	private enum states {
		IN = 0,
		GO = 1,
		OUT = 2,
		OFF = 3
	}



	/// <summary>
	/// Legt die Slots der Nachrichten an: alle aus und über dem Bildschirm, das Handy selbst ist ausgeblendet.
	/// </summary>
	public void Awake() {
		// The group starts 300 px above the screen; fadeIn() slides it down to 0 and fadeOut()
		// slides it back to -300.
		groupRect = new Rect(0.0f, -300.0f, 320.0f, 140.0f);
		buttonRects = new Rect[3];
		messageStates = new MessageState[3];
		positions = new int[3];
		actTimes = new float[3];
		xVelocity = new float[3];
		// One multiplier per phase, indexed JUMP_IN, STAY, SHRINK, SMALL, OUT. A phase lasts 1 /
		// multiplier seconds, so JUMP_IN takes about 0.67 s and SHRINK 0.33 s.
		speedMulitiplier = new float[] {1.5f, 2.0f, 3.0f, 1.0f, 2.0f};
		for (int i = 0 ; i < messageStates.Length ; i ++ ) {
			messageStates[i] = MessageState.OFF;
			// Every slot starts 95 px above the group with zero size, so the first jump grows the
			// button out of nothing.
			setBack(i);
		}
		state = states.OFF;
	}

	/// <summary>
	/// Dieses ganze Script ist wie ein Tisch mit zwei Beinen. 
	/// Das eine Bein ist die Glocken-Nachricht (Index 0), das andere die Nachricht für abgeschlossene Aufgaben (Index 1).
	/// 
	/// Der Zustand jeder Nachricht steht in messageStates, ihr Platz in positions. Nach dem Aktivieren
	/// werden die Plätze der anderen hochgezählt.
	/// </summary>
	public override void wbUpdate() {
		if (state == states.IN) {
			// fadingTime is capped at 1. The slide itself comes from SmoothDamp, and yVelocity
			// carries over when IN and OUT switch mid-slide.
			fadingTime += Time.deltaTime;
			if (fadingTime > 1.0f) {
				fadingTime = 1.0f;
			}
			groupRect.y = Mathf.SmoothDamp (groupRect.y, 0.0f, ref yVelocity, 0.3f);
		}

		if (state == states.OUT) {
			fadingTime += Time.deltaTime;
			if (fadingTime > 1.0f) {
				fadingTime = 1.0f;
			}
			groupRect.y = Mathf.SmoothDamp (groupRect.y, -300.0f, ref yVelocity, 0.3f);
		}

		// Messages keep animating while the group slides out; only OFF stops them.
		if (state != states.OFF) {

			// Only slot 0 (bells) and slot 1 (task finished) are driven here, and activate() only
			// ever sets those two.
			for (int i = 0 ; i <= 1 ; i ++ ) {
				if (messageStates[i] != MessageState.OFF) {

					if (messageStates[i] == MessageState.WAITING) {
						bool iCanGo = true;
						// A waiting message may start only while no slot is in JUMP_IN, so two
						// jumps never overlap.
						for (int y = 0 ; y <= 2 ; y ++ ) {
							if (messageStates[y] == MessageState.JUMP_IN) {
								iCanGo = false;
							}
						}
						if (iCanGo == true) {
							messageStates[i] = MessageState.JUMP_IN;
							// Occupied places move one to the right before the newcomer takes
							// place 1, so the newest message is always leftmost. For example, a
							// bell at 1 goes to 2 when a task message arrives.
							incrementPositions();
							positions[i] = 1;
							if (i == 0) {
								WbGlobalSounds.play(GlobalGuiSounds.macHuepfBell);
							} else {
								WbGlobalSounds.play(GlobalGuiSounds.macHuepfTask);
							}
						}
					}

					//das ganze Gehüpfe
					else if (messageStates[i] == MessageState.JUMP_IN) {
						
						// The clamp to 1 is what lets the exact == 1.0f check below ever succeed.
						actTimes[i] += Time.deltaTime * speedMulitiplier[0];
						if (actTimes[i] > 1.0f) {
							actTimes[i] = 1.0f;
						}

						buttonRects[i].y = WbGuiComponents.macHuepfHuepf (-95.0f, 35.0f, actTimes[i]);
						// This centres the button on its place column at 24 + position * 93. It
						// uses last frame's width, which is updated just below. For example,
						// position 1 with width 80 gives 24 + 93 - 40 = 77.
						buttonRects[i].x = 24 + (positions[i] * 93) - buttonRects[i].width / 2;
						buttonRects[i].width = Mathf.SmoothDamp (buttonRects[i].width, 80, ref xVelocity[i], 0.2f);
						buttonRects[i].height = Mathf.SmoothDamp (buttonRects[i].height, 95, ref xVelocity[i], 0.2f);

						if (actTimes[i] == 1.0f) {
							messageStates[i] = MessageState.STAY;
							actTimes[i] = 0.0f;
						}
					}

					//die Nachricht bleibt einfach stehen. Das ist nur ne Art Übergang, weil beim Hüpfen ändert sich auch die Länge, die die Nachricht erreichen soll
					//zum Schluss hüpfen wir in die Quadrat-Glocke, deshalb wird hier schon angefangen, zu schrumpfen
					else if (messageStates[i] == MessageState.STAY) {

						actTimes[i] += Time.deltaTime * speedMulitiplier[1];
						if (actTimes[i] > 1.0f) {
							actTimes[i] = 1.0f;
						}
						buttonRects[i].x = Mathf.SmoothDamp (buttonRects[i].x, 24 + (positions[i] * 93) - buttonRects[i].width / 2, ref xVelocity[i], 0.3f);
						if (actTimes[i] == 1.0f) {
							messageStates[i] = MessageState.SHRINK;
							actTimes[i] = 0.0f;
						}
					}

					//in der Shrink-Phase schrumpft die Nachricht
					else if (messageStates[i] == MessageState.SHRINK) {

						actTimes[i] += Time.deltaTime * speedMulitiplier[2];
						if (actTimes[i] > 1.0f) {
							actTimes[i] = 1.0f;
						}
						buttonRects[i].x = Mathf.SmoothDamp (buttonRects[i].x, 24 + (positions[i] * 93) - buttonRects[i].width / 2, ref xVelocity[i], 0.3f);
						// The start values 95 and 80 are the size JUMP_IN damps towards, so
						// shrinking continues from there.
						buttonRects[i].height = WbGuiComponents.brrr (95.0f, 69, actTimes[i]);
						buttonRects[i].width = WbGuiComponents.brrr (80.0f, 59, actTimes[i]);
						if (actTimes[i] == 1.0f) {
							messageStates[i] = MessageState.SMALL;
							actTimes[i] = 0.0f;
						}
					}

					//wenn die Nachricht klein ist, bleibt sie einfach kurz stehen...
					else if (messageStates[i] == MessageState.SMALL) {
						actTimes[i] += Time.deltaTime * speedMulitiplier[3];
						if (actTimes[i] > 1.0f) {
							actTimes[i] = 1.0f;
						}
						buttonRects[i].x = Mathf.SmoothDamp (buttonRects[i].x, 24 + (positions[i] * 93) - buttonRects[i].width / 2, ref xVelocity[i], 0.3f);
						if (actTimes[i] == 1.0f) {
							// A message leaves SMALL on its own only when howMuchBells is
							// TASKFINISHED. Otherwise the timer restarts and the message stays
							// until it is clicked or deactivate() is called.
							if (howMuchBells == WbMcHuepfMessage.TASKFINISHED) {
								messageStates[i] = MessageState.OUT;
							}
							actTimes[i] = 0.0f;
						}
					}

					//und dann fliegt sie weg
					else if (messageStates[i] == MessageState.OUT) {
						actTimes[i] += Time.deltaTime * speedMulitiplier[4];
						if (actTimes[i] > 1.0f) {
							actTimes[i] = 1.0f;
						}
						buttonRects[i].x = Mathf.SmoothDamp (buttonRects[i].x, 24 + (positions[i] * 93) - buttonRects[i].width / 2, ref xVelocity[i], 0.3f);
						// The message flies back to 95 px above, where it entered.
						buttonRects[i].y = Mathf.SmoothStep (35.0f , -95.0f, actTimes[i]);

						if (actTimes[i] == 1.0f) {
							// The place is cleared before reSortPositions so that the freed number
							// shows up as a gap and gets closed.
							positions[i] = 0;
							messageStates[i] = MessageState.OFF;
							actTimes[i] = 0.0f;
							setBack(i);
							reSortPositions();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// wird bei aktiver Baustelle aufgerufen, wenn angeschirrt wird
	/// </summary>
	public void fadeOut() {
		// Message states are kept, so a later fadeIn() shows them where they were.
		state = states.OUT;
	}

	public void fadeIn() {
		state = states.IN;
	}






	/// <summary>
	/// So look look! Here we are! 
	/// </summary>
	public void renderMe() {
		if (state != states.OFF) {
			// Button rects are relative to groupRect, so the whole row moves with the fade.
			GUI.BeginGroup(groupRect);
			for (int i = 0 ; i <= 2 ; i ++ ) {
				if (messageStates[i] != MessageState.OFF) {

					switch (i) {
					case 0:

						if (howMuchBells == WbMcHuepfMessage.ONEBELL) {
							// The button is enabled only while the message is not flying out, so a
							// click during OUT cannot trigger it twice.
							buttonState = WbGuiComponents.WbButton (buttonRects[i], messageStates[i] != MessageState.OUT, false, oneBellStyle, 10);
						}
						else if (howMuchBells == WbMcHuepfMessage.TWOBELLS) {
							buttonState = WbGuiComponents.WbButton (buttonRects[i],  messageStates[i] != MessageState.OUT, false, twoBellsStyle, 10);
						}
						else if (howMuchBells == WbMcHuepfMessage.THREEBELLS) {
							buttonState = WbGuiComponents.WbButton (buttonRects[i],  messageStates[i] != MessageState.OUT, false, threeBellsStyle, 10);
						}
						if (buttonState[1]) {
							// The game logic is told first, then actTimes is reset so OUT starts
							// from 0.
							WbGameLogicManager.getInstance().actionfinished();
							actTimes[i] = 0.0f;
							messageStates[i] = MessageState.OUT;
						}
						break;
					case 1:
						if (WbGuiComponents.WbButton (buttonRects[i],  messageStates[i] != MessageState.OUT, false, szenarioTaskFinishedStyle, 10)[1]) {
							// The flag is set before the GUI state changes.
							WbGuiManager.buchhaltungDirektZuTasks = true;
							WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.BUCHHALTUNG);
							actTimes[i] = 0.0f;
							messageStates[i] = MessageState.OUT;

						}
						break;
					}
				}
			}
			GUI.EndGroup();
		}
	}


	/// <summary>
	/// Wird gecallt, wenn eine Nachricht hinzugefügt wird. Jede Nachricht hat eine Position auf der die Nachricht rausspringt.
	/// </summary>
	/// <param name="message">Message.</param>
	public void activate(WbMcHuepfMessage message) {


		// A message is accepted only from OFF or OUT, so one that is waiting or visible is not
		// restarted. A later bell count is ignored until then, and a bell in mid-flight out is
		// queued again.
		switch (message) {
		case WbMcHuepfMessage.ONEBELL:
			if (messageStates[0] == MessageState.OFF || messageStates[0] == MessageState.OUT) {
				messageStates[0] = MessageState.WAITING;
				howMuchBells = WbMcHuepfMessage.ONEBELL;
			}
			break;
		case WbMcHuepfMessage.TWOBELLS:
			if (messageStates[0] == MessageState.OFF || messageStates[0] == MessageState.OUT) {
				messageStates[0] = MessageState.WAITING;
				howMuchBells = WbMcHuepfMessage.TWOBELLS;
			}
			break;
		case WbMcHuepfMessage.THREEBELLS:
			if (messageStates[0] == MessageState.OFF || messageStates[0] == MessageState.OUT) {
				messageStates[0] = MessageState.WAITING;
				howMuchBells = WbMcHuepfMessage.THREEBELLS;
			}
			break;
		case WbMcHuepfMessage.TASKFINISHED:
			if (messageStates[1] == MessageState.OFF || messageStates[1] == MessageState.OUT) {
				messageStates[1] = MessageState.WAITING;
			}
			break;
		}
	}

	/// <summary>
	/// in der positions-Liste gibt's nen Slot, der zu einer Nachricht gehört. Und auf den wird die Zahl im Array geschrieben mit der 
	/// die Position des Buttons berechnet wird. Deshalb fügt es nicht ein, sondern überschreibt nur.
	/// Deshalb muss alles eins hochgerückt werden. Hoppla!
	/// </summary>
	private void incrementPositions() {
		// Position 0 means "no place"; only occupied places shift.
		for (int i = 0 ; i < positions.Length ; i++ ) {
			if (positions[i] > 0) {
				positions[i]++;
			}
		}
	}
	/// <summary>
	/// Weil Nachrichten nicht immer in dersselben Reihenfolge gelöscht werden, kann es natürlich zu Lücken in der Sortierung
	/// der Nachrichten im Handy kommen. Diese Funktion prüft, ob so eine Lücke entsteht und sortiert dann alles neu, indem überzählige Plätze
	/// abgezogen werden.
	/// </summary>
	private void reSortPositions() {
		// For each number from 1 to 3 that nobody holds, every higher number is lowered by one.
		// For example, {2, 0, 0} becomes {1, 0, 0}.
		bool foundNumber = false;
		for (int i = 1 ; i <= positions.Length ; i++ ) {
			for (int j = 0 ; j < positions.Length ; j++ ) {
				if (positions[j] == i) {
					foundNumber = true;
				}
			}
			if (!foundNumber) {
				for (int y = 0 ; y < positions.Length ; y++ ) {
					if (positions[y] > i) {
						positions[y] --;
					}
				}
			}

			foundNumber = false;
		}
	}

	/// <summary>
	/// Erzwingt das Löschen einer Nachricht
	/// </summary>
	public void deactivate(WbMcHuepfMessage message) {

		// All bell variants act on slot 0, whatever count is shown. OFF stays OFF, and a WAITING
		// message goes straight to OUT.
		switch (message) {
		case WbMcHuepfMessage.ONEBELL:
			if (messageStates[0] != MessageState.OFF) {
				messageStates[0] = MessageState.OUT;
			}
			break;
		case WbMcHuepfMessage.TWOBELLS:
			if (messageStates[0] != MessageState.OFF) {
				messageStates[0] = MessageState.OUT;
			}
			break;
		case WbMcHuepfMessage.THREEBELLS:
			if (messageStates[0] != MessageState.OFF) {
				messageStates[0] = MessageState.OUT;
			}
			break;
		case WbMcHuepfMessage.TASKFINISHED:
			if (messageStates[1] != MessageState.OFF) {
				messageStates[1] = MessageState.OUT;
			}
			break;
		}
	}







	/// <summary>
	/// Setzt den Button der Nachricht i zurueck auf den Startpunkt ueber dem Bildschirm, von dem sie beim naechsten Mal reinspringt.
	/// </summary>
	private void setBack(int i) {
		// Zero width and height make the next JUMP_IN grow from nothing. The timer and velocity
		// are cleared so the next run starts fresh.
		buttonRects[i] = new Rect(24, -95.0f, 0, 0);
		actTimes[i] = 0.0f;
		xVelocity[i] = 0.0f;
	}
}
