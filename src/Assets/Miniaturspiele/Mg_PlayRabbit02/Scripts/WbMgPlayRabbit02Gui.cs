//
// Gui related code for MgPlayRabbit02
//
// ================================================================================

using UnityEngine;

public class WbMgPlayRabbit02Gui : WbMgGuiMaster
{
    /// <summary>
    /// Uses the inherited WbMgGuiMaster rendering with nothing added.
    /// </summary>
    public override void renderMe()
    {

        base.renderMe();
    }

}
