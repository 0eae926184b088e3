/*
 * Offers six pets, each with three difficulty stars, and starts a free game for the pressed
 * combination. Awake builds one WbHaendlerButtonGroup per pet at fixed positions, all sharing one
 * array of the three star styles. wbUpdate updates the groups only while the screen is in GO.
 * renderMe draws them on each call and reads back which star was pressed. A press is passed
 * straight to WbGameManager.loadSandboxGame, and the screen itself changes no state for it.
 */
using System;
using UnityEngine;

public class WbFreeGameScreen : WbMainMenuScreen {
    private Rect rosaCardRect;
    private Rect textRect;

    private String infoTextString;

    /// <summary>
    /// The public styles are read in Awake, so they must be assigned before Awake runs; the groups
    /// keep the style references held at that moment.
    /// </summary>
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

    /// <summary>
    /// Two rows of three: x at 420, 620 and 820, y at 130 and 340, in contentRect coordinates.
    /// </summary>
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

    /// <summary>
    /// Reused for every group in renderMe; only element 0 is read.
    /// </summary>
    private int[] result;

    public WbFreeGameScreen()
    {

    }

    // Six pets, each a button group whose three stars are the difficulties
    public override void Awake()
    {
        base.Awake();
        headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_FREEGAME");
        infoTextString = WbTextProvider.getText("01_MAINMENUE_FREEGAME_INFOTEXT");
        rosaCardRect = new Rect(290, 80, 700, 460);
        textRect = new Rect(330, 90, 620, 40);

        catPosition = new Vector2(420, 130);
        foalPosition = new Vector2(620, 130);
        rabbitPosition = new Vector2(820, 130);
        dogPosition = new Vector2(420, 340);
        pigPosition = new Vector2(620, 340);
        horsePosition = new Vector2(820, 340);

        // One array shared by all six groups; its order gives stars 1, 2 and 3.
        GUIStyle[] stars = new GUIStyle[] { star1Style, star2Style, star3Style };
        // The third style argument repeats the normal style for each pet.
        catGroup = new WbHaendlerButtonGroup(true, catPosition, catStyle, catStyleFocused, catStyle, stars);
        foalGroup = new WbHaendlerButtonGroup(true, foalPosition, foalStyle, foalStyleFocused, foalStyle, stars);
        rabbitGroup = new WbHaendlerButtonGroup(true, rabbitPosition, rabbitStyle, rabbitStyleFocused, rabbitStyle, stars);
        dogGroup = new WbHaendlerButtonGroup(true, dogPosition, dogStyle, dogStyleFocused, dogStyle, stars);
        pigGroup = new WbHaendlerButtonGroup(true, pigPosition, pigStyle, pigStyleFocused, pigStyle, stars);
        horseGroup = new WbHaendlerButtonGroup(true, horsePosition, horseStyle, horseStyleFocused, horseStyle, stars);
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
                // Called only in GO, so the groups get no update while the screen fades in or out.
                // All six receive the same arguments.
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

            // result[0] is 0 when nothing was pressed, and 1, 2 and 3 map to Easy, Medium and
            // Hard. Any other value falls through the switch with no effect. For example,
            // result[0] == 2 on the cat group loads a medium cat game.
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

            // Each group is checked on its own, so several presses in one call would each start a
            // load. The pattern repeats with only the pet type changed.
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

    /// <summary>
    /// One call point for all eighteen pet and difficulty combinations.
    /// </summary>
    private void loadFreeGame(WbPetType petType, WbServerity serverity)
    {
       WbGameManager.getInstance().loadSandboxGame(petType, serverity);
    }
}
