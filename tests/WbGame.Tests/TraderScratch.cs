using System.Linq;
using UnityEngine;
using Xunit;
public class TraderScratch
{
	static DrawRecord Styled(string s) { return StandIn.Drawn.LastOrDefault(d => d.Style == s); }
	static void ClickStyle(string style, int frames = 150) { DrawRecord d = Styled(style); StandIn.Click(d.Rect.center.x, d.Rect.center.y); StandIn.Frames(frames); }
	static void Open() { StandIn.Move(68, 435); StandIn.Frames(60); DrawRecord shop = StandIn.Drawn.First(d => d.Kind == "Draw" && d.Text == "" && d.Rect.x < 165); StandIn.Click(shop.Rect.center.x, shop.Rect.center.y); StandIn.Frames(150); }
	[Fact]
	public void StaleFocus()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		Open();
		ClickStyle("feed");
		DrawRecord c = Styled("cat"); StandIn.Move(c.Rect.center.x, c.Rect.y + 30); StandIn.Frames(20);
		ClickStyle("star1");
		ClickStyle("break");
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Open();
		ClickStyle("feed");
		c = Styled("cat"); StandIn.Move(c.Rect.center.x, c.Rect.y + 30); StandIn.Frames(20);
		Assert.NotNull(Styled("star1"));
	}
}
