using System.Linq;
using UnityEngine;
using Xunit;

// The free game from the main menu: the world and its start, the clock and the time objects, the loss rule, the HUD
// (money, clock, D-pad cards, button wheel, pet panels), the ring menu on world objects and its rules, camera, ambience.
public class FreeGameTests
{
	static WbTimeSystem Time() { return WbTimeSystem.getInstance(); }
	static WbVet Vet() { return WbVet.getInstance(); }
	static void Tap(string key, int frames = 45) { StandIn.Press(key); StandIn.Frames(1); StandIn.Release(key); StandIn.Frames(frames); }
	/// <summary>
	/// The clock is the only 5-character text with a colon at index 2, such as "08:05".
	/// </summary>
	static string Clock() { return StandIn.Drawn.Select(d => d.Text).First(t => t.Length == 5 && t[2] == ':'); }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>
	/// The height is compared within 0.1 because 42.7 is not exact as a float.
	/// </summary>
	static DrawRecord[] Sized(float w, float h) { return StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.width == w && System.Math.Abs(d.Rect.height - h) < 0.1f).ToArray(); }
	static void Press(DrawRecord b, int frames = 60) { StandIn.Click(b.Rect.center.x, b.Rect.center.y); StandIn.Frames(frames); }
	static void Popup(string textId) { Assert.NotNull(Game.Drawn(WbTextProvider.getText(textId))); Game.Click("OK"); }

	// Points at a place in the world, clicks it and returns the buttons of the ring menu that opens (each is drawn on a shadow).
	static Vector2 Point(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(2);
		return new Vector2(p.x, Screen.height - p.y);
	}
	static DrawRecord[] ClickInWorld(Vector3 world)
	{
		Vector2 p = Point(world);
		StandIn.Click(p.x, p.y); StandIn.Frames(60);
		return Sized(32, 42.7f).Where((d, i) => i % 2 == 1).ToArray();
	}

	// A pet put into its pen by the game logic's action, and the vet walked up to it.
	static WbPet PetNearTheVet(WbPetType type)
	{
		WbActPetInPen put = new WbActPetInPen();
		// The pet type goes in as its integer, as text.
		put.setParameter("PET_TYPE", "" + (int)type);
		WbGameLogicManager.getInstance().addAction(put);
		StandIn.Frames(30);
		WbPet pet = WbPet.petList.Values.Single();
		// The vet stands 400 units along z from the pet.
		Vet().transform.position = pet.transform.position + new Vector3(0, 0, 400);
		StandIn.Frames(60);
		return pet;
	}

	// The current customer in this state, as a customer scene would bring one.
	static WbCustomer Customer(WbCustomerState state)
	{
		GameObject g = new GameObject("Obj_Customer_Male");
		g.AddComponent<Animation>();
		WbCustomer c = g.AddComponent<WbCustomer>();
		c.fullObjectName = "customer/Loader_Male01";
		c.renderObject = g;
		c.setCustomerState(state);
		WbGameLogicManager.getInstance().setCurrentCustomer(c);
		return c;
	}

	[Fact]
	public void FreeGameBuysThePetsPenBookAndToolsSetsTheStartMoneyAndShowsTheHud()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		foreach (string c in new[] { "pen_cat/Obj_Pen_Cat_A", "BookCat_0", "clinic_tools/Obj_Scl_Tools_Stethoscope", "clinic_tools/Obj_Scl_Tools_Rubbergloves", "clinic_tools/Obj_Scl_Tools_Magnifyingglas" })
			Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData(c).getAvailability());
		Assert.True(WbBookshelf.isBookRead(WbPetType.Cat, 0));
		Assert.Same(WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_A"), WbPen.getPen(WbPenType.CatPen));
		StandIn.Frames(30);
		Assert.NotNull(GameObject.Find("Obj_Pen_Cat_A_Object"));	// the pen's own scene
		Assert.Equal(10000, Vet().getMoney());
		Assert.Equal(0.5f, Vet().getReputation());	// from the new-game description
		Assert.True(WbGameLogicManager.getInstance().isGameLogicRunning());
		// 10000 is shown with a dot as the thousands separator.
		Assert.NotNull(Game.Drawn("10.000$"));
		Assert.StartsWith("08:0", Clock());
		// 0.5 * 5 = 2.5 stars, drawn as 3.
		Assert.Equal(3, StandIn.Drawn.Count(d => d.Rect.width == 9 && d.Rect.height == 12));	// reputation stars: 0.5 * 5, rounded up
		Game.NoErrors();
	}

	[Fact]
	public void HorseGetsTheFoalPenAndTheClinicAndTheCheatProfileStartsWith100000()
	{
		Game.StartToMainMenu();
		WbGamerProfile cheat = WbGamerProfile.getCurrentProfile();	// the profile in the chooser when the menu is left
		// A profile with these values starts with 100000 instead of 10000.
		cheat.setPlayerName("Jane Sample"); cheat.setBirthDate(new Vector3(11, 11, 1111)); cheat.setClinicName("Sampleclinic");
		WbGameManager.getInstance().loadSandboxGame(WbPetType.Horse, WbServerity.Hard);
		for (int i = 0; i < 600 && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU; i++) StandIn.Frames(1);
		foreach (string c in new[] { "pen_foal/Obj_Pen_Foal_A", "BookHorse_0", "house/Obj_Out_House_Clinic", "house_big_clinic/Obj_Bcl_Bcl" })
			Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData(c).getAvailability());
		Assert.True(WbBookshelf.isBookRead(WbPetType.Horse, 0));
		Assert.Equal(100000, Vet().getMoney());
		Game.NoErrors();
	}

	[Fact]
	public void ClockStepsTheTimeObjectsAndCountsTheDays()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		PetNearTheVet(WbPetType.Cat);
		WbPen pen = WbPen.getPen(WbPenType.CatPen);
		Vet().setEnergy(0.1f); Vet().setFitness(0.1f);	// two values under the low threshold
		long t0 = Time().getGameTime();
		float clean = pen.getPenCleanness(), health = Vet().getHealth(), sport = Vet().getSport();
		string clock = Clock();
		// 300 frames make about 10 game minutes (30 frames a minute).
		StandIn.Frames(300);
		long minutes = Time().getGameTime() - t0;
		Assert.InRange(minutes, 9, 11);
		Assert.NotEqual(clock, Clock());
		// 1/1440 per minute empties a whole unit in one day; 10 minutes take about 0.0069.
		Assert.Equal(clean - minutes / 1440f, pen.getPenCleanness(), 4);	// one pet dirties its pen
		// 1/2880 per minute is half a unit a day.
		Assert.Equal(sport - minutes / 2880f, Vet().getSport(), 4);
		// Two low values double the loss: 10 minutes take about 0.0139.
		Assert.Equal(health - 2 * minutes / 1440f, Vet().getHealth(), 4);	// per low value

		int day = Time().getDayCounter();
		Time().setStartHour(23);
		// 1860 frames are about 62 game minutes from 23:00, enough to pass midnight.
		StandIn.Frames(62 * 30);
		Assert.Equal(day + 1, Time().getDayCounter());
		Assert.StartsWith("00:", Clock());
		Tap("Up");
		// The date card now shows the next day.
		Assert.NotNull(Game.Drawn("02.06.2011"));
		Game.NoErrors();
	}

	[Fact]
	public void NoHealthLeftLosesTheGameWithTheProfessorsPopupAndGoesBackToTheMenu()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Medium);
		Vet().setHealth(0);
		StandIn.Frames(60);
		string clock = Clock();
		StandIn.Frames(60);
		// Both frames show the same clock while the popup is up.
		Assert.Equal(clock, Clock());	// time stands while the popup is up
		Popup("ID_Szenario_Loose_Free_Game_Pop_Up_Vet_Dead");
		StandIn.Frames(300);
		Assert.Equal(WbGuiManager.guiStates.MAIN_MENU, WbGuiManager.getInstance().getGuiState());
		Assert.Equal("03_menu", Application.loadedLevelName);
		Game.NoErrors();
	}

	[Fact]
	public void NoReputationLeftLosesWithItsOwnTextOnlyOnce()
	{
		Game.StartFreeGame(WbPetType.Pig, WbServerity.Hard);
		Vet().setReputation(0);
		StandIn.Frames(60);
		Vet().setHealth(0);
		StandIn.Frames(60);
		// The reputation loss came first, so the later health loss shows no popup of its own.
		Assert.Null(Game.Drawn(WbTextProvider.getText("ID_Szenario_Loose_Free_Game_Pop_Up_Vet_Dead")));
		// Only one loss action is queued.
		Assert.Equal(1, WbGameLogicManager.getInstance().getState().getIntAttribute("NR_OF_ACTIONS"));
		Popup("ID_Szenario_Loose_Free_Game_Pop_Up_Reputation_Zero");
	}

	[Fact]
	public void DpadUpDownAndRightOpenTheRequirementAttributeAndMinimapCards()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Tap("Left");	// tooltips on
		Tap("Up");
		Assert.NotNull(Game.Drawn("01.06.2011"));
		Assert.StartsWith("Energy 99", StandIn.Drawn.Single(d => d.Text.StartsWith("Energy")).Text);
		Tap("Up");	// the same key puts the card away
		Assert.Null(Game.Drawn("01.06.2011"));
		Tap("Down");
		// BookCat_0, read at the start, is one of five cat books: 20 %.
		Assert.NotNull(Game.Drawn("Cat 20 %"));	// one of five cat books read
		Assert.NotNull(Game.Drawn("Dog 0 %"));
		Tap("Down");
		Tap("Right");
		// Index 1 is the cat pen, second in the order below.
		DrawRecord catPen = Sized(32, 42.7f)[1];	// pen buttons: dog, cat, rabbit, horse and foal, pig
		StandIn.Move(catPen.Rect.center.x, catPen.Rect.center.y);
		StandIn.Frames(30);
		Assert.NotNull(Game.Drawn("Cat pen"));
		Assert.Null(Game.Drawn("7.500$"));	// the wheel is away while the minimap is open
		Game.NoErrors();
	}

	[Fact]
	public void WheelOpensWhileThePointerRestsOnItsHubAndShowsTooltipsWhenLeftTurnsThemOn()
	{
		Game.StartFreeGame(WbPetType.Rabbit, WbServerity.Easy);
		StandIn.Frames(45);
		DrawRecord hub = StandIn.Drawn.Single(d => d.Kind == "Label" && d.Rect.width == 75 && System.Math.Abs(d.Rect.height - 100) < 0.1f);
		StandIn.Move(hub.Rect.center.x, hub.Rect.center.y);
		StandIn.Frames(10);
		// 10 frames on the hub are not yet enough; the wheel opens later.
		Assert.Empty(Sized(32, 42.7f));
		StandIn.Frames(40);
		Assert.Equal(3, Sized(32, 42.7f).Length);	// shop, accounts, build (no keeper hired)
		Tap("Left");
		Assert.NotNull(Game.Drawn("Accounts"));
		StandIn.Move(600, 20);
		StandIn.Frames(60);
		Assert.Empty(Sized(32, 42.7f));
		Assert.NotNull(Game.Drawn("Health 100 %"));
	}

	[Fact]
	public void ClickOnAWorldObjectOpensItsRingMenuAndAButtonReachesItsGuiState()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Material computer = ((WbClickableGameObject)WbGameObjectManager.getGameObject("house_reception/Obj_Rec_Computer_A")).highlightableMaterial;
		Point(At("Obj_Rec_Computer_A"));
		Assert.True(computer.color.r > 0.8f);	// highlighted while pointed at
		StandIn.Move(600, 20); StandIn.Frames(2);
		// 0.7 is the colour when the computer is not pointed at.
		Assert.Equal(0.7f, computer.color.r, 3);
		Assert.Equal(2, ClickInWorld(At("Obj_Rec_Computer_A")).Length);	// accounts, diary
		StandIn.Click(20, 20);	// the button away from the ring discards it
		StandIn.Frames(60);
		Assert.False(WbRingmenu.isOn);
		Press(ClickInWorld(At("Obj_Rec_Computer_A"))[0], 150);
		Assert.Equal(WbGuiManager.guiStates.BUCHHALTUNG, WbGuiManager.getInstance().getGuiState());
		Game.NoErrors();
	}

	[Fact]
	public void WhileACustomerWaitsOnlyTheReceptionWorksAndVetActionsWaitUntilTheCustomerLeaves()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbCustomer customer = Customer(WbCustomerState.Wait);
		// The customer counts as inside the house.
		WbHouse.getInstance().charackterEnter(customer.name);
		StandIn.Frames(2);
		Press(ClickInWorld(At("Obj_Bed_Wardrobe_A"))[0]);
		Popup("13_ACTION_CUSTOMER_NO_ACTION");
		WbHouse.getInstance().charackterLeave(customer.name);
		// A customer coming in also blocks vet actions.
		customer.setCustomerState(WbCustomerState.GoIn);
		Press(ClickInWorld(At("Obj_Liv_Sofa_A"))[0]);	// relax
		Popup("13_ACTION_CUSTOMER_NO_ACTION");
		// Once the customer goes out, the action is allowed.
		customer.setCustomerState(WbCustomerState.GoOut);
		Press(ClickInWorld(At("Obj_Liv_Sofa_A"))[0]);
		Assert.Equal(1, WbAction.nrOfActiveActions);	// the action of the scene VetRelax runs
	}

	[Fact]
	public void FeedGameNeedsFeedForThatKindOfPet()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbPet pet = PetNearTheVet(WbPetType.Cat);
		// Dog feed does not count for a cat.
		WbContentProvider.buyContent("FeedNormal_Dog");
		Press(ClickInWorld(pet.transform.position)[0]);	// feed
		Popup("13_MG_FEED_NO_FEED");
		WbContentProvider.buyContent("FeedPremium_Cat");
		Press(ClickInWorld(pet.transform.position)[0]);
		Assert.NotNull(GameObject.Find("Mg_Feed_Cat"));	// the feed game's scene has come and its action runs
		Assert.Equal(1, WbAction.nrOfActiveActions);
	}

	[Fact]
	public void PetPanelFloatsOverANearPetAndTheBigPanelShowsItsStayWhenPointedAt()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbPet pet = PetNearTheVet(WbPetType.Cat);
		string name = WbTextProvider.getText(pet.getNameId());
		Assert.Single(StandIn.Drawn.Where(d => d.Text == name));
		// Pointing again each time keeps the pointer on the pet while the camera moves.
		for (int i = 0; i < 30; i++) Point(pet.collider.bounds.center);	// kept on the pet while the camera still follows the vet
		Assert.Equal(2, StandIn.Drawn.Count(d => d.Text == name));
		Assert.NotNull(Game.Drawn("Goes home:\n" + pet.getDaysToStay() + " days"));
		Game.NoErrors();
	}

	[Fact]
	public void CameraFollowsTheVetLiftsOverTheHouseAndTurnsAndZoomsWithTheStickWhileTwoIsHeld()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Medium);
		Vet().transform.position = new Vector3(-1500, 0, 400);
		StandIn.Frames(90);
		Assert.InRange(Camera.main.transform.position.x, -1505, -1495);
		float high = Camera.main.transform.position.y;
		Vet().transform.position = new Vector3(0, 0, -900);	// the camera would stand inside the house
		StandIn.Frames(90);
		Assert.True(Camera.main.transform.position.y > high + 100);
		Transform target = WbCamTarget.getInstance().transform;
		StandIn.Stick(1, 0);
		StandIn.Frames(30);
		// Without Two held, the stick does not turn the camera.
		Assert.Equal(180, target.eulerAngles.y, 1);
		StandIn.Press("Two");
		StandIn.Frames(30);
		Assert.InRange(target.eulerAngles.y, 85, 95);	// 90 degrees a second
		StandIn.Stick(0, 1);
		StandIn.Frames(60);
		StandIn.Release("Two");
		// Stick up while Two is held zooms to a distance of 300.
		Assert.Equal(300, WbCamTarget.getInstance().getDistance());
		Game.NoErrors();
	}

	[Fact]
	public void AtNightFirefliesGlowStreetlightsFadeOnAndButterfliesAreGone()
	{
		Game.StartFreeGame(WbPetType.Pig, WbServerity.Medium);
		WbContentProvider.buyContent("house_terrace/Obj_Ter_Streetlights_A");
		WbStreetlight lights = (WbStreetlight)WbGameObjectManager.getGameObject("house_terrace/Obj_Ter_Streetlights_A");
		Time().setStartHour(9);
		StandIn.Frames(60);
		// GameObject.Find returns only active objects.
		Assert.True(GameObject.Find("Obj_Butterflys").active);
		Assert.False(GameObject.Find("fireflies").GetComponent<ParticleEmitter>().emit);
		Time().setStartHour(22);
		StandIn.Frames(120);
		Assert.True(lights.lightMaterial.color.a > 0.5f);
		Assert.True(GameObject.Find("fireflies").GetComponent<ParticleEmitter>().emit);
		// Looked up through the manager, because GameObject.Find would not return an inactive
		// object.
		Assert.False(WbGameObjectManager.getGameObject("ambience/Obj_Butterflys").gameObject.active);
		Assert.True(At("sun").z > 4000);	// the sun keeps its place in the sky
		Game.NoErrors();
	}
}
