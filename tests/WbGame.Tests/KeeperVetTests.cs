using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The keeper (hired, ordered on 19_tpsteuerung, its route, day cycle, wage, firing, HUD panels), the vet's own actions
// from the ring menus of the house (VetEat*, VetRelax, VetSleep*, VetSport) and the wardrobe (18_kleidung_*).
public class KeeperVetTests
{
	static WbVet Vet() { return WbVet.getInstance(); }
	static WbTimeSystem Time() { return WbTimeSystem.getInstance(); }
	static WbGuiManager.guiStates Gui() { return WbGuiManager.getInstance().getGuiState(); }
	static DrawRecord Styled(string style) { return StandIn.Drawn.LastOrDefault(d => d.Style == style); }
	/// <summary>
	/// Asserts the record first, so a missing button fails here rather than throwing when its rect
	/// is read, then clicks its centre and runs the frames, 60 unless told otherwise.
	/// </summary>
	static void Press(DrawRecord d, int frames = 60) { Assert.NotNull(d); StandIn.Click(d.Rect.center.x, d.Rect.center.y); StandIn.Frames(frames); }
	/// <summary>
	/// A tap holds the key for one frame, then gives the screen 45 frames to react before the next
	/// check.
	/// </summary>
	static void Tap(string key) { StandIn.Press(key); StandIn.Frames(1); StandIn.Release(key); StandIn.Frames(45); }
	/// <summary>
	/// Polls every ten frames, so the budget is a frame count: 2400 allows up to 240 checks. If the
	/// condition is still false at the end, the final assertion fails the test.
	/// </summary>
	static void Until(Func<bool> done, int frames) { for (int i = 0; i < frames / 10 && !done(); i++) StandIn.Frames(10); Assert.True(done()); }
	static Vector3 Node(string name) { return WbAssistentRoute.getInstance().getNodeByName(name).transform.position; }

	// Clicks a house object in the world; returns the buttons of its ring menu (each is drawn on a shadow).
	static DrawRecord[] Ring(string obj)
	{
		// WorldToScreenPoint counts y up from the bottom of the screen, while drawn records count
		// down from the top, hence Screen.height - p.y below.
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(obj).transform.position);
		// The pointer rests on the object for two frames before the click.
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(2);
		StandIn.Click(p.x, Screen.height - p.y); StandIn.Frames(60);
		// Each button is drawn on a shadow of the same size, and the odd indices keep the second
		// record of each pair, one per button in ring order.
		return StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.width == 32 && Math.Abs(d.Rect.height - 42.7f) < 0.1f).Where((d, i) => i % 2 == 1).ToArray();
	}

	// A free game without customers and a keeper hired the way the trader hires one: it starts at the bus stop.
	static WbKeeper HireKeeper(WbPetType pet = WbPetType.Cat)
	{
		Game.StartFreeGame(pet, WbServerity.Medium);
		WbGameLogicManager.getInstance().setRandomGamePlay(false);
		// Buying the keeper's content places it at once: the next assertion finds it on the
		// bus-stop node before any frame has run.
		WbContentProvider.buyContent("human_keeper/Obj_Human_Keeper");
		Assert.Equal(Node("node_bus"), WbKeeper.getInstance().transform.position);
		StandIn.Frames(2);
		return WbKeeper.getInstance();
	}

	[Fact]
	public void KeeperOrderedToTheCatPenOnItsScreenWalksThereFeedsWithTheBestFeedCaressesPlaysAndCleans()
	{
		WbKeeper keeper = HireKeeper();
		WbContentProvider.buyContent("FeedNormal_Cat");
		WbContentProvider.buyContent("FeedPremium_Cat");
		WbPet cat = Game.PetInPen(WbPetType.Cat);
		WbPen pen = WbPen.getPen(WbPenType.CatPen);
		// All four values start at 0.1, so the wait below can only end once the keeper has fed,
		// caressed, played and cleaned.
		cat.setHunger(0.1f); cat.setSympathy(0.1f); cat.setPlayValue(0.1f); pen.setPenCleanness(0.1f);
		// With a keeper hired the HUD wheel has a fourth button, index 3; the firing test counts
		// only three once the keeper is gone.
		Game.Wheel(3, 120);	// to the keeper
		Assert.Equal(WbHumanType.Keeper, WbHuman.getCurrentHumanType());
		Game.Wheel(2, 150);	// the keeper's orders
		Assert.Equal(WbGuiManager.guiStates.KEEPERMENU, Gui());
		// Ten frames are enough for the tick to appear beside the chosen pen; the order takes
		// effect once break closes the screen.
		Press(Styled("catPen"), 10);
		Assert.NotNull(Styled("tick"));
		Press(Styled("break"), 150);
		Assert.Equal(WbKeeperTask.CatPen, keeper.getTask());
		Tap("Down");	// the pens' task icons: the cat row is lit
		// One lit icon and five unlit ones: only the cat row shows an active task.
		Assert.Single(StandIn.Drawn.Where(d => d.Style == "feeding"));
		Assert.Equal(5, StandIn.Drawn.Count(d => d.Style == "feedingOff"));
		Until(() => cat.getHunger() > 0.9f && cat.getSympathy() > 0.9f && cat.getPlayValue() > 0.9f && pen.getPenCleanness() > 0.9f, 2400);
		// One unit of each feed was bought. The premium one is used up and the normal one remains,
		// so the keeper fed the better one.
		Assert.Equal(0, WbPen.getNrOfFeed(WbPetType.Cat, WbFeedType.Premium));
		Assert.Equal(1, WbPen.getNrOfFeed(WbPetType.Cat, WbFeedType.Normal));
		Assert.True(Vector3.Distance(keeper.transform.position, Node("node_cat")) < 400);
		// Precision 1 compares the camera's x with the keeper's x rounded to one decimal place.
		Assert.Equal(keeper.transform.position.x, WbCamTarget.getInstance().transform.position.x, 1);	// the camera follows the keeper
		Game.Wheel(0);	// back to the vet
		Assert.Equal(WbHumanType.Vet, WbHuman.getCurrentHumanType());
		Game.NoErrors();
	}

	[Fact]
	public void OrderScreenOffersOnlyBuiltPensAndTheSameOrderAgainCancelsIt()
	{
		WbKeeper keeper = HireKeeper();
		// Opens the order screen by setting its state directly, without going through the wheels.
		WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.KEEPERMENU);
		StandIn.Frames(60);
		Press(Styled("dogPen"), 10);	// no dog pen built
		Assert.Equal(WbKeeperTask.DoNothing, keeper.getTask());
		// The first press of feed sets Feeding and draws the tick; the second press below returns
		// the task to DoNothing and removes the tick.
		Press(Styled("feed"), 10);
		Assert.Equal(WbKeeperTask.Feeding, keeper.getTask());
		Assert.NotNull(Styled("tick"));
		Press(Styled("feed"), 10);
		Assert.Equal(WbKeeperTask.DoNothing, keeper.getTask());
		Assert.Null(Styled("tick"));
	}

	[Fact]
	public void FeedingRoundPassesAHungryPetUntilItsFeedIsInStock()
	{
		WbKeeper keeper = HireKeeper(WbPetType.Dog);
		WbPet dog = Game.PetInPen(WbPetType.Dog);
		dog.setHunger(0.1f);
		keeper.setTask(WbKeeperTask.Feeding);
		// For 900 frames no dog feed is in stock, so the feeding round must leave the dog's hunger
		// below 0.2.
		StandIn.Frames(900);
		Assert.True(dog.getHunger() < 0.2f);
		WbContentProvider.buyContent("FeedMedium_Dog");
		WbContentProvider.buyContent("FeedNormal_Dog");
		// After both feeds are bought, Medium is used up and Normal keeps its one unit, so Medium
		// was given first.
		Until(() => dog.getHunger() > 0.9f, 1500);
		Assert.Equal(0, WbPen.getNrOfFeed(WbPetType.Dog, WbFeedType.Medium));
		Assert.Equal(1, WbPen.getNrOfFeed(WbPetType.Dog, WbFeedType.Normal));
	}

	[Fact]
	public void KeeperSleepsAtTheBusFrom18To8IsPaidEachMorningAndQuitsWhenTheMoneyIsShort()
	{
		WbKeeper keeper = HireKeeper();
		StandIn.Frames(200);
		Time().setStartHour(18);
		StandIn.Frames(300);
		Assert.True(keeper.isSleeping());
		Assert.False(keeper.obj.renderer.enabled);
		Assert.True(Vector3.Distance(keeper.transform.position, Node("node_bus")) < 20);
		int money = Vet().getMoney();
		// Hour 24 + 8 is eight in the morning after the evening set above: the keeper wakes and
		// the wage is paid.
		Time().setStartHour(24 + 8);
		StandIn.Frames(30);
		Assert.False(keeper.isSleeping());
		Assert.Equal(money - 150, Vet().getMoney());	// the daily wage: the keeper's price
		Time().setStartHour(18);
		StandIn.Frames(300);
		// With 100 left, less than the 150 wage, the next morning makes the keeper quit instead of
		// being paid.
		Vet().setMoney(100);
		Time().setStartHour(24 + 8);
		StandIn.Frames(30);
		Assert.NotNull(Game.Drawn(WbTextProvider.getText("09_HUD_POPUP_KEEPERQUITS_TEXT")));
		Game.Click("OK");
		Until(() => WbKeeper.getInstance() == null, 900);	// gone by bus
		// The money stays at 100: nothing is paid when the keeper quits.
		Assert.Equal(100, Vet().getMoney());
		// This only checks that the content is no longer Bought, while the firing test checks that
		// it is Available again.
		Assert.NotEqual(WbContentAvailability.Bought, WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability());
		Game.NoErrors();
	}

	[Fact]
	public void FiredFromItsWheelTheKeeperLeavesByBusAndCanBeHiredAgain()
	{
		WbKeeper keeper = HireKeeper();
		StandIn.Frames(200);
		Game.Wheel(3, 120);
		Game.Wheel(1, 40);	// fire
		Game.Click("Yes", 30);
		Assert.Equal(WbHumanType.Vet, WbHuman.getCurrentHumanType());
		// After Yes, control is back with the vet and the keeper is marked fired while it walks to
		// the bus.
		Assert.True(keeper.isFired());
		Until(() => WbKeeper.getInstance() == null, 900);
		// Once fired, the keeper's content is Available again, so it can be bought and the keeper
		// hired a second time.
		Assert.Equal(WbContentAvailability.Available, WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability());
		// Resting the pointer where Game.Wheel does opens the wheel again so its buttons can be
		// counted.
		StandIn.Move(68, 435); StandIn.Frames(60);
		Assert.Equal(3, StandIn.Drawn.Count(d => d.Kind == "Draw" && d.Rect.width == 32));	// shop, accounts, build: no keeper
		Game.NoErrors();
	}

	[Fact]
	public void ASleepingKeeperCannotBeTakenOverAndOneFallingAsleepHandsBackToTheVet()
	{
		HireKeeper();
		StandIn.Frames(200);
		Game.Wheel(3, 120);
		Assert.Equal(WbHumanType.Keeper, WbHuman.getCurrentHumanType());
		Time().setStartHour(18);
		// Setting 18 o'clock while the keeper is in control hands control back to the vet once it
		// falls asleep.
		StandIn.Frames(300);
		Assert.Equal(WbHumanType.Vet, WbHuman.getCurrentHumanType());
		// Button 3 is still on the wheel for a sleeping keeper, but clicking it only brings up the
		// sleeping popup.
		Game.Wheel(3, 40);
		Assert.NotNull(Game.Drawn(WbTextProvider.getText("09_HUD_POPUP_KEEPERSLEEPING_TEXT")));
		Game.Click("OK");
		Assert.Equal(WbHumanType.Vet, WbHuman.getCurrentHumanType());
	}

	// value: 0 energy, 1 fitness, 2 sport, 3 free time; body: the vet's body (WbVetBody) during the action; hours: the clock skips them
	[Theory]
	[InlineData("Obj_Kitchen_Fridge_A", 0, WbVetActionType.VetEat, 0, 0.25f, 1, 0)]
	[InlineData("Obj_Liv_Sofa_A", 0, WbVetActionType.VetFreetime, 3, 0.5f, 1, 0)]
	[InlineData("Obj_Bed_Bed_A", 1, WbVetActionType.VetSleep, 1, 0.5f, 2, 4)]
	[InlineData("Obj_Ter_Spinbike_A", 0, WbVetActionType.VetSport, 2, 0.5f, 3, 0)]
	public void VetActionStopsTheGamePlacesAndDressesTheVetRaisesItsValueAndTellsTheObservers(string obj, int button, WbVetActionType type, int value, float raise, int body, int hours)
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbContentProvider.buyContent("house_livingroom/Obj_Ter_Spinbike_A");
		// All four values start at 0.2, so the checks below can tell the raised value from the
		// three left alone.
		Vet().setEnergy(0.2f); Vet().setFitness(0.2f); Vet().setSport(0.2f); Vet().setFreeTime(0.2f);
		WbConVetActionPlayed played = new WbConVetActionPlayed();
		// The condition takes the action type as its number and LIMIT 1; it must be false before
		// the action and true after it.
		played.setParameter("VETACTION_TYPE", "" + (int)type);
		played.setParameter("LIMIT", "1");
		Assert.False(played.checkCondition());
		// Position and clock are read before the action to prove that it moved the vet and skipped
		// the hours.
		Vector3 place = Vet().transform.position;
		DateTime clock = Time().getDateTime();
		Press(Ring(obj)[button], 150);
		// While the action plays, no GUI is up and game logic is stopped.
		Assert.Equal(WbGuiManager.guiStates.OFF, Gui());
		Assert.False(WbGameLogicManager.getInstance().isGameLogicRunning());
		Assert.NotEqual(place, Vet().transform.position);
		bool dressed = false;
		// Checks every ten frames, up to 1200, until the HUD returns, and records whether the
		// action's body was shown at any check, because the everyday clothes are back by the end.
		for (int i = 0; i < 120 && Gui() != WbGuiManager.guiStates.GAME_MENU; i++) { StandIn.Frames(10); dressed |= Vet().taBody[body].renderer.enabled; }
		Assert.True(dressed);
		Assert.True(Vet().taBody[(int)WbVetBody.Kittel].renderer.enabled);	// back in the everyday clothes
		float[] values = { Vet().getEnergy(), Vet().getFitness(), Vet().getSport(), Vet().getFreeTime() };
		// Precision 1 rounds to one decimal place. For the sofa row, value 3 means free time must
		// read 0.7 and the other three 0.2.
		for (int i = 0; i < 4; i++) Assert.Equal(i == value ? 0.2f + raise : 0.2f, values[i], 1);
		// The clock moves by the skipped hours plus at most 0.3 h: between 4 and 4.3 for the bed,
		// and between 0 and 0.3 for the others.
		Assert.InRange((Time().getDateTime() - clock).TotalHours, hours, hours + 0.3);
		Assert.True(played.checkCondition());
		Assert.True(WbGameLogicManager.getInstance().isGameLogicRunning());
		// No action may still be active once the HUD is back.
		Assert.Equal(0, WbAction.nrOfActiveActions);
		Game.NoErrors();
	}

	[Fact]
	public void RelaxingShowsTheTvProgrammesInTurnAndThenTheOldScreenAgain()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbContentProvider.buyContent("house_livingroom/Obj_Liv_Tv_B");
		// The screen gets a named texture so the first programme in the list is known, and old
		// keeps that very object.
		Material screen = GameObject.Find("liv_tv_b_screen").renderer.material;
		screen.mainTexture = new Texture2D(2, 2) { name = "news" };
		Texture old = screen.mainTexture;
		Press(Ring("Obj_Liv_Sofa_A")[0], 150);
		System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
		// Records each texture name the first time it appears, in order, while polling until the
		// HUD is back.
		Until(() => { if (!shown.Contains(screen.mainTexture.name)) shown.Add(screen.mainTexture.name); return Gui() == WbGuiManager.guiStates.GAME_MENU; }, 1200);
		Assert.Equal(new[] { "news", "tv_screen_0", "tv_screen_1", "tv_screen_2" }, shown);
		// Same requires the very texture object that was on the screen before, not just one with
		// the same name.
		Assert.Same(old, screen.mainTexture);
	}

	[Fact]
	public void WardrobeRefusesLockedClothesAndAppliesThoseAPrizeUnlocked()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Press(Ring("Obj_Bed_Wardrobe_A")[0], 200);	// everyday clothes
		Assert.Equal(WbGuiManager.guiStates.CHANGE_CLOTH_ALLDAY, Gui());
		// Without the prize the screen still opens, but with the refusal popup; after OK no right
		// arrow is drawn, so nothing can be changed.
		Assert.NotNull(Game.Drawn(WbTextProvider.getText("18_CLOTH_POPUP_NOALLDAY_TEXT")));
		Game.Click("OK");
		Assert.Null(Styled("arrowRight"));
		Press(Styled("break"), 150);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());

		WbPokale.getInstance().setSumPoints(WbMgType.VetEat, 20000);	// the everyday-clothes prize
		StandIn.Frames(60);
		Game.Click("No");	// a trophy
		// Polls up to 600 frames until the special-prize popup is drawn.
		Until(() => Game.Drawn(WbTextProvider.getText("03_08_AWARD_SPECIALPRIZE_ALLDAYCLOTH_POPUP_TEXT")) != null, 600);
		StandIn.Frames(30);
		Game.Click("OK");
		Press(Ring("Obj_Bed_Wardrobe_A")[0], 200);
		Assert.NotNull(Styled("coat"));
		Press(StandIn.Drawn.Where(d => d.Style == "arrowRight").ElementAt(0), 5);	// style: coat -> skirt and blouse
		Assert.NotNull(Styled("skirtBlouse"));
		Press(StandIn.Drawn.Where(d => d.Style == "arrowRight").ElementAt(1), 5);	// the next upper texture
		Press(Styled("break"), 150);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());
		// After break the choice is kept: the body type, the style entry and the skirt's texture
		// all follow the two arrow presses.
		Assert.Equal(WbVetBody.RockBluse, Vet().bodyType);
		Assert.Equal(1, Vet().getStyle()[4]);
		Assert.Equal("vet_skirt_1", Vet().taBody[(int)WbVetBody.RockBluse].renderer.materials[0].mainTexture.name);
		// No object named Kleidung is left once the wardrobe screen has closed.
		Assert.Null(GameObject.Find("Kleidung"));
		Game.NoErrors();
	}

	[Fact]
	public void HairColourPrizeAloneChangesTheColourButNotTheStyle()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		// Grants the prize by setting its flag directly rather than earning it through points.
		WbPokale.getInstance().specialPrizes[(int)WbSpecialPrizeType.hairColor] = true;
		Press(Ring("Obj_Bed_Wardrobe_A")[3], 200);	// hair
		Assert.Null(Game.Drawn(WbTextProvider.getText("18_CLOTH_POPUP_NOHAIR_TEXT")));
		// With only the colour prize, three colour records are drawn with a single right arrow.
		Assert.Equal(3, StandIn.Drawn.Count(d => d.Style == "colour"));
		Assert.Single(StandIn.Drawn.Where(d => d.Style == "arrowRight"));	// colour only
		Press(Styled("arrowRight"), 5);
		Press(Styled("break"), 150);
		// One arrow press moves style entry 6 to 1, and the hair renderer takes hairColors[1]
		// while the hair type stays Long.
		Assert.Equal(1, Vet().getStyle()[6]);
		Assert.Equal(Vet().hairColors[1], Vet().taHair[(int)Vet().hairType].renderer.material.color);
		Assert.Equal(WbVetHair.Long, Vet().hairType);
		Game.NoErrors();
	}
}
