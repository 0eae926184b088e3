/*
 * Holds per-button settings for the ring menu; the action counts as available unless it names
 * content that has not been bought.
 */
using UnityEngine;


public class WbRingmenuButton : WbBaseBehaviour {
     public GUIStyle buttonStyle;
     public string actionPrefabPath;
     public WbGuiManager.guiStates stateToLoad;
     public bool isFeedMg;
     public string dependsOnContent = "";

     public bool isActionAvailable() {
         if (dependsOnContent == "") {
             return true;
         } else {
             return WbContentProvider.getContentData(dependsOnContent).getAvailability() == WbContentAvailability.Bought;
         }
     }

}
