/*
 * Tests the build menu in a fresh free cat game on Medium. Open starts the game and enters the
 * menu through the HUD wheel. Tap clicks the centre of the latest record with a style, and Buy
 * taps an item and answers the yes/no popup. Mark reads the overlay drawn over an item, and Placed
 * checks whether the content's object is active in the world. Money checks start from 7.500$: each
 * purchase takes its price off, and a refused or declined one leaves the sum as it was. Each test
 * ends with Game.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The build menu (GUI state BAUMENUE, scene 04_baumenu) reached from the HUD's button wheel in a free cat game (7.500$, cat pen A owned):
// its pen, garden and room cards, buying with yes/no, the world objects it places and replaces, the way back.
public class BuildMenuTests
{
	static void Open()
	{
		// Open starts the game itself, so it must be the first call of each test.
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Game.Wheel(2);
		// Fails at once if the wheel button clicked did not lead to the build menu.
		Assert.Equal(WbGuiManager.guiStates.BAUMENUE, WbGuiManager.getInstance().getGuiState());
	}

	// Clicks the middle of the last record drawn with this style (the scene names button and icon styles).
	static void Tap(string style, int frames = 60)
	{
		// Last throws when nothing was drawn with the style, so a missing button fails the test
		// instead of clicking at (0, 0).
		Rect r = StandIn.Drawn.Last(d => d.Style == style).Rect;
		StandIn.Click(r.center.x, r.center.y);
		StandIn.Frames(frames);
	}

	static void Buy(string icon, string answer = "Yes")
	{
		// The 40 frames let the popup come up before Game.Click looks for the answer.
		Tap(icon, 40);
		Game.Click(answer, 60);
	}

	// The style of what lies over the icon's button: bought (tick), noMoney (cross), notAvailable (grey layer), "" (to buy).
	static string Mark(string icon)
	{
		Rect r = StandIn.Drawn.Last(d => d.Style == icon).Rect;
		// Only overlays whose centre lies inside the item's rect count, so an item at (100, 200,
		// 80, 80) takes a tick at (150, 250, 20, 20), centre (160, 260). When several overlap, the
		// one drawn last wins.
		DrawRecord over = StandIn.Drawn.LastOrDefault(d => (d.Style == "bought" || d.Style == "noMoney" || d.Style == "notAvailable") && r.Contains(d.Rect.center));
		return over == null ? "" : over.Style;
	}

	/// <summary>
	/// Content is named by folder and object, as "pen_cat/Obj_Pen_Cat_A"; an object that is present
	/// but inactive counts as not placed.
	/// </summary>
	static bool Placed(string content) { return WbGameObjectManager.getGameObject(content).gameObject.active; }
	static int Money() { return WbVet.getInstance().getMoney(); }

	[Fact]
	public void PenBBoughtOnThePenCardReplacesPenAInTheWorld()
	{
		Open();
		Tap("catButton");
		Assert.NotNull(Game.Drawn("Cat pen"));
		Assert.Equal("bought", Mark("Obj_Pen_Cat_A"));
		Assert.Equal("notAvailable", Mark("Obj_Pen_Cat_B_Ext_Climbingtree"));
		Rect b = StandIn.Drawn.Last(d => d.Style == "Obj_Pen_Cat_B").Rect;
		// Two frames with the pointer over pen B give it focus, which shows its price.
		StandIn.Move(b.center.x, b.center.y); StandIn.Frames(2);
		Assert.NotNull(Game.Drawn("2.500$"));	// the price shows on the focused object
		Buy("Obj_Pen_Cat_B");
		// 7.500$ less pen B's 2.500$.
		Assert.Equal(5000, Money());
		Assert.True(Placed("pen_cat/Obj_Pen_Cat_B"));
		Assert.False(Placed("pen_cat/Obj_Pen_Cat_A"));
		Assert.NotNull(GameObject.Find("Obj_Pen_Cat_B_Object"));
		Assert.Null(GameObject.Find("Obj_Pen_Cat_A_Object"));
		// After the purchase the cat pen's lookup gives pen B's object.
		Assert.Equal(WbPen.getPen(WbPenType.CatPen), WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_B"));
		Assert.Equal("bought", Mark("Obj_Pen_Cat_B"));
		Assert.Equal("", Mark("Obj_Pen_Cat_B_Ext_Climbingtree"));	// its extension can be bought now
		Game.NoErrors();
	}

	[Fact]
	public void PenExtensionWaitsForItsPenAndIsPlacedInItOnceBought()
	{
		Open();
		Tap("dogButton");
		Assert.Equal("notAvailable", Mark("Obj_Pen_Dog_A_Ext_Bone"));
		Tap("Obj_Pen_Dog_A_Ext_Bone", 40);
		// An item marked notAvailable opens no popup when tapped.
		Assert.False(WbGuiManager.getInstance().isPopUpShown());
		Buy("Obj_Pen_Dog_A");
		Assert.Equal("", Mark("Obj_Pen_Dog_A_Ext_Bone"));
		Buy("Obj_Pen_Dog_A_Ext_Bone");
		Assert.Equal(7500 - 1000 - 300, Money());
		Assert.True(Placed("pen_dog/Obj_Pen_Dog_A_Ext_Bone"));
		Assert.Equal("bought", Mark("Obj_Pen_Dog_A_Ext_Bone"));
		Assert.Equal("notAvailable", Mark("Obj_Pen_Dog_B_Ext_Ball"));
		Game.NoErrors();
	}

	[Fact]
	public void ReceptionCardOfTheHousePageFurnishesTheRoom()
	{
		Open();
		Tap("hausButton");
		Assert.NotNull(Game.Drawn("Buildings"));
		Game.Click("Reception", 60);
		Assert.False(Placed("house_reception/Obj_Rec_Armchairs_A"));
		Buy("Obj_Rec_Armchairs_A");
		// 7.500$ less 400$ for the armchairs.
		Assert.Equal(7100, Money());
		Assert.True(Placed("house_reception/Obj_Rec_Armchairs_A"));
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("house_reception/Obj_Rec_Armchairs_A").getAvailability());
		Assert.Equal("bought", Mark("Obj_Rec_Armchairs_A"));
		Game.NoErrors();
	}

	[Fact]
	public void BackLeadsFromACardToItsPageAndOutToTheHudAndBreakLeavesAtOnce()
	{
		Open();
		Tap("hausButton");
		Game.Click("Kitchen", 60);
		Assert.NotNull(Game.Drawn("Kitchen"));
		Tap("backButton");
		Assert.NotNull(Game.Drawn("Buildings"));
		Tap("backButton");
		Assert.NotNull(Game.Drawn("Build"));
		Tap("gartenButton");
		Assert.NotNull(Game.Drawn("Garden"));
		Tap("backButton");
		Assert.NotNull(Game.Drawn("Build"));
		// Leaving the menu gets more frames than a page change before the state is checked.
		Tap("backButton", 90);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Game.Wheel(2);
		Tap("pigButton");
		// Break leaves straight from a card to the HUD, without stepping back through its page.
		Tap("breakButton", 90);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Game.NoErrors();
	}

	[Fact]
	public void PurchaseWithoutEnoughMoneyIsRefusedAndTheClinicsFurnitureWaitsForTheClinic()
	{
		Open();
		Tap("hausButton");
		Game.Click("Horse clinic", 60);
		Assert.Equal("noMoney", Mark("Obj_Out_House_Clinic"));	// 8.000$
		Assert.Equal("notAvailable", Mark("Obj_Bcl_Sink_A"));
		Tap("Obj_Out_House_Clinic", 40);
		// A tapped item marked noMoney opens no popup and so costs nothing.
		Assert.False(WbGuiManager.getInstance().isPopUpShown());
		Assert.Equal(7500, Money());
		Assert.False(Placed("house/Obj_Out_House_Clinic"));
		WbVet.getInstance().setMoney(9000);
		// Two frames let the marks follow the new money before the next tap.
		StandIn.Frames(2);
		Buy("Obj_Out_House_Clinic");
		// 9.000$ less the clinic's 8.000$ leaves 1.000$, below the operating table's 1.500$.
		Assert.Equal(1000, Money());
		Assert.True(Placed("house/Obj_Out_House_Clinic"));
		Assert.Equal("", Mark("Obj_Bcl_Sink_A"));
		Assert.Equal("noMoney", Mark("Obj_Bcl_Operatingtable_B"));	// 1.500$
		Game.NoErrors();
	}

	[Fact]
	public void NoInThePopupBuysNothing()
	{
		Open();
		Tap("gartenButton");
		Buy("Obj_Ter_Fountain_A", "No");
		Assert.Equal(7500, Money());
		Assert.False(Placed("house_terrace/Obj_Ter_Fountain_A"));
		// After No the fountain is still offered for sale.
		Assert.Equal("", Mark("Obj_Ter_Fountain_A"));
		Game.NoErrors();
	}

	[Fact]
	public void VetWhoWalkedIntoANewPenBeforeItsModelLoadedIsMovedToHerRespawnPoint()
	{
		Open();
		Tap("rabbitButton");
		Tap("Obj_Pen_Rabbit_A", 40);
		// Zero frames after Yes, so the loop below can stop on the first frame the pen is active,
		// before its scene arrives.
		Game.Click("Yes", 0);
		// At most 100 single frames; the assertion after the loop fails if the pen never became
		// active.
		for (int i = 0; i < 100 && !Placed("pen_rabbit/Obj_Pen_Rabbit_A"); i++) StandIn.Frames(1);
		Assert.Null(GameObject.Find("Obj_Pen_Rabbit_A_Object"));	// the pen's scene comes a few frames later
		// Puts the vet 200 units off the pen's position in x and z while the pen's scene is still
		// missing.
		WbVet.getInstance().transform.position = WbGameObjectManager.getGameObject("pen_rabbit/Obj_Pen_Rabbit_A").transform.position + new Vector3(200, 0, 200);
		StandIn.Frames(60);
		Assert.NotNull(GameObject.Find("Obj_Pen_Rabbit_A_Object"));
		// Once the scene has come, the vet is expected at her respawn point.
		Assert.Equal(WbVet.getInstance().respawnPoint, WbVet.getInstance().transform.position);
		Game.NoErrors();
	}
}
