using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScenarioExplore13
{
	readonly ITestOutputHelper output;
	public ScenarioExplore13(ITestOutputHelper o) { output = o; }

	[Fact]
	public void LoadAll()
	{
		for (int n = 0; n < 9; n++)
		{
			Game.StartToMainMenu();
			WbGameManager.getInstance().loadScenario(n, WbServerity.Medium);
			for (int i = 0; i < 600 && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.SZENARIO_FINISHED; i++) StandIn.Frames(1);
			StandIn.Frames(60);
			output.WriteLine("gui " + WbGuiManager.getInstance().getGuiState() + " " + string.Join("|", StandIn.Drawn.Where(d => d.Text != "").Select(d => d.Text)) + string.Join("\n", StandIn.Errors.Take(2)));
			Game.Click("Ok", 200);
			WbMission m = WbCampaign.getInstance().getCurrentMission();
			output.WriteLine(n + " gui " + WbGuiManager.getInstance().getGuiState() + " sub " + m.getCurrentSubmissionNr() + "/" + m.getNrOfSubmissions() + " money " + WbVet.getInstance().getMoney() + " pets " + WbPet.petList.Count + " errors " + StandIn.Errors.Count);
			StandIn.Frames(1800);
			output.WriteLine("   later gui " + WbGuiManager.getInstance().getGuiState() + " sub " + m.getCurrentSubmissionNr() + " done " + m.isMissionDone() + " time " + WbTimeSystem.getInstance().getTime() + " errors " + StandIn.Errors.Count);
			foreach (string e in StandIn.Errors.Take(2)) output.WriteLine(e);
		}
		Assert.Fail("show");
	}
}
