/*
 * Builds the start scene, the game scene and two prefabs in code. Each step creates game objects,
 * adds components and then sets their public fields. Small helpers share the layout: Ui makes a
 * RectTransform pinned to one anchor point with a fixed offset and size, and Label and the plain
 * MakeButton build on it. The generic MakeButton also adds a script and hooks one of that script's
 * methods to the button's onClick. Assets come from Resources by path, and one private DominoGame
 * field is filled by reflection. When these methods run inside Engine.Load in this document, Awake
 * waits until the scene method returns, so scripts wake with these values already set.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs that Unity would load from the project, made as code. The objects carry
/// the names the scripts look up and the inspector values play needs.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Anchor at the middle of the parent, as fractions (0.5, 0.5). Blank also uses it as the
    /// sprite pivot, so each sprite is centred on its object.
    /// </summary>
    private static readonly Vector2 Center = new Vector2(0.5f, 0.5f);
    /// <summary>
    /// Anchor fractions count x from the left and y from the bottom. So (0, 1) is the top-left
    /// corner and BottomRight's (1, 0) is the bottom-right corner.
    /// </summary>
    private static readonly Vector2 TopLeft = new Vector2(0, 1);
    private static readonly Vector2 BottomRight = new Vector2(1, 0);
    private static readonly Vector2 ButtonSize = new Vector2(160, 50);

    public static void StartScene() {
        Transform canvas = ScreenCanvas().transform;
        Label("Title", canvas, "Word Dominoes", Center, new Vector2(0, 100), new Vector2(600, 80));
        // The lambda chooses which method of the new StartButton becomes the click listener.
        // MakeButton calls it with the component only after adding that component.
        MakeButton<StartButton>("Start Button", canvas, "Start", Center, new Vector2(0, -40), button => button.OnPress);
    }

    public static void GameScene() {
        GameObject camera = new GameObject("Main Camera");
        // Unity's Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraZoom zoom = camera.AddComponent<CameraZoom>();
        GameObject row = new GameObject("Hand Row");
        // The row is a child of the camera, 10 units ahead in local z. With the camera at z -10
        // and unturned, the row sits at world z 0 and moves along with the camera.
        row.transform.SetParent(camera.transform, false);
        row.transform.localPosition = new Vector3(0, 0, 10);
        row.AddComponent<HandScroll>().speedDecay = 20;
        // This root RectTransform is not under any canvas. It is shared as UI_Hand by Hand and
        // CameraZoom, and as Hand_UI by DrawButton, so all three read the same strip.
        RectTransform strip = (RectTransform)new GameObject("Hand Strip", typeof(RectTransform)).transform;

        GameObject game = new GameObject("Game");
        game.tag = "Game";
        DominoGame dominoGame = game.AddComponent<DominoGame>();
        // _CurrentWordgroup is a private instance field, so it is set by reflection. GetField
        // returns null when no such field exists, and the chained SetValue call would then throw a
        // NullReferenceException.
        typeof(DominoGame).GetField("_CurrentWordgroup", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(dominoGame, Resources.Load<Wordgroup>("ScriptableObjects/Wordgroup Data/" + Globals.WEATHER_PATH));
        dominoGame.snapTime = 0.2f;
        Hand hand = game.AddComponent<Hand>();
        hand.UI_Hand = strip;
        hand.startHandSize = 7;
        hand.stoneSpace = 0.2f;
        hand.repositionTime = 0.3f;
        hand.parentTransform = row.transform;
        game.AddComponent<Saver>();

        // Resources.Load returns null when nothing is stored at Prefabs/stone, and GetComponent on
        // that null throws. The field gets the prefab's Domino component, not its game object.
        zoom.DominoPrefab = Resources.Load<GameObject>("Prefabs/stone").GetComponent<Domino>();
        zoom.UI_Hand = strip;
        zoom.stoneToHandUIFraction = 1.4f;
        zoom.landscapeZoom = 6;
        zoom.portraitZoom = 10;
        // 16f / 9 is float division, about 1.78, and 9f / 16 gives 0.5625. With two int operands
        // these would be integer divisions giving 1 and 0.
        zoom.landscapeAspect = 16f / 9;
        zoom.portraitAspect = 9f / 16;

        new GameObject("Board").AddComponent<DragCamera>();

        GameObject canvas = ScreenCanvas();
        canvas.AddComponent<OrientationChangeListener>();
        Transform ui = canvas.transform;
        // The Draw button is 100 px left of the bottom-right corner. The Deck Count label is 220
        // px left and 40 px up from the same corner, so both keep their offsets from that corner
        // at any screen size.
        DrawButton draw = MakeButton<DrawButton>("Draw Button", ui, "Draw", BottomRight, new Vector2(-100, 0), button => button.OnPress);
        draw.NumberOfDrawsPerClick = 1;
        draw.Hand_UI = strip;
        Label("Deck Count", ui, "", BottomRight, new Vector2(-220, 40), new Vector2(60, 40)).gameObject.AddComponent<DeckTextUI>();

        // The Menu container has the Menu Button's anchor and position and the size of one button.
        // The four menu buttons are its children, all placed at its centre. Their rects are
        // gathered in order (New Game, Help, Buy, Exit) for MenuButton.menuButtons.
        GameObject menu = Ui("Menu", ui, TopLeft, new Vector2(100, -40), ButtonSize);
        List<RectTransform> menuButtons = new List<RectTransform>();
        NewGameButton newGame = MakeButton<NewGameButton>("New Game Button", menu.transform, "New Game", Center, Vector2.zero, button => button.OnPress);
        newGame.DialoguePromptText = "Start a new game?";
        menuButtons.Add((RectTransform)newGame.transform);
        menuButtons.Add((RectTransform)MakeButton<OpenHelpBoxButton>("Help Button", menu.transform, "Help", Center, Vector2.zero, button => button.OnPress).transform);
        menuButtons.Add((RectTransform)MakeButton<OpenBuyBoxButton>("Buy Button", menu.transform, "Buy", Center, Vector2.zero, button => button.OnPress).transform);
        ExitButton exit = MakeButton<ExitButton>("Exit Button", menu.transform, "Exit", Center, Vector2.zero, button => button.OnPress);
        exit.DialoguePromptText = "Exit the game?";
        menuButtons.Add((RectTransform)exit.transform);
        WordgroupLoader loader = menu.AddComponent<WordgroupLoader>();
        loader.WordgroupButton = Resources.Load<GameObject>("Prefabs/Wordgroup Button");
        loader.ParentCanvas = menu.AddComponent<Canvas>();
        // This button is made after the Menu container under the same canvas, so it is the later
        // sibling, which Unity UI draws on top. Its listener is OnPressed, not OnPress as on the
        // other buttons.
        MenuButton menuButton = MakeButton<MenuButton>("Menu Button", ui, "Menu", TopLeft, new Vector2(100, -40), button => button.OnPressed);
        menuButton.menuButtons = menuButtons;
        menuButton.rolloutTime = 0.3f;
        menuButton.rollinTime = 0.3f;
        menuButton.buttonIntervalFraction = 1.2f;

        Box("Help Box", ui, "Drag a domino from your hand onto the board, against an end whose face matches. " +
            "R or a two-finger twist turns it while you drag. Draw takes a domino from the deck.").AddComponent<HelpBox>();
        // Box returns the game object, so BuyBox and the two buy buttons are added after the box's
        // text and Close button exist. The buy buttons sit 100 px left and right of the box
        // centre.
        GameObject buyBox = Box("Buy Box", ui, "Buy a mixed word group");
        buyBox.AddComponent<BuyBox>();
        BuyButton("Buy Mix 28", buyBox.transform, "Mix 28", Globals.MIX28_PATH, new Vector2(-100, 0));
        BuyButton("Buy Mix 55", buyBox.transform, "Mix 55", Globals.MIX55_PATH, new Vector2(100, 0));
        EndBox("Win Box", ui, "You won!").AddComponent<WinBox>();
        EndBox("Lose Box", ui, "No domino fits: you lost.").AddComponent<LoseBox>();

        // A 500 x 240 panel at the screen centre holds an empty Description label, plus No and Yes
        // buttons 100 px either side and 70 px below centre. Dialogue is added last, once these
        // children exist.
        GameObject dialogue = Ui("Dialogue", ui, Center, Vector2.zero, new Vector2(500, 240));
        Label("Description", dialogue.transform, "", Center, new Vector2(0, 40), new Vector2(460, 120));
        MakeButton("No Button", dialogue.transform, "No", Center, new Vector2(-100, -70));
        MakeButton("Yes Button", dialogue.transform, "Yes", Center, new Vector2(100, -70));
        dialogue.AddComponent<Dialogue>();
    }

    /// <summary>
    /// A 2 x 1 tile whose top half is on the left, turned to stand pointing Up.
    /// </summary>
    public static GameObject StonePrefab() {
        // The sprite is 2 x 1 pixels at one pixel per unit, so 2 x 1 units. That matches the
        // collider's footprint; the collider is 0.2 deep.
        GameObject stone = new GameObject("stone");
        stone.AddComponent<SpriteRenderer>().sprite = Blank("stone", 2, 1);
        stone.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
        foreach (string half in new[] { "Top", "Bottom" }) {
            // Top sits at x -0.5 and Bottom at x 0.5, the centres of the left and right unit
            // squares. Each half gets its own image at 0.8 scale and its own text.
            Vector3 pos = new Vector3(half == "Top" ? -0.5f : 0.5f, 0, 0);
            GameObject image = new GameObject(half + " Image");
            image.transform.SetParent(stone.transform, false);
            image.transform.localPosition = pos;
            image.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            image.AddComponent<SpriteRenderer>();
            GameObject text = new GameObject(half + " Text");
            text.transform.SetParent(stone.transform, false);
            text.transform.localPosition = pos;
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
        }
        stone.AddComponent<Domino>();
        Drag drag = stone.AddComponent<Drag>();
        drag.snapToOther = true;
        drag.snapTime = 0.2f;
        drag.rotateTime = 0.2f;
        drag.rotateFactor = 1;
        // A 270 degree turn about z maps local (x, y) to (y, -x). So Top at (-0.5, 0) ends at (0,
        // 0.5), above the centre, and Bottom ends below it.
        stone.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
        return stone;
    }

    public static GameObject WordgroupButtonPrefab() {
        // Built with no parent, so it is a root object with an empty label. The prompt puts
        // Globals.PLACEHOLDER inside its question.
        WordgroupButton button = MakeButton<WordgroupButton>("Wordgroup Button", null, "", Center, Vector2.zero, wordgroup => wordgroup.OnPress);
        button.DialoguePromptText = "Start a new game with " + Globals.PLACEHOLDER + "?";
        return button.gameObject;
    }

    private static GameObject ScreenCanvas() {
        // The canvas gets no size of its own here. Engine.Load in this document calls
        // Canvas.FitScreen after the scene method returns.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    /// <summary>
    /// anchorMin equals anchorMax, so the rect is pinned to one point of its parent. sizeDelta is
    /// then its plain width and height, and anchoredPosition is its offset from that point.
    /// SetParent with false keeps these local values; a null parent leaves the object a root.
    /// </summary>
    private static GameObject Ui(string name, Transform parent, Vector2 anchor, Vector2 pos, Vector2 size) {
        GameObject ui = new GameObject(name, typeof(RectTransform));
        RectTransform rect = (RectTransform)ui.transform;
        rect.SetParent(parent, false);
        rect.anchorMin = anchor;
        rect.anchorMax = anchor;
        rect.anchoredPosition = pos;
        rect.sizeDelta = size;
        return ui;
    }

    private static Text Label(string name, Transform parent, string text, Vector2 anchor, Vector2 pos, Vector2 size) {
        Text label = Ui(name, parent, anchor, pos, size).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Makes a bare button: a Button, an Animator and a child named Text that holds the label at
    /// button size. No click listener is added here.
    /// </summary>
    private static GameObject MakeButton(string name, Transform parent, string label, Vector2 anchor, Vector2 pos) {
        GameObject button = Ui(name, parent, anchor, pos, ButtonSize);
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        Label("Text", button.transform, label, Center, Vector2.zero, ButtonSize);
        return button;
    }

    private static T MakeButton<T>(string name, Transform parent, string label, Vector2 anchor, Vector2 pos, System.Func<T, UnityAction> onPress) where T : MonoBehaviour {
        GameObject button = MakeButton(name, parent, label, anchor, pos);
        // T is added after the Button exists. onPress(script) binds the lambda to this instance,
        // so button => button.OnPress becomes script.OnPress, added once to onClick.
        T script = button.AddComponent<T>();
        button.GetComponent<Button>().onClick.AddListener(onPress(script));
        return script;
    }

    private static GameObject Box(string name, Transform parent, string text) {
        // A 600 x 360 panel at the centre, with its text 80 px up in a 560 x 160 label and a Close
        // button 130 px down.
        GameObject box = Ui(name, parent, Center, Vector2.zero, new Vector2(600, 360));
        Label("Text", box.transform, text, Center, new Vector2(0, 80), new Vector2(560, 160));
        MakeButton("Close Button", box.transform, "Close", Center, new Vector2(0, -130));
        return box;
    }

    private static GameObject EndBox(string name, Transform parent, string text) {
        GameObject box = Box(name, parent, text);
        // Find looks for the direct child named Close Button that Box made. Moving it 100 px left
        // leaves the matching spot 100 px right for Restart.
        box.transform.Find("Close Button").localPosition = new Vector3(-100, -130, 0);
        MakeButton("Restart Button", box.transform, "Restart", Center, new Vector2(100, -130));
        return box;
    }

    private static void BuyButton(string name, Transform box, string label, string path, Vector2 pos) {
        GameObject button = MakeButton(name, box, label, Center, pos);
        WordgroupBuyButton buy = button.AddComponent<WordgroupBuyButton>();
        // Component.name reads and writes its game object's name. So this renames the whole button
        // from the name argument to the path; its label text is unchanged.
        buy.name = path;
        StoreButton store = button.AddComponent<StoreButton>();
        store.productId = path;
        // Clicking calls store.Purchase, and onPurchaseComplete is the buy script's
        // BoughtWordgroup. Both scripts get the path, one through the object name and one as
        // productId.
        store.onPurchaseComplete = buy.BoughtWordgroup;
        button.GetComponent<Button>().onClick.AddListener(store.Purchase);
    }

    private static Sprite Blank(string name, int width, int height) {
        // Pivot Center at one pixel per unit gives a centred sprite whose size in units equals its
        // size in pixels. The new texture's pixels are not set here.
        Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), Center, 1);
        sprite.name = name;
        return sprite;
    }
}
