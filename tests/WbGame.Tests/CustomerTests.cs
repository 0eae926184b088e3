/*
 * Plays customers and their pets through the game logic's action queue in free games. Helpers read
 * the queue from WbGameLogicManager's private actionList by reflection, tap keys, and step frames
 * until a condition holds. Serve runs one whole visit from bell to goodbye. Some tests put pets in
 * directly with WbActPetInPen and bill them with WbActShowBillScreen. For the decay tests the
 * clock is sped up through timeStepInSeconds and set back to 1 before billing. Assertions trace
 * hunger and health against elapsed game time, and check bill amounts, money, reputation, pet
 * counters and trophies.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Customers and their pets in a free game from the player's start: arrival, walk and bell, the dialog, the pet into the
// diagnosis and its pen, decay, sleep and death, the pick-up with its bill, the scenario notification and the trophies.
public class CustomerTests
{
	static WbGameLogicManager Logic() { return WbGameLogicManager.getInstance(); }
	static WbGuiManager.guiStates Gui() { return WbGuiManager.getInstance().getGuiState(); }
	/// <summary>
	/// Reads the live private list, so each call sees the queue as it is now. If the field were
	/// renamed, GetField would give null and the call would throw.
	/// </summary>
	static IList Queue() { return (IList)typeof(WbGameLogicManager).GetField("actionList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Logic()); }
	/// <summary>
	/// The key is held for one frame, and the frames after the release default to 15.
	/// </summary>
	static void Tap(string key, int frames = 15) { StandIn.Press(key); StandIn.Frames(1); StandIn.Release(key); StandIn.Frames(frames); }
	static string Text(string id) { return WbTextProvider.getText(id); }
	static int Hour() { return WbTimeSystem.getInstance().getDateTime().Hour; }
	/// <summary>
	/// Steps one frame at a time and stops early once done holds. The final assertion fails the
	/// test if it never held within the limit.
	/// </summary>
	static void Until(System.Func<bool> done, int frames = 6000) { for (int i = 0; i < frames && !done(); i++) StandIn.Frames(1); Assert.True(done()); }
	// McHuepf's bell, in the top left corner.
	static DrawRecord Bell() { return StandIn.Drawn.LastOrDefault(d => d.Kind == "Draw" && d.Rect.y < 100 && d.Rect.height == 46); }

	// Taps B through dialogs and presses OK on bills until the customer has left.
	static void SeeTheCustomerOut()
	{
		// At most 400 rounds, each stepping at least 15 frames, before the customer must be gone.
		for (int i = 0; i < 400 && Logic().getCurrentCustomer() != null; i++)
		{
			if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B");
			else if (Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null) Game.Click("Ok");
			else StandIn.Frames(15);
		}
		Assert.Null(Logic().getCurrentCustomer());
	}

	// The next customer: waits for the bell, clicks it, talks, diagnoses the pet right and sees the customer out.
	// Returns the pet if it stays in its pen.
	static WbPet Serve()
	{
		Until(() => Bell() != null, 9000);
		StandIn.Click(Bell().Rect.center.x, Bell().Rect.center.y);
		// Taps B every 31 frames, at most 100 times, until the diagnosis screen is up.
		for (int i = 0; i < 100 && Gui() != WbGuiManager.guiStates.DIAGNOSE; i++) Tap("B", 30);
		WbPet pet = WbPet.petList.Values.Last();
		StandIn.Frames(100);
		Game.Click("Treat", 200);
		StandIn.Move(60, 80); StandIn.Frames(60);
		// Looks up the drawn entry with the localized text of the pet's real ailment, so the
		// diagnosis chosen is the right one.
		DrawRecord ailment = Game.Drawn(Text(pet.getAilmentId()));
		StandIn.Move(ailment.Rect.center.x, ailment.Rect.center.y); StandIn.Frames(5);
		Game.Click(ailment.Text, 200);
		Game.Click("Next", 300);
		SeeTheCustomerOut();
		// UnityEngine.Object's bool conversion is false for a destroyed object, so a pet removed
		// with its customer comes back as plain null.
		return pet ? pet : null;
	}

	[Fact]
	public void ACustomerArrivesInOpeningHoursWalksInRingsAndTalksBeforeHerPetIsDiagnosed()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Until(() => Logic().getCurrentCustomer() != null);
		// Arrival hour between 8 and 17 inclusive.
		Assert.InRange(Hour(), 8, 17);
		// The full chain of actions that one arrival puts in the queue, in order.
		Assert.Equal(new[] { "CreateCustomer", "RingBell", "ArrangeScene", "ShowDialog", "CreatePet", "ChangeGuiState", "SetGameCam", "SendCustomerAway" },
			Queue().Cast<WbTriggerAction>().Select(a => a.getTriggerActionType().ToString()));
		WbCustomer customer = Logic().getCurrentCustomer();
		Assert.Equal(WbCustomerState.GoIn, customer.getCustomerState());
		Until(() => customer.getCustomerState() == WbCustomerState.Wait);
		// The customer stops within 15 units of the last waypoint of her way.
		Assert.True(Vector3.Distance(customer.customerWay.waypoints.Last().position, customer.transform.position) < 15);
		StandIn.Frames(90);
		StandIn.Click(Bell().Rect.center.x, Bell().Rect.center.y);
		Until(() => Gui() == WbGuiManager.guiStates.DIALOG);
		Assert.True(Vector3.Distance(new Vector3(-280, 12, 227), WbVet.getInstance().transform.position) < 1);	// placed at the reception
		string[] lines = WbActShowDialog.getDialogData().Select(Text).ToArray();
		StandIn.Frames(40);
		string typed = StandIn.Drawn.Last(d => d.Style == "bubbleText").Text;
		// After 40 frames the bubble holds a non-empty strict start of the first line, so the text
		// is still being typed.
		Assert.True(typed.Length > 0 && typed.Length < lines[0].Length && lines[0].StartsWith(typed), typed);
		Tap("B");	// completes the line
		Assert.NotNull(Game.Drawn(lines[0]));
		Tap("B", 90);	// the customer answers
		Assert.NotNull(Game.Drawn(lines[1]));
		Tap("B");
		Until(() => Gui() == WbGuiManager.guiStates.DIAGNOSE, 300);
		WbPet pet = WbPet.petList.Values.Single();
		Assert.Equal(customer.customerType, pet.getCustomerType());
		Assert.Equal(1f, pet.getHealth());
		Game.NoErrors();
	}

	[Fact]
	public void ABellNobodyAnswersRingsOutAfterHalfAnHourAndTheCustomerLeavesWithoutAPet()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		Until(() => Bell() != null, 9000);
		long rung = WbTimeSystem.getInstance().getGameTime();
		Until(() => Gui() == WbGuiManager.guiStates.DIALOG, 1200);
		// The bell rings out 27 to 32 units of game time after it first showed, which the test's
		// name reads as half an hour.
		Assert.InRange(WbTimeSystem.getInstance().getGameTime() - rung, 27, 32);
		Assert.StartsWith("ID_KundeGeht_", WbActShowDialog.getDialogData()[0]);
		// The farewell dialog replaces the visit, so no pet is created.
		Assert.DoesNotContain(Queue().Cast<object>(), a => a is WbActCreatePet);
		SeeTheCustomerOut();
		Assert.Empty(WbPet.petList);
		Game.NoErrors();
	}

	[Fact]
	public void AStationaryPetStaysDecaysWalksSleepsAndIsPickedUpWithItsBillPaid()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbPet pet = null;
		// Serve returns null for a pet that left, so up to six customers are served until one pet
		// stays.
		for (int i = 0; i < 6 && pet == null; i++) pet = Serve();	// an ambulant pet leaves with its customer
		Assert.Equal(WbPetState.Idle, pet.getPetState());
		Rect pen = WbPen.getPen(WbPenType.CatPen).getPenWalkingRect();
		// With random game play off, no new customer comes while the pet stays.
		Logic().setRandomGamePlay(false);
		Logic().setCheckLooseCondition(false);	// the vet is not looked after here
		WbTimeSystem.getInstance().timeStepInSeconds = 0.01f;	// the game's fast clock
		long start = WbTimeSystem.getInstance().getGameTime();
		float hunger = pet.getHunger();
		Vector3 from = pet.transform.position;
		Until(() => Hour() == 20, 1000);
		// Hunger falls by 0.0003125 per unit of game time, checked to 3 decimals; after 400 units
		// it is 0.125 lower.
		Assert.Equal(hunger - 0.0003125f * (WbTimeSystem.getInstance().getGameTime() - start), pet.getHunger(), 3);
		Assert.NotEqual(from, pet.transform.position);
		// The pen's walking rect lies in the x/z plane, so the pet's x and z are tested.
		Assert.True(pen.Contains(new Vector2(pet.transform.position.x, pet.transform.position.z)));
		int days = pet.getDaysToStay(), day = WbTimeSystem.getInstance().getDayCounter();
		Until(() => pet.getPetState() == WbPetState.Sleeping, 1000);
		Assert.InRange(Hour(), 22, 23);
		Assert.True(pet.getZParticleEmitter().emit);
		// Up to 4000 frames until the owner arrives. Hunger, sympathy, play and cleanness are
		// reset to 1 each frame so health never falls, and at noon the pet must be awake.
		for (int i = 0; i < 4000 && Logic().getCurrentCustomer() == null; i++)
		{
			StandIn.Frames(1);
			pet.setHunger(1); pet.setSympathy(1); pet.setPlayValue(1); WbPen.getPen(pet.pen).setPenCleanness(1);	// cared for
			if (Hour() == 12) Assert.Equal(WbPetState.Idle, pet.getPetState());
		}
		Assert.Equal(0, pet.getDaysToStay());
		// The owner comes after exactly the pet's days to stay.
		Assert.Equal(days, WbTimeSystem.getInstance().getDayCounter() - day);
		Assert.Equal(pet.getCustomerType(), Logic().getCurrentCustomer().customerType);
		WbTimeSystem.getInstance().timeStepInSeconds = 1;
		int money = WbVet.getInstance().getMoney();
		float reputation = WbVet.getInstance().getReputation();
		int[] costs = pet.getPetCosts();
		// The bill's sum; costs[1] * costs[2] is the housing line that the next assertions look
		// for, as days times the cost per day.
		int total = costs[0] + costs[1] * costs[2] + costs[3];
		BillShown(3000);
		Assert.NotNull(Game.Drawn(costs[1] * costs[2] + " $"));
		Assert.NotNull(Game.Drawn(total + " $"));
		SeeTheCustomerOut();
		Assert.Equal(money + total, WbVet.getInstance().getMoney());
		// A healed pick-up adds 0.05 to reputation, checked to 4 decimals.
		Assert.Equal(reputation + 0.05f, WbVet.getInstance().getReputation(), 4);
		Assert.Empty(WbPet.petList);
		Game.NoErrors();
	}

	// A pet left in its pen by the game logic's action, with these values; its owner comes for it when it is done.
	static WbPet InPen(string ailment, float value)
	{
		WbActPetInPen put = new WbActPetInPen();
		// Hunger, sympathy and play all get the same value.
		foreach (string key in new[] { "PET_HUNGER", "PET_SYMPATHY", "PET_PLAY_VALUE" }) put.setParameter(key, "" + value);
		put.setParameter("PET_AILMENT", ailment);
		Logic().addAction(put);
		StandIn.Frames(5);
		// Single fails unless the action created exactly one pet.
		return WbPet.petList.Values.Single();
	}

	[Fact]
	public void HealthFallsWithEachLowValueAndAtZeroThePetDiesAndIsFetchedWithoutPay()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Logic().setRandomGamePlay(false);
		WbPet pet = InPen("Fracture", 0.1f);	// hunger, sympathy and play below PETVALUE_LOW_TRESHOLD, the pen clean
		WbTimeSystem.getInstance().timeStepInSeconds = 0.01f;
		long start = WbTimeSystem.getInstance().getGameTime();
		float health = pet.getHealth();
		StandIn.Frames(30);
		// Each of the three low values takes 0.00069444446 per unit of game time, so 100 units
		// cost 0.2083 health.
		Assert.Equal(health - 3 * 0.00069444446f * (WbTimeSystem.getInstance().getGameTime() - start), pet.getHealth(), 4);
		Assert.Equal(WbHealthTrend.Decrease, pet.getHealthTrend());
		Until(() => pet.getPetState() == WbPetState.Death, 1000);
		// One more frame after the death before the pet is expected to be unclickable.
		StandIn.Frames(1);
		Assert.False(pet.isClickable);
		Until(() => Logic().getCurrentCustomer() != null, 1000);
		WbTimeSystem.getInstance().timeStepInSeconds = 1;
		int money = WbVet.getInstance().getMoney();
		float reputation = WbVet.getInstance().getReputation();
		BillShown(3000);
		Assert.NotNull(Game.Drawn(Text("24_BILL_DEAD")));
		Assert.NotNull(Game.Drawn("Reputation -5 %"));
		SeeTheCustomerOut();
		// A dead pet pays nothing, costs 0.05 reputation and adds no healed cat.
		Assert.Equal(money, WbVet.getInstance().getMoney());
		Assert.Equal(reputation - 0.05f, WbVet.getInstance().getReputation(), 4);
		Assert.Equal(0, WbPetCounter.getCounter(WbPetType.Cat));
		Assert.Empty(WbPet.petList);
		Game.NoErrors();
	}

	// Shows the bill of this pet as the pick-up job does and presses its OK.
	static void Bill(WbPet pet)
	{
		Logic().addAction(new WbActShowBillScreen(pet.getPetId()));
		// Up to 300 frames for the bill's Ok, then its slide-in.
		BillShown(300);
	}

	// Until the bill's OK button is drawn and its card has slid in.
	static void BillShown(int frames)
	{
		Until(() => Game.Drawn("Ok") != null, frames);
		StandIn.Frames(40);
	}

	[Fact]
	public void TheBillChargesTreatmentHousingAndAReputationBonusOrTakesReputationWhenTheDiagnosisWasWrong()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Hard);
		Logic().setRandomGamePlay(false);
		WbPet pet = InPen("Gastritis", 1);	// 2 days, 250 $
		WbVet.getInstance().setReputation(0.7f);
		int money = WbVet.getInstance().getMoney();
		Bill(pet);
		// 93 * 1.5 is 139.5, cut to 139 by the int cast.
		int housing = (int)(93 * 1.5f);	// the cat pen's costs per day times PENCOSTS_WEIGHT
		// With reputation 0.7 the factor is 1.2: (250 + 278) * 1.2 = 633.6, so the bonus is
		// (int)105.6 = 105 and the total 633.
		int bonus = (int)((250 + 2 * housing) * 1.2f - (250 + 2 * housing));	// reputation + 0.5 times the sum
		Assert.NotNull(Game.Drawn("Housing (2 x " + housing + " $)"));
		Assert.NotNull(Game.Drawn(bonus + " $"));
		// The additions run before the string is joined, giving "633 $".
		Assert.NotNull(Game.Drawn(250 + 2 * housing + bonus + " $"));
		Assert.NotNull(Game.Drawn(Text("Diag_Result_Gastritis")));
		Game.Click("Ok", 60);
		Assert.Equal(money + 250 + 2 * housing + bonus, WbVet.getInstance().getMoney());
		Assert.Equal(0.73f, WbVet.getInstance().getReputation(), 4);	// REPUTATION_INCREASE 3 %
		Assert.Equal(1, WbPetCounter.getCounter(WbPetType.Cat));

		// The same pet billed again with a wrong diagnosis: no housing line, no money, reputation
		// 0.10 lower and no further healed cat.
		pet.setCorrectDiag(false);
		Bill(pet);
		Assert.NotNull(Game.Drawn(Text("24_BILL_NOT_HEALED")));
		Assert.Null(Game.Drawn("Housing (2 x " + housing + " $)"));
		Game.Click("Ok", 60);
		Assert.Equal(money + 250 + 2 * housing + bonus, WbVet.getInstance().getMoney());
		Assert.Equal(0.63f, WbVet.getInstance().getReputation(), 4);	// REPUTATION_DECREASE -10 %
		Assert.Equal(1, WbPetCounter.getCounter(WbPetType.Cat));
		Game.NoErrors();
	}

	[Fact]
	public void TheFifthHealedCatWinsBronzeWithItsPrizeAndThePopupOpensTheAccountsAtThatTrophy()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Logic().setRandomGamePlay(false);
		WbPet pet = InPen("Gastritis", 1);
		// Three heals now and one from the first bill make four, so only the second bill reaches
		// the fifth healed cat.
		for (int i = 0; i < 3; i++) WbPetCounter.increaseCounter(WbPetType.Cat);
		Bill(pet);
		Game.Click("Ok", 60);
		Assert.Equal(WbPokalType.None, WbPokale.getPokal(WbPetType.Cat));
		int[] costs = pet.getPetCosts();
		// The money expected after the second bill, before the trophy's 500$ is added.
		int money = WbVet.getInstance().getMoney() + costs[0] + costs[1] * costs[2] + costs[3];
		Bill(pet);
		Game.Click("Ok", 60);
		Assert.Equal(WbPokalType.Bronze, WbPokale.getPokal(WbPetType.Cat));
		Assert.Equal(money + 500, WbVet.getInstance().getMoney());
		Assert.NotNull(Game.Drawn(Text("03_08_AWARD_DIAG_POPUP_TEXT")));
		Game.Click("Yes", 200);
		Assert.Equal(WbGuiManager.guiStates.BUCHHALTUNG, Gui());
		Assert.NotNull(Game.Drawn(Text("03_08_AWARD_CAT_BRON_SUBHEAD")));

		money = WbVet.getInstance().getMoney();
		WbPokale.getInstance().setSumPoints(WbMgType.CleanCat, 9999);	// mini-game sums: the clean games together
		// CleanCat's sum alone does not give trophy 7.
		Assert.Equal(WbPokalType.None, WbPokale.getPokal(7));
		WbPokale.getInstance().setSumPoints(WbMgType.CleanDog, 2);
		WbPokale.getInstance().setSumPoints(WbMgType.CleanDog, 2);
		// After CleanDog's sum is added, trophy 7 is bronze.
		Assert.Equal(WbPokalType.Bronze, WbPokale.getPokal(7));
		Assert.Equal(money + 500, WbVet.getInstance().getMoney());	// once, when the sum passes POKAL_BRONZE_CONDITION_CLEAN
		Game.NoErrors();
	}

	[Fact]
	public void TheScenarioNotificationShowsTheMessageItsActionHandsOverAndOkFinishesTheActionOnce()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbActShowMessage message = new WbActShowMessage();
		message.setParameter("HEADER", "03_08_AWARD_MINI_POPUP_HEAD");
		message.setParameter("MESSAGE", "03_08_AWARD_MINI_POPUP_TEXT");
		Logic().addAction(message);
		Until(() => Game.Drawn("Ok") != null, 300);
		StandIn.Frames(40);
		Assert.Equal(WbGuiManager.guiStates.SZENARIO_FINISHED, Gui());
		Assert.NotNull(Game.Drawn(Text("03_08_AWARD_MINI_POPUP_HEAD")));
		Assert.NotNull(Game.Drawn(Text("03_08_AWARD_MINI_POPUP_TEXT")));
		Game.Click("Ok", 120);
		// Ok leaves the queue empty.
		Assert.Empty(Queue());
		Assert.Null(Game.Drawn(Text("03_08_AWARD_MINI_POPUP_TEXT")));
		Game.NoErrors();	// no second finish on the emptied queue
	}

	[Fact]
	public void PopupAndPetWeightActionsKeepTheirTypeInASavedQueue()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Logic().setRandomGamePlay(false);
		for (int i = 0; i < 5; i++) WbPetCounter.increaseCounter(WbPetType.Cat);	// queues the trophy's popup
		Logic().addAction(new WbActShowPopUp("09_HUD_POPUP_KEEPERQUITS_HEADER", "09_HUD_POPUP_KEEPERQUITS_TEXT", WbPopup.characterToShow.KEEPER, WbPopup.itemToShow.NONE));
		Logic().addAction(new WbActSetRandomCustomer());
		WbObjectState saved = Logic().getState();
		int before = Queue().Count;
		// The test expects setState to add the saved actions after those already queued, so the
		// first half and the second half must match type by type.
		Logic().setState(saved);
		Assert.Equal(Queue().Cast<object>().Take(before).Select(a => a.GetType()), Queue().Cast<object>().Skip(before).Select(a => a.GetType()));
		// The trophy popup queued by the five cat heals is among the restored actions with its own
		// type.
		Assert.Contains(Queue().Cast<object>(), a => a is WbActShowPokalPopUp);
		Game.NoErrors();
	}
}
