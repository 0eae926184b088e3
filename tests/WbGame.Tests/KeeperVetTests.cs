using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class KeeperVetTests
{
	readonly ITestOutputHelper o;
	public KeeperVetTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		WbContentProvider.buyContent("human_keeper/Obj_Human_Keeper");
		WbContentProvider.buyContent("FeedNormal_Cat");
		WbContentProvider.buyContent("FeedPremium_Cat");
		WbKeeper k = WbKeeper.getInstance();
		WbTimeSystem t = WbTimeSystem.getInstance();
		WbGameLogicManager.getInstance().setRandomGamePlay(false);
		StandIn.Frames(300);
		t.setStartHour(17);
		System.Action<int> log = (i) => o.WriteLine(i + " " + t.getTime() + " " + k.getTask() + " sleeping=" + k.isSleeping() + " " + k.transform.position + " vis=" + k.obj.renderer.enabled + " money=" + WbVet.getInstance().getMoney() + " fired=" + k.isFired() + " avail=" + WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() + " inst=" + (WbKeeper.getInstance() != null) + " active=" + k.gameObject.active + " gui=" + WbGuiManager.getInstance().getGuiState() + " popup=" + WbGuiManager.getInstance().isPopUpShown());
		for (int i = 0; i < 20; i++) { StandIn.Frames(300); log(i); }
		t.setStartHour(31);
		for (int i = 0; i < 20; i++) { StandIn.Frames(300); log(i); }
		t.setStartHour(17);
		WbVet.getInstance().setMoney(100);
		for (int i = 0; i < 10; i++) { StandIn.Frames(300); log(i); }
		t.setStartHour(31);
		for (int i = 0; i < 20; i++) { StandIn.Frames(300); log(i); if (WbGuiManager.getInstance().isPopUpShown()) { o.WriteLine(string.Join(" | ", StandIn.Drawn.Select(d => d.Text).Where(x => x != ""))); Game.Click("OK"); } }
		o.WriteLine(string.Join("\n", StandIn.Errors));
	}
}
