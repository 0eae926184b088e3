/// <summary>
/// States of a minigame, run through in this order by WbMgMaster.executeAction
/// </summary>
public enum MgStates
{
	Initializing,
	Instruction,
	Preparation,
	Running,
	EndParticle,
	Reporting,
	Termination,
	Finish
}
