/*
 * Plays the game through StandIn's simulated frames and input. The helpers start from a saved
 * profile, load a scenario, close messages with Ok and step frames until a condition holds. Tests
 * then build conditions and actions directly, set their parameters through With and check them
 * against the live game state, or queue actions on WbGameLogicManager and read its private action
 * list by reflection. At 30 frames per game minute, several waits are sized in game time, e.g. 45
 * * 30 frames for 45 minutes. Each test ends with Game.NoErrors.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Scenarios and the tutorial from the player's start: missions, submissions, triggers, every condition and action.
public class ScenarioTests
{
	static WbGuiManager.guiStates Gui() { return WbGuiManager.getInstance().getGuiState(); }
	static WbMission Mission() { return WbCampaign.getInstance().getCurrentMission(); }
	static WbVet Vet() { return WbVet.getInstance(); }
	static string Text(string id) { return WbTextProvider.getText(id); }
	static WbContentAvailability Content(string name) { return WbContentProvider.getContentData(name).getAvailability(); }
	/// <summary>
	/// Reads the private actionList field by reflection; if the field is renamed, GetField returns
	/// null and every test that calls Queue throws.
	/// </summary>
	static IList Queue() { return (IList)typeof(WbGameLogicManager).GetField("actionList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WbGameLogicManager.getInstance()); }
	/// <summary>
	/// Holds the key for one frame, then gives the game frames to react; with frames 0 there is no
	/// settle time, which suits polling loops that step frames themselves.
	/// </summary>
	static void Tap(string key, int frames = 30) { StandIn.Press(key); StandIn.Frames(1); StandIn.Release(key); StandIn.Frames(frames); }
	/// <summary>
	/// Checks done before each single frame and once more for the assert, so a predicate with side
	/// effects runs once per frame plus one extra time; a timeout fails the test.
	/// </summary>
	static void Until(Func<bool> done, int frames = 3000) { for (int i = 0; i < frames && !done(); i++) StandIn.Frames(1); Assert.True(done()); }
	static void Run(WbTriggerAction a, int frames = 5) { WbGameLogicManager.getInstance().addAction(a); StandIn.Frames(frames); }
	static T With<T>(T o, params string[] kv) where T : class
	{
		// kv is read as name and value pairs, so an odd length throws on the last name; o must be
		// a WbCondition or a WbTriggerAction, since any other type reaches the else branch as
		// null.
		for (int i = 0; i < kv.Length; i += 2)
			if (o is WbCondition) (o as WbCondition).setParameter(kv[i], kv[i + 1]); else (o as WbTriggerAction).setParameter(kv[i], kv[i + 1]);
		return o;
	}

	/// <summary>
	/// Clicks the centre of the most recent draw with that style; Last throws if nothing with that
	/// style was drawn.
	/// </summary>
	static void Styled(string style, int frames) { Rect r = StandIn.Drawn.Last(d => d.Style == style).Rect; StandIn.Click(r.center.x, r.center.y); StandIn.Frames(frames); }

	// A program start with Ann's profile saved, through the logos to the main menu, Ann chosen.
	static void StartWithProfile()
	{
		Game.Start();
		WbGamerProfile p = new WbGamerProfile();
		p.setPlayerName("Ann"); p.setClinicName("Vetclinic"); p.setSlotId(0); p.setProfileInUse(true); p.setBirthDate(new Vector3(1, 2, 2000));
		// The profile is saved to slot 0 after the start and before the main menu, so the menu can
		// offer it.
		WbDataAccessManager.getInstance().saveStringToProfile(0, p.serializeProfileToString());
		Game.ToMainMenu();
		Game.Click("Ann", 60);
	}

	// Closes the scenario message that is coming up (its Ok works once the card has slid in).
	static void Message(string textId)
	{
		Until(() => Game.Drawn(Text(textId)) != null);
		StandIn.Frames(40);
		Game.Click("Ok", 100);
	}

	// Mission n (9 the tutorial) as the menu starts it, its intro read: the HUD is up.
	static void Scenario(int n)
	{
		StartWithProfile();
		WbGameManager.getInstance().loadScenario(n, WbServerity.Easy);
		// Intro ids are one-based and zero-padded: n 0 gives ID_S01_Intro and n 2 gives
		// ID_S03_Intro, while 9 uses the tutorial's welcome text.
		Message(n == 9 ? "ID_Tut_Welcome" : string.Format("ID_S{0:00}_Intro", n + 1));
		Until(() => Gui() == WbGuiManager.guiStates.GAME_MENU && Mission().getCurrentSubmissionNr() == 1);
	}

	// Waits for the customer, answers the bell, reads the dialog and diagnoses the ailment shown on the overview.
	static void ServeAndDiagnose(string ailment)
	{
		Until(() => WbGameLogicManager.getInstance().getCurrentCustomer() != null && WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() == WbCustomerState.Wait);
		StandIn.Frames(90);
		// The bell is taken as the leftmost texture drawn in the top 60 pixels.
		DrawRecord bell = StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.y < 60).OrderBy(d => d.Rect.x).First();	// McHuepf's first place
		StandIn.Click(bell.Rect.center.x, bell.Rect.center.y);
		// Each check first steps 15 frames and skips a dialog line with B, so 200 checks cover
		// about 3000 frames before Treat must be on screen.
		Until(() => { StandIn.Frames(15); if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B", 0); return Game.Drawn("Treat") != null; }, 200);
		StandIn.Frames(60);
		Game.Click("Treat", 200);
		StandIn.Move(60, 80); StandIn.Frames(60);
		DrawRecord a = Game.Drawn(Text(ailment));
		// The pointer rests on the ailment entry for a few frames before the entry is clicked by
		// its drawn text.
		StandIn.Move(a.Rect.center.x, a.Rect.center.y); StandIn.Frames(5);
		Game.Click(a.Text, 200);
		Game.Click("Next", 300);
	}

	[Fact]
	public void TutorialFromTheMenuThroughItsFirstSubmissions()
	{
		StartWithProfile();
		Game.Click("Tutorial", 5);
		Until(() => Game.Drawn(Text("ID_Tut_Welcome")) != null);
		Assert.True(WbCampaign.isTutorial);
		Assert.Equal(9, WbCampaign.getInstance().getCurrentMissionNr());
		// The tutorial's start values: hour 9, 5000 money, the cat pen bought, the wool toy on
		// offer and the dog pen blocked.
		Assert.Equal(9, WbTimeSystem.getInstance().getDateTime().Hour);
		Assert.Equal(5000, Vet().getMoney());
		Assert.Equal(WbContentAvailability.Bought, Content("pen_cat/Obj_Pen_Cat_A"));
		Assert.Equal(WbContentAvailability.Available, Content("pen_cat/Obj_Cat_Toy_Ballofwool"));
		Assert.Equal(WbContentAvailability.Blocked, Content("pen_dog/Obj_Pen_Dog_A"));
		Message("ID_Tut_Welcome");
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());
		Assert.Equal(1, Mission().getCurrentSubmissionNr());
		Tap("Up");
		Assert.Equal(1, Mission().getCurrentSubmissionNr());	// both tasks of a submission are needed
		// The second task is done, so the submission moves on to 2 and its camera message comes
		// up.
		Tap("Left");
		Assert.Equal(2, Mission().getCurrentSubmissionNr());
		Message("ID_Tut_Camera");
		Game.NoErrors();
	}

	[Fact]
	public void ScenarioOneIsPlayedToItsWinAndTheScenarioScreenOffersTheNext()
	{
		Scenario(0);
		Assert.Equal(3000, Vet().getMoney());	// the easy budget
		ServeAndDiagnose("Cold");
		Until(() => Game.Drawn("Ok") != null, 600);	// the bill
		StandIn.Frames(40);
		Game.Click("Ok", 200);
		Until(() => Mission().getCurrentSubmissionNr() == 2);
		// The healed cat is the first cat on the counter.
		Assert.Equal(1, WbPetCounter.getCounter(WbPetType.Cat));
		// The build menu is opened only once the HUD is up and no queued action is still pending.
		Until(() => Gui() == WbGuiManager.guiStates.GAME_MENU && Queue().Count == 0);
		Game.Wheel(0, 150);
		Styled("toys", 150);
		Styled("ballOfWool", 40);
		Game.Click("Yes", 40);
		// Read before the last click, so the final trigger's reward of 0.1 can be measured.
		float reputation = Vet().getReputation();
		Styled("break", 0);
		Until(() => Game.Drawn(Text("ID_S01_Won")) != null);
		Assert.Equal(reputation + 0.1f, Vet().getReputation(), 3);	// the last trigger's reward ran before the win
		Message("ID_S01_Won");
		Until(() => Gui() == WbGuiManager.guiStates.MAIN_MENU, 600);
		// The win raises the highest mission to 1 in memory and in the saved profile XML.
		Assert.Equal(1, WbGamerProfile.getCurrentProfile().getHighestMissionNr());
		WbDataAccessManager.getInstance().loadStringFromProfile(0);
		Assert.Contains("<highest_mission_nr>1<", WbDataAccessManager.getInstance().getLastLoadedString());
		Assert.Null(WbCampaign.getInstance());
		Assert.False(WbCampaign.isTutorial);
		WbGameManager.getInstance().debugVersion = false;
		StandIn.Frames(200);
		Game.Click("Scenario", 100);
		foreach (int group in new[] { 1, 2 })
		{
			// The distinct 49-wide label rects are the scenario groups; hovering ElementAt(group)
			// picks the second and third of them.
			Rect r = StandIn.Drawn.Where(d => d.Kind == "Label" && d.Rect.width == 49).Select(d => d.Rect).Distinct().ElementAt(group);
			StandIn.Move(r.center.x, r.center.y); StandIn.Frames(10);
			// Stars are counted as drawn textures 29.5 wide: three with group 1 hovered, none with
			// group 2.
			Assert.Equal(group == 1 ? 3 : 0, StandIn.Drawn.Count(d => d.Kind == "Draw" && Math.Abs(d.Rect.width - 29.5f) < 0.1f));	// its stars
		}
		Game.NoErrors();
	}

	[Fact]
	public void LosingShowsTheProfessorsPopupAndItsRetryRestartsTheScenario()
	{
		Scenario(0);
		// Buying the toy changes a start value, so the retry's reset shows when the toy is back on
		// offer.
		WbContentProvider.buyContent("pen_cat/Obj_Cat_Toy_Ballofwool");
		// Reputation 0.01 brings the loss popup and marks the mission done.
		Vet().setReputation(0.01f);
		Until(() => WbGuiManager.getInstance().isPopUpShown());
		Assert.True(Mission().isMissionDone());
		StandIn.Frames(30);
		Assert.NotNull(Game.Drawn(Text("ID_Szenario_Loose_Reputation")));
		Assert.NotNull(Game.Drawn("No"));
		StandIn.Frames(30);
		// Yes retries the scenario: mission 0 again, not done, reputation back at 0.5.
		Game.Click("Yes", 100);
		Message("ID_S01_Intro");
		Assert.Equal(0, WbCampaign.getInstance().getCurrentMissionNr());
		Assert.False(Mission().isMissionDone());
		Assert.Equal(0.5f, Vet().getReputation());
		Assert.Equal(WbContentAvailability.Available, Content("pen_cat/Obj_Cat_Toy_Ballofwool"));	// the start values again
		Game.NoErrors();
	}

	[Fact]
	public void TheTutorialsBellRingsUntilAnsweredElsewhereTheCustomerLeavesAfterHalfAnHour()
	{
		Scenario(9);
		WbActRingBell bell = new WbActRingBell();
		long start = WbTimeSystem.getInstance().getGameTime();
		// After 45 game minutes nobody has answered, so the bell is still first in the queue.
		Run(bell, 45 * 30);	// 45 game minutes
		Assert.Same(bell, Queue()[0]);
		// The second #-field of the bell's parameter is its next ring time, which must fall 30 to
		// 32 minutes after start.
		Assert.InRange(long.Parse(bell.getParameter().Split('#')[1]), start + 30, start + 32);	// rung anew after 30 minutes

		// Scenario 1 is played the other way: its customer's bell goes unanswered.
		Scenario(0);
		Until(() => Queue().Count > 0 && Queue()[0] is WbActRingBell, 2000);
		int queued = Queue().Count;
		Until(() => Gui() == WbGuiManager.guiStates.DIALOG, 2000);
		// E.g. with 10 actions queued at the bell, 10 - 1 - 5 + 2 leaves 6.
		Assert.Equal(queued - 1 - 5 + 2, Queue().Count);	// bell done, the next five dropped, the complaint and the HUD queued
		Assert.IsType<WbActSendCustomerAway>(Queue()[Queue().Count - 1]);
		Game.NoErrors();
	}

	[Fact]
	public void TimeGuiVetHudAndMoveConditionsReadTheirState()
	{
		Scenario(0);
		WbCondition time = With(new WbConTimeProceed(), "MINUTES", "10");
		Assert.False(time.checkCondition());
		// 9 * 30 frames are 9 game minutes, short of 10; 60 more frames make 11.
		StandIn.Frames(9 * 30);
		Assert.False(time.checkCondition());
		StandIn.Frames(60);
		Assert.True(time.checkCondition());
		// The lowercase name matches the GAME_MENU state, while DIALOG does not hold in the HUD.
		Assert.True(With(new WbConGUIState(), "STATE", "game_menu").checkCondition());
		Assert.False(With(new WbConGUIState(), "STATE", "DIALOG").checkCondition());
		WbCondition low = With(new WbConVetState(), "VALUE", "REPUTATION", "LIMIT", "0.4");
		WbCondition high = With(new WbConVetState(), "VALUE", "REPUTATION", "LIMIT", "0.4", "CHECKFOR", "BIGGER_THAN_LIMIT");
		WbCondition poor = With(new WbConVetState(), "VALUE", "NOT_MONEY", "LIMIT", "3000");
		// Reputation 0.5 is not below 0.4 but above it, and 3000 money is not below 3000.
		Assert.Equal(new[] { false, true, false }, new[] { low.checkCondition(), high.checkCondition(), poor.checkCondition() });	// 0.5 and 3000$
		Vet().setReputation(0.3f); Vet().setMoney(2999);
		// At 0.3 and 2999 each of the three results flips.
		Assert.Equal(new[] { true, false, true }, new[] { low.checkCondition(), high.checkCondition(), poor.checkCondition() });
		WbCondition card = With(new WbConHud(), "CHECK", "Requirements"), tips = With(new WbConHud(), "CHECK", "Tooltips"), map = With(new WbConHud(), "CHECK", "Minimap");
		Assert.False(card.checkCondition() || tips.checkCondition() || map.checkCondition());
		// The first Up opens the requirements card; the second closes it, and Left and Right bring
		// up tooltips and minimap.
		Tap("Up");
		Assert.True(card.checkCondition());
		Tap("Up"); Tap("Left"); Tap("Right");
		Assert.Equal(new[] { false, true, true }, new[] { card.checkCondition(), tips.checkCondition(), map.checkCondition() });
		WbCondition cam = With(new WbConMove(), "CHECK", "Cam"), walk = With(new WbConMove(), "CHECK", "Move");
		Assert.False(cam.checkCondition() || walk.checkCondition());
		Vector3 start = Vet().transform.position;
		// Holding Two with the stick forward zooms the camera, which the Cam check does not count.
		StandIn.Press("Two"); StandIn.Stick(0, 1); StandIn.Frames(60);
		Assert.False(cam.checkCondition());	// zoomed, not turned
		// A sideways stick while Two is held turns the camera, which meets the Cam check.
		StandIn.Stick(1, 0); StandIn.Frames(50); StandIn.Release("Two");
		Assert.True(cam.checkCondition());
		Assert.Equal(start, Vet().transform.position);	// the stick was the camera's
		StandIn.Frames(1);	// now it walks the vet: to the right of the turned camera
		Vector3 step = Vet().transform.position - start;
		// The vet steps along the camera target's right vector with the height dropped.
		Assert.Equal(new Vector3(WbCamTarget.getInstance().transform.right.x, 0, WbCamTarget.getInstance().transform.right.z).normalized, step.normalized);
		// 145 frames at 30 frames a second are under five seconds, so the Move check must still
		// fail.
		for (int i = 0; i < 145; i++) { Assert.False(walk.checkCondition()); StandIn.Frames(1); }	// not yet five seconds of walking
		// The check is called every frame so it can count the walking time towards the five
		// seconds.
		for (int i = 0; i < 10; i++) { StandIn.Frames(1); walk.checkCondition(); }
		Assert.True(walk.checkCondition());
		Assert.True(Vet().animation["walk"].enabled);
		StandIn.Stick(0, 0); StandIn.Frames(2);	// the game reads the stick one frame late
		Assert.False(Vet().animation["walk"].enabled);
		Game.NoErrors();
	}

	[Fact]
	public void PetConditionsReadThePetAndTheHealedCountAndADeadCatLosesScenarioTwo()
	{
		Scenario(1);
		WbPet cat = WbPet.getPet("s02_cat");
		Assert.Equal(WbPetState.Idle, cat.getPetState());
		Assert.Equal("Gastritis", cat.getAilmentId());
		Assert.Equal(0, cat.getDaysToStay());
		Assert.True(((WbClickableGameObject)WbGameObjectManager.getGameObject("house_reception/Obj_Rec_Computer_A")).isObjectFlashing());
		// At the scenario's start START_HOUR 9 holds and 11 does not yet; an unknown pet id never
		// holds.
		Assert.False(With(new WbConPickUpPet(), "PET_ID", "s02_cat", "START_HOUR", "11").checkCondition());
		Assert.True(With(new WbConPickUpPet(), "PET_ID", "s02_cat", "START_HOUR", "9").checkCondition());
		Assert.False(With(new WbConPickUpPet(), "PET_ID", "nobody", "START_HOUR", "9").checkCondition());
		// PET_STATE 2 matches the Sleeping set below; the second condition only watches the pet
		// with id dog.
		WbCondition asleep = With(new WbConPetStateChange(), "PET_STATE", "2"), dogAsleep = With(new WbConPetStateChange(), "PET_ID", "dog", "PET_STATE", "2");
		asleep.checkCondition(); dogAsleep.checkCondition();	// they watch the pets from their first check on
		cat.setPetState(WbPetState.Sleeping);
		Assert.True(asleep.checkCondition());
		Assert.False(dogAsleep.checkCondition());
		cat.setPetState(WbPetState.Idle);
		Assert.True(asleep.checkCondition());	// a later change does not undo it
		float health = cat.getHealth();
		// A limit just above the health holds and one just below fails, so the check is health
		// below LIMIT.
		Assert.True(With(new WbConPetState(), "PET_ID", "s02_cat", "VALUE", "HEALTH", "LIMIT", "" + (health + 0.01f)).checkCondition());
		Assert.False(With(new WbConPetState(), "PET_ID", "s02_cat", "VALUE", "HEALTH", "LIMIT", "" + (health - 0.01f)).checkCondition());
		// With DIAG true the condition holds only once the cat's diagnosis is marked wrong.
		WbCondition wrong = With(new WbConPetState(), "PET_ID", "s02_cat", "DIAG", "true");
		Assert.False(wrong.checkCondition());
		cat.setCorrectDiag(false);
		Assert.True(wrong.checkCondition());
		// PET_TYPE 0 with limit 2 needs two healed of that type, while the second condition needs
		// one healed pet of any type.
		WbCondition twoCats = With(new WbConPetHealth(), "PET_TYPE", "0", "LIMIT", "2"), anyPet = With(new WbConPetHealth(), "LIMIT", "1");
		Assert.False(twoCats.checkCondition() || anyPet.checkCondition());
		// With one dog and one cat healed, any type reaches 1, but the cat count stays short of 2.
		WbPetCounter.increaseCounter(WbPetType.Dog); WbPetCounter.increaseCounter(WbPetType.Cat);
		Assert.True(anyPet.checkCondition());
		Assert.False(twoCats.checkCondition());
		// The dead cat brings scenario two's loss popup.
		cat.setPetState(WbPetState.Death);
		Until(() => WbGuiManager.getInstance().isPopUpShown());
		StandIn.Frames(30);
		Assert.NotNull(Game.Drawn(Text("ID_S02_Loose")));
		Game.NoErrors();
	}

	[Fact]
	public void ObjectBoughtCountsPurchasesAndATaskDoneWhenItsSubmissionStartsCountsForTheBonus()
	{
		StartWithProfile();
		// Loaded directly and its intro left open, so the conditions are checked before the first
		// submission begins.
		WbGameManager.getInstance().loadScenario(7, WbServerity.Easy);
		Until(() => Game.Drawn(Text("ID_S08_Intro")) != null);
		WbCondition house = With(new WbConObjectBought(), "OBJECT_NAME", "pen_cat/Obj_Pen_Cat_A_Ext_House");
		WbCondition food = With(new WbConObjectBought(), "OBJECT_NAME", "Cat", "CHECK_FOOD", "true", "NR_OF_OBJECTS", "2");
		WbCondition furnished = With(new WbConObjectBought(), "CHECK_PENSTUFF", "true");
		Assert.Equal(WbContentAvailability.Available, Content("pen_cat/Obj_Pen_Cat_A_Ext_House"));
		Assert.False(house.checkCondition());	// on offer is not bought
		Assert.True(With(new WbConObjectBought(), "OBJECT_NAME", "pen_cat/Obj_Pen_Cat_A").checkCondition());	// bought with the start
		// Only cat food counts towards the limit of 2: after FeedNormal_Cat there is 1, the dog
		// food leaves it at 1, and FeedPremium_Cat makes 2.
		foreach (string f in new[] { "FeedNormal_Cat", "FeedNormal_Dog", "FeedPremium_Cat" })
		{
			Assert.False(food.checkCondition());
			WbContentProvider.buyContent(f);
		}
		Assert.True(food.checkCondition());
		foreach (string e in "Cat_A_Ext_House Cat_A_Ext_Cattree Dog_A_Ext_Bone Dog_A_Ext_House Foal_A_Ext_House Foal_A_Ext_Claycourt Pig_A_Ext_House Pig_A_Ext_Scratchingpost Rabbit_A_Ext_House Rabbit_A_Ext_Limb".Split(' '))
		{
			Assert.False(furnished.checkCondition());
			// Builds the path from the first segment in lowercase, e.g. Cat_A_Ext_House becomes
			// pen_cat/Obj_Pen_Cat_A_Ext_House; the check holds only after all ten are bought.
			WbContentProvider.buyContent("pen_" + e.Split('_')[0].ToLower() + "/Obj_Pen_" + e);
		}
		Assert.True(furnished.checkCondition() && house.checkCondition());
		WbCondition fired = With(new WbConObjectBought(), "OBJECT_NAME", "human_keeper/Obj_Human_Keeper", "CHECK_TP_FIRED", "true");
		Assert.False(fired.checkCondition());
		// Making the keeper available is enough for CHECK_TP_FIRED; it does not need to be bought.
		WbContentProvider.makeContentObjectAvailable("human_keeper/Obj_Human_Keeper");
		Assert.True(fired.checkCondition());
		int money = Vet().getMoney();
		Message("ID_S08_Intro");
		Until(() => Vet().getMoney() == money + 1000, 300);	// two tasks done as the submission began: its bonus
		// The first two tasks were met at the submission's start; the third is still open.
		Assert.Equal(new[] { true, true, false }, Mission().getCurrentSubmission().getTriggerStates());
		Game.NoErrors();
	}

	[Fact]
	public void BookPenMinigameAndVetActionConditionsAndTheDogThatComesAfterTheWait()
	{
		Scenario(2);
		Assert.Null(WbPet.getPet("s03_dog"));
		// PET_BOOK 1 matches the dog's books: the first condition needs book 1, the second holds
		// once dog books 1 and 2 are both read.
		WbCondition second = With(new WbConReadBook(), "PET_BOOK", "1", "BOOK_NR", "1"), firstThree = With(new WbConReadBook(), "PET_BOOK", "1", "BOOK_UNTIL_NR", "2");
		Assert.False(second.checkCondition() || firstThree.checkCondition());
		int money = Vet().getMoney();
		WbBookshelf.readBook(WbPetType.Dog, 1);
		Until(() => Mission().getCurrentSubmissionNr() == 2 && Vet().getMoney() == money + 300);	// the mission's task and its reward
		Assert.True(second.checkCondition());
		Assert.False(firstThree.checkCondition());
		WbBookshelf.readBook(WbPetType.Cat, 2);
		Assert.True(second.checkCondition());	// another book does not undo it
		WbBookshelf.readBook(WbPetType.Dog, 2);
		Assert.True(firstThree.checkCondition());
		WbCondition clean = new WbConPenClean();
		Assert.True(clean.checkCondition());
		// At cleanness 0.85 the dog pen no longer counts as clean.
		WbPen.getPen(WbPenType.DogPen).setPenCleanness(0.85f);
		Assert.False(clean.checkCondition());
		WbConMgPlayed fed = With(new WbConMgPlayed(), "MG_TYPE", "" + (int)WbMgType.FeedDog, "LIMIT", "2");
		WbConVetActionPlayed rested = With(new WbConVetActionPlayed(), "VETACTION_TYPE", "3", "LIMIT", "1");
		// Only FeedDog counts towards the limit of 2, and VetSleep does not count for the rest
		// action, so both still fail after one more call each.
		fed.minigamePlayed(WbMgType.FeedDog); fed.minigamePlayed(WbMgType.FeedCat);
		rested.actionPlayed(WbVetActionType.VetSleep);
		Assert.False(fed.checkCondition() || rested.checkCondition());
		fed.minigamePlayed(WbMgType.FeedDog); rested.actionPlayed(WbVetActionType.VetFreetime);
		Assert.True(fed.checkCondition() && rested.checkCondition());
		// 40 * 30 frames are 40 game minutes, enough for the half hour wait.
		Until(() => WbPet.getPet("s03_dog") != null, 40 * 30);	// after the half hour's wait
		Assert.Equal(2, WbPet.getPet("s03_dog").getDaysToStay());
		Assert.Equal("Pneumonia", WbPet.getPet("s03_dog").getAilmentId());
		Game.Wheel(1);
		Assert.False(fed.checkCondition());	// counted only back in the game
		Game.NoErrors();
	}

	[Fact]
	public void InScenarioTwoTheOwnerFetchesTheCatWithBellBillAndPickUp()
	{
		Scenario(1);
		WbTimeSystem.getInstance().setStartHour(11);	// the pick-up hour
		Until(() => WbGameLogicManager.getInstance().getCurrentCustomer() != null && WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() == WbCustomerState.Wait);
		Assert.Equal(WbCustomerType.Female, WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
		StandIn.Frames(90);
		DrawRecord bell = StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.y < 60).OrderBy(d => d.Rect.x).First();
		StandIn.Click(bell.Rect.center.x, bell.Rect.center.y);
		// The ABRECHNUNG state with Ok drawn is the bill screen that the owner's visit opens.
		Until(() => Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null, 600);
		Assert.Same(WbPet.getPet("s02_cat"), WbActShowBillScreen.getPet());
		StandIn.Frames(40);
		Game.Click("Ok", 100);
		Until(() => Gui() == WbGuiManager.guiStates.GAME_MENU);
		// After the bill the cat is gone from the pet list.
		Assert.Null(WbPet.getPet("s02_cat"));
		Assert.Equal(new[] { false, true }, Mission().getCurrentSubmission().getTriggerStates());	// picked up; the cat was never fed
		Game.NoErrors();
	}

	[Fact]
	public void ArrangeSceneGameCamHudPointerAndRandomCustomerWeights()
	{
		Scenario(8);
		Assert.Equal("2 1 1 0 1 1", WbGameLogicManager.getInstance().getState().getStringAttribute("PET_WEIGHTS"));	// the mission's CAT 2, then HORSE 0
		// Placing camera and vet for a scene switches to the dialog camera logic; WbActSetGameCam
		// switches back.
		Run(With(new WbActArrangeScene(), "CAM_POSITION", "1 2 3", "CAM_ROTATION", "0 90 0", "VET_POSITION", "100 0 200", "VET_ROTATION", "0 45 0"), 90);
		Assert.Equal(new Vector3(100, 0, 200), Vet().transform.position);
		Assert.IsType<WbCamDialogLogic>(WbCamMain.getInstance().getCurrentCamLogic());
		Run(new WbActSetGameCam());
		Assert.IsType<WbCamGameLogic>(WbCamMain.getInstance().getCurrentCamLogic());
		Run(With(new WbActShowHudButton(), "BUTTON", "2"));
		Assert.Equal(WbGuiManager.pointedButton.baumenue, WbGuiManager.getInstance().actPointedButton);
		// The parameter string joins names and values with #, so splitting it yields pairs.
		string[] saved = With(new WbActSetRandomCustomer(), "PIG", "5").getParameter().Split('#');
		Assert.Equal(0, saved.Length % 2);	// key and value pairs, as a savegame restores them
		WbActSetRandomCustomer restored = new WbActSetRandomCustomer();
		for (int i = 0; i < saved.Length; i += 2) restored.setParameter(saved[i], saved[i + 1]);
		Run(restored);
		// The restored action sets only PIG to 5; every other weight stays as the mission set it.
		Assert.Equal("2 1 1 0 5 1", WbGameLogicManager.getInstance().getState().getStringAttribute("PET_WEIGHTS"));	// only the pig's weight changes
		Game.NoErrors();
	}

	[Fact]
	public void AnEarlierCustomerJobAddsNoEndDialogToTheScenariosOwnPet()
	{
		Scenario(0);
		new WbActCreatePet(WbPetType.Dog);	// a random customer job, as the game logic makes one
		ServeAndDiagnose("Cold");
		Until(() => Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null, 600);
		Assert.DoesNotContain(Queue().Cast<object>(), a => a is WbActShowDialog);	// the mission's steps only: bill, pick-up, HUD, camera, goodbye
		Game.NoErrors();
	}

	[Fact]
	public void AFreeGameLossSavedBeforeItsPopupComesBackAsTheFreeGamesPopup()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		// The wait action holds the queue, so the loss from reputation 0 cannot show its popup
		// yet.
		Run(With(new WbActWaitTime(), "TIME", "60"));
		Vet().setReputation(0);
		StandIn.Frames(5);
		Assert.False(WbGuiManager.getInstance().isPopUpShown());	// the loss waits behind the running action
		// The game is saved into an XML string and at once loaded from it while the loss is still
		// pending.
		WbGameManager.getInstance().loadSavegame(WbGameObjectManager.saveGameInXmlString());
		Until(() => Gui() == WbGuiManager.guiStates.LOADING, 600);
		Until(() => Gui() == WbGuiManager.guiStates.GAME_MENU && WbGuiManager.getInstance().isPopUpShown(), 3000);
		StandIn.Frames(60);
		Assert.NotNull(Game.Drawn(Text("ID_Szenario_Loose_Free_Game_Pop_Up_Reputation_Zero")));
		Assert.Null(Game.Drawn("No"));	// one button, no retry of a scenario
		// The free-game popup's button reads OK, not Ok.
		Game.Click("OK", 100);
		Until(() => Gui() == WbGuiManager.guiStates.MAIN_MENU, 600);
		Game.NoErrors();
	}

	[Fact]
	public void ScenarioThreeSavedDuringTheWaitBringsItsDogAfterLoading()
	{
		Scenario(2);
		Assert.IsType<WbActPetInPen>(Queue()[1]);	// behind the half hour's wait
		// The save is taken while the pet action still waits behind the half hour.
		WbGameManager.getInstance().loadSavegame(WbGameObjectManager.saveGameInXmlString());
		Until(() => Gui() == WbGuiManager.guiStates.LOADING, 600);
		Until(() => Gui() == WbGuiManager.guiStates.GAME_MENU, 600);
		// 40 * 30 frames give 40 game minutes for the restored wait to run out.
		Until(() => WbPet.petList.Count > 0, 40 * 30);
		WbPet dog = WbPet.getPet("s03_dog");
		Assert.NotNull(dog);
		Assert.Equal(new object[] { WbPetType.Dog, "Pneumonia", 2 }, new object[] { dog.pet, dog.getAilmentId(), dog.getDaysToStay() });
		Game.NoErrors();
	}

	[Fact]
	public void TheTenMissionsTogetherUseEveryConditionAndActionEachWithALooseBlockAnOpenHourAndTheHud()
	{
		Game.StartToMainMenu();
		// The ten mission files are read from the campaign object's text assets.
		TextAsset[] missions = ((WbCampaign)WbGameObjectManager.getGameObject("gamelogic/Logic_Campaign")).missionDescriptions;
		Assert.Equal(10, missions.Length);
		Vector2 open = WbGameLogicManager.getInstance().openingTimes;
		var used = new System.Collections.Generic.HashSet<string>();
		foreach (TextAsset mission in missions)
		{
			WbXmlElement[] e = new WbSimpleXmlParser(mission.text, true).getXmlElements().ToArray(), data = e.Where(x => x.type == WbXmlElementType.Data).ToArray();
			Assert.Contains(e, x => x.type == WbXmlElementType.OpeningTag && x.elementName == "loose_condition");
			// The start hour must fall inside opening hours, e.g. with opening times 8 to 18 the
			// hours 8 to 17 pass.
			Assert.InRange(int.Parse(data.Single(x => x.elementName == "hour").data), open.x, open.y - 1);
			// The first data element after the first GUI_STATE text is its value, which must be 2.
			Assert.Equal("2", data.SkipWhile(x => x.data != "GUI_STATE").ElementAt(1).data);	// the first trigger brings the HUD
			// Records element name plus value, e.g. condition_type3, across all missions.
			used.UnionWith(data.Where(x => x.elementName.EndsWith("_type")).Select(x => x.elementName + x.data));
		}
		// The sorted sets are compared whole, so all 34 types, conditions 0 to 14 and actions 0 to
		// 18, must appear and nothing else.
		Assert.Equal(Enumerable.Range(0, 15).Select(i => "condition_type" + i).Concat(Enumerable.Range(0, 19).Select(i => "action_type" + i)).OrderBy(x => x), used.OrderBy(x => x));
	}

	[Fact]
	public void ScenarioThreesReputationTaskIsMetByTheBillItsDogBrings()
	{
		Scenario(2);
		Until(() => WbPet.getPet("s03_dog") != null, 40 * 30);
		// Reading both dog books finishes the first submission.
		WbBookshelf.readBook(WbPetType.Dog, 1); WbBookshelf.readBook(WbPetType.Dog, 2);
		Until(() => Mission().getCurrentSubmissionNr() == 2);
		Assert.Equal(new[] { true, false }, Mission().getCurrentSubmission().getTriggerStates());	// 55 % is not above 55 %
		for (int day = 0; day < 2; day++) { WbTimeSystem.getInstance().setStartHour(17 + 24); StandIn.Frames(60); }	// the dog's two days
		Until(() => Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null, 2000);
		Assert.Same(WbPet.getPet("s03_dog"), WbActShowBillScreen.getPet());
		StandIn.Frames(40);
		Game.Click("Ok", 100);
		Assert.Equal(new[] { true, true }, Mission().getCurrentSubmission().getTriggerStates());
		// The bill raises reputation to 0.6, above 0.55, which meets the reputation task.
		Assert.Equal(0.6f, Vet().getReputation(), 3);
		Until(() => { StandIn.Frames(15); if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B", 0); return Game.Drawn(Text("ID_S03_Won")) != null; }, 200);
		Game.NoErrors();
	}
}
