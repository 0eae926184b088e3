/*
 * Opens the trader from a cat free game, then works its pages only through what was drawn: helpers
 * find a control by style or text in StandIn.Drawn and click, hover or drag at its rect, advancing
 * frames so the GUI can react. After a purchase the tests check money, content availability, pen
 * stock or world objects, and most end with LeaveToHud. OpenTrader must come first, since every
 * lookup reads the latest draw records.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The trader (GUI state HAENDLERMENUE): opened from the HUD's wheel in a free game, its five departments and their purchases.
public class TraderTests
{
	// A free game with the cat (its pen is owned, the others are not), the trader opened from the wheel's first button.
	static void OpenTrader()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Game.Wheel(0, 150);
		Assert.Equal(WbGuiManager.guiStates.HAENDLERMENUE, WbGuiManager.getInstance().getGuiState());
	}

	static DrawRecord Styled(string style)
	{
		// Takes the last matching record, or null when nothing has that style; LeaveToHud relies
		// on the null to tell the start page apart.
		return StandIn.Drawn.LastOrDefault(d => d.Style == style);
	}

	static void ClickStyle(string style, int frames = 150)
	{
		DrawRecord d = Styled(style);
		Assert.True(d != null, "nothing drawn with the style " + style);
		StandIn.Click(d.Rect.center.x, d.Rect.center.y);
		StandIn.Frames(frames);
	}

	// Points at a button (an animal's group: until its small buttons fan out).
	static void Hover(string group)
	{
		DrawRecord d = Styled(group);
		// Aims at the upper third of the button rather than its center.
		StandIn.Move(d.Rect.center.x, d.Rect.y + d.Rect.height / 3);
		StandIn.Frames(20);
	}

	static int Money()
	{
		return WbVet.getInstance().getMoney();
	}

	// Leaves the trader with its break (or, on the start page, back) button: the HUD shows the money left.
	static void LeaveToHud(int money)
	{
		// The start page draws no break button, as the first test asserts, so back is used there
		// instead.
		ClickStyle(Styled("break") != null ? "break" : "back", 150);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		// The expected text is built with getMoneyString so that it matches the HUD's money
		// format.
		Assert.NotNull(Game.Drawn(WbHuDButtonRad.getMoneyString(money)));
		Game.NoErrors();
	}

	[Fact]
	public void StartPageOffersTheFiveDepartmentsAndBackLeaves()
	{
		OpenTrader();
		Assert.NotNull(Game.Drawn("The trader"));
		Assert.NotNull(StandIn.Drawn.FirstOrDefault(d => d.Text.StartsWith("Welcome! What can I do for you today?")));
		Assert.NotNull(Game.Drawn("Account: " + WbHuDButtonRad.getMoneyString(Money())));
		foreach (string department in new[] { "keeper", "toys", "feed", "instruments", "books" })
			Assert.NotNull(Styled(department));
		Assert.NotNull(Styled("dealer"));
		Assert.Null(Styled("break"));
		LeaveToHud(Money());
	}

	[Fact]
	public void FoodBagsDraggedIntoTheCartAreBoughtIntoThePensStock()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("feed");
		Hover("cat");
		Hover("star2");
		Assert.NotNull(Game.Drawn("10$"));	// the price of medium cat feed
		ClickStyle("star2");
		Assert.NotNull(Game.Drawn("Buy feed"));
		// Two bags at 10 each give the cart total of 20 checked next.
		for (int i = 0; i < 2; i++) DragBagIntoCart("shelfBag_medium");
		Assert.NotNull(Game.Drawn("Total: 20 $"));
		Game.Click("Buy", 40);
		Game.Click("Yes", 40);
		Assert.Equal(money - 20, Money());
		// The bought bags land in the cat pen's stock as two medium feeds.
		Assert.Equal(2, WbPen.getNrOfFeed(WbPetType.Cat, WbFeedType.Medium));
		// The cart is empty again after the purchase.
		Assert.NotNull(Game.Drawn("Total: 0 $"));
		ClickStyle("back");
		Assert.NotNull(Game.Drawn("Feed"));
		LeaveToHud(money - 20);
	}

	[Fact]
	public void ABoughtToyIsPlacedInItsPen()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("toys");
		ClickStyle("ballOfWool", 40);
		Game.Click("Yes", 40);
		// The ball of wool costs 100.
		Assert.Equal(money - 100, Money());
		// A bought toy is both marked Bought and switched on in the cat's pen.
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability());
		Assert.True(WbGameObjectManager.getGameObject("pen_cat/Obj_Cat_Toy_Ballofwool").gameObject.active);
		Assert.NotNull(Styled("tick"));
		LeaveToHud(money - 100);
	}

	[Fact]
	public void AnInstrumentChosenOnTheRailIsBoughtAndOwned()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("instruments");
		Assert.NotNull(Game.Drawn("Magnifying glass: look closely at skin and fur."));
		for (int i = 0; i < 4; i++) ClickStyle("arrowLeft", 20);	// past the gloves, stethoscope and x-ray
		StandIn.Frames(40);
		// The focus is judged by the last drawn style that starts with small_.
		Assert.Equal("small_thermometer", StandIn.Drawn.Last(d => d.Style.StartsWith("small_")).Style);	// the focused one
		Assert.NotNull(Game.Drawn("Thermometer: take the temperature."));
		Assert.NotNull(Game.Drawn("250$"));
		// The first record with the text Buy is taken as the basic instrument's button, since
		// another Buy is still drawn after the purchase.
		DrawRecord basic = StandIn.Drawn.First(d => d.Text == "Buy");
		StandIn.Click(basic.Rect.center.x, basic.Rect.center.y); StandIn.Frames(40);
		Game.Click("Yes", 40);
		Assert.Equal(money - 250, Money());
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("clinic_tools/Obj_Scl_Tools_Thermometer").getAvailability());
		Assert.True(WbGameObjectManager.getGameObject("clinic_tools/Obj_Scl_Tools_Thermometer").gameObject.active);
		// The owned basic thermometer is drawn in its own style next to a tick.
		Assert.NotNull(Styled("basicOwned_thermometer"));
		Assert.NotNull(Styled("tick"));
		Assert.NotNull(Game.Drawn("Buy"));	// the premium one is offered now
		LeaveToHud(money - 250);
	}

	[Fact]
	public void ABoughtBookIsCountedOnTheBookshelf()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("books");
		Hover("dog");
		ClickStyle("book3", 40);
		Game.Click("Yes", 40);
		Assert.Equal(money - 150, Money());
		// Book styles count from one while the counter and content names count from zero: book3
		// maps to index 2 and BookDog_2.
		Assert.True(WbBookshelf.buyedBooksCounter[(int)WbPetType.Dog, 2]);
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("BookDog_2").getAvailability());
		LeaveToHud(money - 150);
	}

	[Fact]
	public void AHiredKeeperArrivesInTheWorld()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("keeper");
		Assert.NotNull(Game.Drawn(WbHuDButtonRad.getMoneyString(150)));	// the daily wage
		Game.Click("Hire", 40);
		Game.Click("Yes", 40);
		Assert.Equal(money - 150, Money());
		// Hiring creates the keeper's instance and makes its object active in the world.
		Assert.NotNull(WbKeeper.getInstance());
		Assert.True(WbKeeper.getInstance().gameObject.active);
		Assert.NotNull(Styled("tick"));
		LeaveToHud(money - 150);
	}

	// Drags one bag from the shelf into the cart.
	static void DragBagIntoCart(string bagStyle)
	{
		// Both rects come from the last draw, so the shelf and the cart must be on screen.
		Rect bag = Styled(bagStyle).Rect, cart = Styled("cartFront").Rect;
		// The button is held for two frames before moving, so the press registers on the bag.
		StandIn.Move(bag.center.x, bag.center.y); StandIn.Press("Mouse0"); StandIn.Frames(2);
		StandIn.Move(cart.center.x, cart.center.y); StandIn.Frames(2);
		StandIn.Release("Mouse0"); StandIn.Frames(30);
	}

	[Fact]
	public void WithoutEnoughMoneyNothingIsBought()
	{
		OpenTrader();
		// 50 is below the ball of wool's price of 100, so the toy shows a cross.
		WbVet.getInstance().setMoney(50);
		ClickStyle("toys");
		Assert.NotNull(Styled("cross"));	// the ball of wool costs 100
		ClickStyle("ballOfWool", 40);
		// No confirmation pops up, and the content reports NoMoney.
		Assert.False(WbGuiManager.getInstance().isPopUpShown());
		Assert.Equal(WbContentAvailability.NoMoney, WbContentProvider.getContentData("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability());

		ClickStyle("back");
		ClickStyle("feed");
		Hover("cat");
		ClickStyle("star3");	// premium cat feed: 20 a bag
		// At 20 a bag with 50 money, two bags make 40 and a third would make 60, so it is not
		// added.
		for (int i = 0; i < 3; i++) DragBagIntoCart("shelfBag_premium");
		Assert.NotNull(Game.Drawn("Total: 40 $"));	// the third bag did not fit the money
		Assert.NotNull(Styled("cross"));
		Game.Click("Buy", 40);
		Game.Click("Yes", 40);
		// 50 minus 40 leaves 10.
		Assert.Equal(10, Money());
		Assert.Equal(2, WbPen.getNrOfFeed(WbPetType.Cat, WbFeedType.Premium));
		Game.NoErrors();
	}

	[Fact]
	public void WhatNeedsAMissingPenStaysDisabled()
	{
		// The dog has no pen in this game, so dog goods are disabled.
		OpenTrader();
		ClickStyle("feed");
		Assert.NotNull(Styled("dogDisabled"));
		Hover("dogDisabled");
		Assert.Null(Styled("star1"));	// no qualities to choose
		Assert.Null(Styled("dogFocused"));

		ClickStyle("back");
		ClickStyle("toys");
		ClickStyle("ball", 40);	// the dog's ball
		Assert.False(WbGuiManager.getInstance().isPopUpShown());
		// Without the pen, the dog's ball is NotAvailable and no popup opens.
		Assert.Equal(WbContentAvailability.NotAvailable, WbContentProvider.getContentData("pen_dog/Obj_Dog_Toy_Ball").getAvailability());
		Game.NoErrors();
	}

	[Fact]
	public void AnsweringNoBuysNothing()
	{
		OpenTrader();
		int money = Money();
		ClickStyle("books");
		Hover("cat");
		// Style book2 maps to BookCat_1 and counter index 1.
		ClickStyle("book2", 40);
		Assert.True(WbGuiManager.getInstance().isPopUpShown());
		Game.Click("No", 40);
		Assert.Equal(money, Money());
		// Answering No leaves the book Available and uncounted.
		Assert.Equal(WbContentAvailability.Available, WbContentProvider.getContentData("BookCat_1").getAvailability());
		Assert.False(WbBookshelf.buyedBooksCounter[(int)WbPetType.Cat, 1]);
		LeaveToHud(money);
	}
}
