using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The diagnosis of a delivered pet: WbActCreatePet in the game logic's queue, the start screen, the instrument ring,
// probing hotspots, the overview of six ailments, the end screen and the result on the pet.
public class DiagnosisTests
{
	// A free game from the player's start; a pet of this type is delivered through the game logic (as a customer's
	// job queues it, or as a scenario does with a given ailment) and its start screen is up.
	static WbPet Deliver(WbPetType type, WbServerity serverity, string ailment = null)
	{
		// The game starts fresh on each call, so a second Deliver in one test gives a new world
		// with one pet in it.
		Game.StartFreeGame(type, serverity);
		WbActCreatePet act = new WbActCreatePet(type);
		// Only a given ailment sets these three parameters; without one the action is queued bare,
		// as a customer's job queues it.
		if (ailment != null)
			foreach (string[] kv in new[] { new[] { "SET_OWN_VALUES", "False" }, new[] { "PET_ID", "p1" }, new[] { "PET_AILMENT", ailment } })
				act.setParameter(kv[0], kv[1]);
		WbGameLogicManager.getInstance().addAction(act);
		// These frames let the game logic run the action and bring up the start screen.
		StandIn.Frames(100);
		// Single throws when the list holds no pet or more than one, so exactly one pet must exist
		// after delivery.
		return WbPet.petList.Values.Single();
	}

	/// <summary>
	/// Reads a private instance field by reflection; a misspelt name gives null from GetField and
	/// then a NullReferenceException.
	/// </summary>
	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
	/// <summary>
	/// Usable only while the diagnosis runs, because Diagnose_Logic is gone once it ends.
	/// </summary>
	static object Logic(string name) { return Field(GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic)), name); }
	static IList Queue() { return (IList)Field(WbGameLogicManager.getInstance(), "actionList"); }
	/// <summary>
	/// The finding text for a key is looked up through the ailment's resultTagID, not by the key
	/// itself.
	/// </summary>
	static string Text(WbPetType type, string ailment, string key) { return WbTextProvider.getText(WbAilmentProvider.getStringContent(type, ailment, key, "resultTagID")); }

	// Pushes the stick to this angle (clockwise from the right, where ring button 1 is) and takes the instrument with B.
	static void Take(float degrees)
	{
		// The stick's y is negated so angles run clockwise: 90 degrees gives (0, -1), straight
		// down.
		float a = degrees * Mathf.Deg2Rad;
		StandIn.Stick(Mathf.Cos(a), -Mathf.Sin(a)); StandIn.Frames(30);
		// The stick goes back to the centre after B, so the next Take starts from rest.
		StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B"); StandIn.Stick(0, 0); StandIn.Frames(40);
	}

	// Points at the hotspot's collider and holds B for more than the 2 s a finding takes.
	static void Probe(string spot)
	{
		// WorldToScreenPoint counts y from the bottom, while the pointer counts it from the top,
		// hence Screen.height - p.y.
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(spot).collider.bounds.center);
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(3);
		StandIn.Press("B"); StandIn.Frames(70); StandIn.Release("B"); StandIn.Frames(30);
	}

	// Rests the pointer on the small overview until it opens, then points at the ailment's name and presses.
	static void Choose(string ailment)
	{
		// (60, 80) is where the small overview sits; resting there opens it.
		StandIn.Move(60, 80); StandIn.Frames(60);
		DrawRecord d = Game.Drawn(WbTextProvider.getText(ailment));
		StandIn.Move(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2); StandIn.Frames(5);
		Game.Click(d.Text, 200);
	}

	[Fact]
	public void ADeliveredPetIsExaminedHealedAndGetsItsDaysAndCosts()
	{
		WbPet pet = Deliver(WbPetType.Cat, WbServerity.Easy);
		string name = WbTextProvider.getText(pet.getNameId()), ailment = pet.getAilmentId();
		Assert.NotNull(Game.Drawn("Age: " + pet.getAge() + " months"));
		Game.Click("Treat", 200);
		Take(2 * WbDiagnoseGui.AngleStep);	// the stethoscope: third of the three instruments a free game starts with
		Probe("bauch");
		Assert.NotNull(Game.Drawn(Text(WbPetType.Cat, ailment, "Stet_Belly")));
		Choose(ailment);
		Assert.NotNull(Game.Drawn("Therapy: " + name));
		Assert.NotNull(Game.Drawn(WbTextProvider.getText(WbAilmentProvider.getStringContent(WbPetType.Cat, ailment, "diagnosisTextID"))));
		int days = WbAilmentProvider.getIntContent(WbPetType.Cat, ailment, "clinicDays");
		int price = WbAilmentProvider.getIntContent(WbPetType.Cat, ailment, "price");
		Game.Click("Next", 300);
		// 1 marks a correct diagnosis; the failing tests expect 2.
		Assert.Equal(1, pet.isDiagCorrect());
		// No clinic days in the data shows as -1 days to stay.
		Assert.Equal(days == 0 ? -1 : days, pet.getDaysToStay());
		Assert.Equal(price, pet.getPetCosts()[0]);
		Assert.Null(GameObject.Find("Diagnose_Logic"));
		Assert.Null(GameObject.Find("pfoten"));	// no hotspot stays on the pet for the next diagnosis
		Assert.Contains(Queue().Cast<object>(), a => a is WbActShowDialog);
		Game.NoErrors();
	}

	[Fact]
	public void AWrongChoiceUsesARetryAndTheLastOneFails()
	{
		WbPet pet = Deliver(WbPetType.Dog, WbServerity.Hard);	// DIAGNOSE_TRIALS: 2
		Game.Click("Treat", 200);
		// Any listed ailment except the true one.
		Choose(((string[])Logic("ailmentsID")).First(a => a != pet.getAilmentId()));
		Assert.NotNull(Game.Drawn("That was not it. Try again?"));
		Game.Click("Yes", 80);
		// The retry keeps the true ailment among the six.
		Assert.Contains(pet.getAilmentId(), (string[])Logic("ailmentsID"));
		Choose(((string[])Logic("ailmentsID")).First(a => a != pet.getAilmentId()));
		StandIn.Frames(100);
		// No retry prompt the second time: both trials are used up.
		Assert.Null(Game.Drawn("That was not it. Try again?"));
		Assert.Equal(2, pet.isDiagCorrect());
		Assert.Contains(Queue().Cast<object>(), a => a is WbActShowBillScreen);
		Assert.Contains(Queue().Cast<object>(), a => a is WbActPickUpPet);
		Game.NoErrors();
	}

	[Fact]
	public void OnlyOwnedInstrumentsAreInTheRing()
	{
		Deliver(WbPetType.Cat, WbServerity.Easy);
		Game.Click("Treat", 200);
		// The fifteen instrument names; the first three (Glass, Glove, Stet) are the ones a free
		// game starts with.
		string[] all = "Glass Glove Stet Xray Thermo Scale Micro Oto Blood Petri Sonic IR Hoof Endo MOD".Split(' ').Select(i => WbTextProvider.getText("Diag_" + i)).ToArray();
		HashSet<string> taken = new HashSet<string>();
		for (int i = 0; i < 8; i++)
		{
			Take(i * 45);	// all around the ring
			taken.UnionWith(StandIn.Drawn.Select(d => d.Text).Intersect(all));
		}
		// Sorted on both sides, so the order in which the ring showed them does not matter.
		Assert.Equal(new[] { all[0], all[1], all[2] }.OrderBy(t => t), taken.OrderBy(t => t));
		Game.NoErrors();
	}

	[Fact]
	public void AnInstrumentOnASpotMovesTheBarsAsTheAilmentDataSays()
	{
		WbPet pet = Deliver(WbPetType.Pig, WbServerity.Easy, "Gastritis");
		Game.Click("How to examine", 120);
		Game.Click("Next", 120);
		Game.Click("Start", 200);
		Take(WbDiagnoseGui.AngleStep);	// the rubber gloves
		Probe("bauch");
		Assert.NotNull(Game.Drawn(Text(WbPetType.Pig, "Gastritis", "Glove_Belly")));
		string[] ids = (string[])Logic("ailmentsID");
		// Cloned because Logic returns the live array; without the copy the check below would
		// compare the array with itself.
		float[] values = (float[])((float[])Logic("ailmentsValues")).Clone();
		for (int i = 0; i < 6; i++)
			Assert.Equal(WbAilmentProvider.getIntContent(WbPetType.Pig, "Gastritis", "Glove_Belly", ids[i]) == 1 ? 0.55f : 0.5f, values[i], 3);
		Probe("ruecken");	// no finding there: the bars stay
		Probe("bauch");		// a spot counts once per instrument
		Assert.Equal(values, (float[])Logic("ailmentsValues"));
		Assert.NotNull(Game.Drawn(Text(WbPetType.Pig, "Gastritis", "Glove_Back")));
		Game.NoErrors();
	}

	[Fact]
	public void RefusingThePatientOrStoppingTheExamination()
	{
		WbPet pet = Deliver(WbPetType.Cat, WbServerity.Easy);
		Game.Click("Refuse", 100);
		// Unity's == treats a destroyed object as null, which Assert.Null would not see.
		Assert.True(pet == null);	// sent away: no bill, only the abort dialog
		Assert.DoesNotContain(Queue().Cast<object>(), a => a is WbActShowBillScreen);
		Assert.Contains(Queue().Cast<object>(), a => a is WbActShowDialog);

		pet = Deliver(WbPetType.Cat, WbServerity.Easy);
		Game.Click("Treat", 200);
		// Minus asks to stop the examination; Yes ends it as a failed diagnosis that is still
		// billed.
		StandIn.Press("Minus"); StandIn.Frames(1); StandIn.Release("Minus"); StandIn.Frames(60);
		Game.Click("Yes", 200);
		Assert.Equal(2, pet.isDiagCorrect());
		Assert.Contains(Queue().Cast<object>(), a => a is WbActShowBillScreen);
		Game.NoErrors();
	}

	[Fact]
	public void TheOverviewHoldsTheTrueAilmentOnceEvenWithTooFewOthers()
	{
		Game.StartToMainMenu();
		// The third argument is the true ailment, which is always placed among the results.
		string[] six = WbAilmentProvider.getRandomAilment(WbPetType.Cat, 6, "Frac");	// the fallback ailment is no listed one
		Assert.Single(six, "Frac");
		Assert.Equal(6, six.Distinct().Count());
		string[] eight = WbAilmentProvider.getRandomAilment(WbPetType.Cat, 8, "Cold");	// more places than cat ailments
		Assert.Single(eight, "Cold");
		// Eight places give only six distinct names, because there are no more cat ailments to
		// fill them.
		Assert.Equal(6, eight.Distinct().Count());
	}
}
