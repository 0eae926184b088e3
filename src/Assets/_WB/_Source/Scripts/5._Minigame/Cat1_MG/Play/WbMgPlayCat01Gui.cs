using UnityEngine;

/// <summary>
/// GUI für MiniSpiel#2 Hot Spot (Taptap). 
/// </summary>

public class WbMgPlayCat01Gui : WbMgGuiMaster
{
    /// <summary>
    /// Zeichnet die Elemente des GUI.
    /// </summary>
    public override void renderMe()
    {
        // Only the base elements are drawn; this minigame adds nothing of its own.
        base.renderMe();
    }
}
