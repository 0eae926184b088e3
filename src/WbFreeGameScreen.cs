using System;
using UnityEngine;

public class WbFreeGameScreen : WbMainMenuScreen {
    private Rect rosaCardRect;
    private Rect textRect;

    private String infoTextString;

    public GUIStyle textStyle;
    public GUIStyle catStyle;
    public GUIStyle foalStyle;
    public GUIStyle rabbitStyle;
    public GUIStyle dogStyle;
    public GUIStyle pigStyle;
    public GUIStyle horseStyle;

    public GUIStyle catStyleFocused;
    public GUIStyle foalStyleFocused;
    public GUIStyle rabbitStyleFocused;
    public GUIStyle dogStyleFocused;
    public GUIStyle pigStyleFocused;
    public GUIStyle horseStyleFocused;

    public GUIStyle star1Style;
    public GUIStyle star2Style;
    public GUIStyle star3Style;

    private Vector2 catPosition;
    private Vector2 foalPosition;
    private Vector2 rabbitPosition;
    private Vector2 dogPosition;
    private Vector2 pigPosition;
    private Vector2 horsePosition;

    private WbHaendlerButtonGroup catGroup;
    private WbHaendlerButtonGroup foalGroup;
    private WbHaendlerButtonGroup rabbitGroup;
    private WbHaendlerButtonGroup dogGroup;
    private WbHaendlerButtonGroup pigGroup;
    private WbHaendlerButtonGroup horseGroup;

    private int[] result;

    public WbFreeGameScreen()
    {

    }

    public override void wbUpdate()
    {
        base.wbUpdate();

        if (state != states.OFF)
        {
            if (state == states.ON)
            {
                if (fading == 1)
                {
                    fading = 0;
                    state = states.GO;
                }
            }
            else if (state == states.GO)
            {
                catGroup.update(true, false, false);
                foalGroup.update(true, false, false);
                rabbitGroup.update(true, false, false);
                dogGroup.update(true, false, false);
                pigGroup.update(true, false, false);
                horseGroup.update(true, false, false);
            }
            else if (state == states.OUT)
            {
                if (fading == 1)
                {
                    fading = 0;
                    state = states.OFF;
                    GetComponent<WbMainMenu>().switchToScreen(nextScreen, goBack);
                    goBack = false;
                }
            }
        }
    }

    public override void renderMe()
    {
        if (state != states.OFF)
        {
            base.renderMe();

            GUI.BeginGroup(contentRect);

            GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);
            GUI.Label(textRect, infoTextString, textStyle);

            result = catGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Cat, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Cat, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Cat, WbServerity.Hard);
                        break;
                }
            }

            result = foalGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Foal, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Foal, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Foal, WbServerity.Hard);
                        break;
                }
            }

            result = rabbitGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Rabbit, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Rabbit, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Rabbit, WbServerity.Hard);
                        break;
                }
            }

            result = dogGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Dog, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Dog, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Dog, WbServerity.Hard);
                        break;
                }
            }

            result = pigGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Pig, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Pig, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Pig, WbServerity.Hard);
                        break;
                }
            }

            result = horseGroup.renderMe();
            if (result[0] != 0)
            {
                switch (result[0])
                {
                    case 1:
                        loadFreeGame(WbPetType.Horse, WbServerity.Easy);
                        break;
                    case 2:
                        loadFreeGame(WbPetType.Horse, WbServerity.Medium);
                        break;
                    case 3:
                        loadFreeGame(WbPetType.Horse, WbServerity.Hard);
                        break;
                }
            }

            GUI.EndGroup();
        }
    }

    private void loadFreeGame(WbPetType petType, WbServerity serverity)
    {
       WbGameManager.getInstance().loadSandboxGame(petType, serverity);
    }
}
