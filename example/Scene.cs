// The game's scene, as the engine would load it: its objects, the inspector fields and the buttons' wiring, built with the engine stand-in. The art is blank placeholder sprites.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Four suits of thirteen ranks give 52 sprites, added suit by suit, so rank r of suit s
    /// (counting suits from 0) lands at index s * 13 + r - 1; "sinek_1", for example, is index 13.
    /// </summary>
    static readonly string[] Suits = { "karo", "sinek", "kupa", "maca" };

    public static GameManager Build()
    {
        // Made first because the reward button below is wired to this AdManager's
        // ShowRewardedVideoUnity.
        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        GameObject managerObject = new GameObject("GameManager");
        // Inactive until its fields are set, so that it wakes with them as it would in the engine.
        managerObject.SetActive(false);
        GameManager game = managerObject.AddComponent<GameManager>();
        // Program.Click selects the clicked object through EventSystem.current, so the scene
        // carries an EventSystem.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        game.cardSprites = new List<Sprite>();
        foreach (string suit in Suits)
        {
            for (int i = 1; i <= 13; i++)
            {
                game.cardSprites.Add(new Sprite(suit + "_" + i));
            }
        }
        game.card_BG = new Sprite("cardBG");
        game.cardChild_BG = new Sprite("cardChildBG");

        // The top bar is offset (0, -50) from the root node topAnchor at (375, 1250), and Timer
        // and point_text sit 250 to its left and right.
        game.topBar = Picture("topBar", Node("topAnchor", null, 375f, 1250f), 0f, -50f);
        game.Timer = Label("Timer", game.topBar, -250f, 0f, "00:00");
        game.point_text = Label("point_text", game.topBar, 250f, 0f, "0");
        game.deckHolder = Node("deckHolder", null, 0f, 0f);
        game.botBar = Picture("botBar", null, 375f, 120f);
        // Only the undo button's Transform is kept in the manager; the settings button is just
        // wired to OpenSettings.
        game.undoButton = Click(Picture("undoButton", game.botBar, -250f, 0f), game.Undo);
        Click(Picture("settingsButton", game.botBar, 250f, 0f), game.OpenSettings);

        game.earnedCoinsTransform = Node("earnedCoins", null, 0f, 0f);
        // The earned-coins container and its text start transparent and the container inactive, so
        // none of it draws until the game activates it and raises both alphas.
        Transform earned = Picture("earnedContainer", game.earnedCoinsTransform, 0f, 0f);
        Clear(earned, Label("earnedText", earned, 0f, 0f, ""));
        earned.gameObject.SetActive(false);
        game.earnedContainer = earned.gameObject;
        // The warning panel stays active, but its picture and text are at alpha 0, so
        // Program.Print leaves both out.
        game.warningPanel = Picture("warningPanel", null, 375f, 250f);
        Clear(game.warningPanel, Label("warningText", game.warningPanel, 0f, 0f, ""));

        // Each sound is its own root object with an AudioSource, and the fields keep the
        // Transforms.
        game.audioC = Sound("audioC");
        game.winSound = Sound("winSound");
        game.loseSound = Sound("loseSound");

        // endPanel and offerPanel both sit at the centre of the screen-centred gameEndPanel, and
        // offerPanel, made later, draws over endPanel.
        game.gameEndPanel = Picture("gameEndPanel", null, Screen.width / 2f, Screen.height / 2f);
        Transform endPanel = Picture("endPanel", game.gameEndPanel, 0f, 0f);
        endPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 700f);
        game.gameEndText = Label("gameEndText", endPanel, 0f, 250f, "");
        game.endtime = Label("endtime", endPanel, -120f, 100f, "");
        game.endpoint = Label("endpoint", endPanel, 120f, 100f, "");
        // The button picture is built and wired first, then a Text child is placed on it, and the
        // field keeps that Text component.
        game.newgame1 = Label("newgame1", Click(Picture("newGameButton", endPanel, 0f, -200f), game.NewGame), 0f, 0f, "").GetComponent<Text>();
        Transform offerPanel = Picture("offerPanel", game.gameEndPanel, 0f, 0f);
        game.rewardedtext = Label("rewardedtext", offerPanel, 0f, 120f, "").GetComponent<Text>();
        game.rewardedbuttontext = Label("rewardedbuttontext", Click(Picture("rewardedButton", offerPanel, 0f, -20f), ads.ShowRewardedVideoUnity), 0f, 0f, "").GetComponent<Text>();
        game.finishgametext = Label("finishgametext", Click(Picture("finishGameButton", offerPanel, 0f, -140f), game.finishGame), 0f, 0f, "").GetComponent<Text>();
        // Only the panel's own Image is cleared; its children keep their colours, and the whole
        // panel is then deactivated.
        game.gameEndPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        game.gameEndPanel.gameObject.SetActive(false);

        game.settingsPopUp = Node("settingsPopUp", null, Screen.width / 2f, Screen.height / 2f);
        // The shade keeps alpha 0.5, while Clear below makes every other graphic of the settings
        // panel transparent.
        Picture("settingsShade", game.settingsPopUp, 0f, 0f).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
        Transform settingsPanel = Picture("settingsPanel", game.settingsPopUp, 0f, 0f);
        Transform soundRow = Picture("soundRow", settingsPanel, 0f, 60f);
        Transform soundButton = Click(Picture("soundButton", soundRow, 150f, 0f), game.SoundChange);
        game.soundText = Label("soundText", soundButton, 0f, 0f, "");
        Transform settingSound = Label("settingSound", soundRow, -100f, 0f, "");
        game.settingSound = settingSound.GetComponent<Text>();
        Transform newGameRow = Picture("newGameRow", settingsPanel, 0f, -60f);
        Transform newGameButton = Click(Picture("settingsNewGameButton", newGameRow, 0f, 0f), game.NewGame);
        Transform settingNewGame = Label("settingNewGame", newGameButton, 0f, 0f, "");
        game.settingNewGame = settingNewGame.GetComponent<Text>();
        // Clear reads a Graphic from each node passed, so each of these carries an Image or a
        // Text.
        Clear(settingsPanel, soundRow, soundButton, game.soundText, settingSound, newGameRow, newGameButton, settingNewGame);
        // At scale zero the popup draws at no size, even once it is activated, until its scale is
        // raised.
        game.settingsPopUp.localScale = Vector3.zero;
        game.settingsPopUp.gameObject.SetActive(false);

        // The GameManager wakes here, after every field above is set.
        managerObject.SetActive(true);
        return game;
    }

    /// <summary>
    /// With a null parent the node stays a root, so its local position is also its position on
    /// screen.
    /// </summary>
    static Transform Node(string name, Transform parent, float x, float y)
    {
        Transform node = new GameObject(name).transform;
        node.SetParent(parent);
        node.localPosition = new Vector3(x, y);
        return node;
    }

    // An Image with a blank placeholder sprite of the same name.
    static Transform Picture(string name, Transform parent, float x, float y)
    {
        Transform node = Node(name, parent, x, y);
        node.gameObject.AddComponent<Image>().sprite = new Sprite(name);
        return node;
    }

    static Transform Label(string name, Transform parent, float x, float y, string text)
    {
        Transform node = Node(name, parent, x, y);
        node.gameObject.AddComponent<Text>().text = text;
        return node;
    }

    /// <summary>
    /// Returns the same node, so Picture, Click and Label calls can nest into one expression.
    /// </summary>
    static Transform Click(Transform node, UnityAction call)
    {
        node.gameObject.AddComponent<Button>().onClick.AddListener(call);
        return node;
    }

    static Transform Sound(string name)
    {
        Transform node = Node(name, null, 0f, 0f);
        node.gameObject.AddComponent<AudioSource>();
        return node;
    }

    // Fully transparent at first; the game fades these in.
    static void Clear(params Transform[] nodes)
    {
        foreach (Transform node in nodes)
        {
            Graphic graphic = node.GetComponent<Graphic>();
            // Only the alpha changes; red, green and blue stay as they were.
            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, 0f);
        }
    }
}
