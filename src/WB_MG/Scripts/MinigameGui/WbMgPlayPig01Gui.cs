/*
 * Draws a row of empty oak slots, then overlays one filled oak icon per eaten oak, on top of the
 * base GUI while fading, playing or paused. The count comes from setOaksEaten, and Start must run
 * first so oakRect has its y and size.
 */
using UnityEngine;

/**
 * Stores the GUI for the minigame.
 */
public class WbMgPlayPig01Gui : WbMgGuiMaster {
  // GUI assets, 
  // - use inspector to change GUIs per object/scene.
  public GUIStyle oakBg;
  public GUIStyle oak;
  private int oaksEaten;

  private Rect oakRect;
  private int nrOfOaks = 2; 
  public float distanceBetweenOaks = 55f;

  public override void Start() {
    base.Start();
    oakRect = new Rect(0, 50, 50, 50);
  }

  public override void renderMe() {
    base.renderMe();
    switch(guiState){
      case WbMgGuiState.FADE_IN:
      case WbMgGuiState.GAME:
      case WbMgGuiState.PAUSEMENU:
      case WbMgGuiState.FADE_OUT:
        GUI.BeginGroup(topGroupRect);
        // Both rows restart from the same x, so filled icons sit exactly over the slots; with a
        // stretch factor of 1.1, x is 30, then 85.
        oakRect.x = 33f/WbGuiManager.getInstance().aspectRatioStretchFactor;
        for (int i = 0; i<nrOfOaks; i++){
          GUI.Label(oakRect, "", oakBg);
          oakRect.x += distanceBetweenOaks;
        }

        oakRect.x = 33f/WbGuiManager.getInstance().aspectRatioStretchFactor;
        for (int i = 0; i<oaksEaten; i++){
          GUI.Label(oakRect, "", oak);
          oakRect.x += distanceBetweenOaks;
        }
        GUI.EndGroup();
      break;
    }
  } // render

  /// <summary>
  /// Takes effect on the next renderMe call.
  /// </summary>
  public void setOaksEaten(int oaksEaten) {
    this.oaksEaten = oaksEaten;
  }
} // end class
