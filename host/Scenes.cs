// The host's scenes: each builder makes a scene's objects, components and prefabs in code and sets
// their inspector fields, private [SerializeField] ones by name, as Unity's loader does from a
// scene file. Art and sounds are blank named placeholders.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// SceneManager looks builders up by these keys, so each key must match exactly the name the
    /// scene is loaded by, and it must be registered before that scene loads.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["MenuScene"] = Menu;
        SceneManager.builders["CardGameTutorial"] = Tutorial;
        SceneManager.builders["RumageGameScene"] = Game;
    }

    private static void Menu()
    {
        MainCamera();
        // Everything below is placed by offsets from this canvas at (960, 540), so the title at
        // (0, 300) ends up at (960, 840).
        var canvas = Make("Canvas", null, 960, 540);
        var sound = Make("SoundManager", canvas).AddComponent<_SoundCardMenuManager>();
        // These fields are private, so Set writes them by reflection; each AudioSource sits on its
        // own child of the sound manager.
        Set(sound, "pobranieZDeckaSound", Sound(Make("DeckSound", sound.gameObject), "DeckSound"));
        Set(sound, "przelozenieKartySound", Sound(Make("MoveCardSound", sound.gameObject), "MoveCardSound"));
        Set(sound, "odwrocenieKartyDoGorySound", Sound(Make("FlipCardSound", sound.gameObject), "FlipCardSound"));
        var menu = Make("MenuManager", canvas).AddComponent<_MenuManager>();

        menu.menuCanvas = Make("MenuCanvas", canvas);
        Text(menu.menuCanvas, "Title", "Card Game", 0, 300);
        menu.menuButtonCanvas = Make("MenuButtons", canvas);
        // Each menu button gets a sound method, then a menu method. Click runs them in that order,
        // so the sound starts before the screen changes.
        AddButton(menu.menuButtonCanvas, "Play", 0, 100, sound._pobranieZDeckSound, menu._goToSelectDifficulty);
        AddButton(menu.menuButtonCanvas, "Tutorial", 0, 0, sound._odwrocenieKartyDoGorySound, menu._GoToTutorial);
        AddButton(menu.menuButtonCanvas, "About", 0, -100, sound._przelozenieKartySound, menu._ShowAboutCanvas);
        AddButton(menu.menuButtonCanvas, "Web", 0, -200, sound._odwrocenieKartyDoGorySound, menu._RedirectToWebPage);

        menu.menuDifficultySelect = Make("DifficultyPanel", canvas);
        AddButton(menu.menuDifficultySelect, "Amateur", 0, 100, sound._odwrocenieKartyDoGorySound, menu._pickAmateur);
        AddButton(menu.menuDifficultySelect, "Easy", 0, 0, sound._odwrocenieKartyDoGorySound, menu._pickEasy);
        AddButton(menu.menuDifficultySelect, "Hard", 0, -100, sound._odwrocenieKartyDoGorySound, menu._pickHard);
        AddButton(menu.menuDifficultySelect, "Back", 0, -200, sound._odwrocenieKartyDoGorySound, menu._goBack);
        // Starts hidden, so its buttons are neither listed nor clickable until the panel is
        // activated.
        menu.menuDifficultySelect.SetActive(false);

        menu.aboutCanvas = Make("AboutPanel", canvas);
        Text(menu.aboutCanvas, "Text", "A card battle against the computer: power your minions and knock the enemy out.", 0, 100);
        AddButton(menu.aboutCanvas, "Close", 0, -200, sound._przelozenieKartySound, menu._HideAboutCanvas);
        menu.aboutCanvas.SetActive(false);
    }

    private static void Tutorial()
    {
        MainCamera();
        var canvas = Make("Canvas", null, 960, 540);
        // Each step's text with its start and end times; each window ends where the next begins
        // (15, 35, 55).
        var steps = new (string text, float start, float end)[]
        {
            ("Next moves the turn on: Draw, Place, Attack, then the enemy's turn.", 1, 15),
            ("Draw fills your hand. Drag a minion onto a stand: one action a turn.", 15, 35),
            ("Drag an energy card onto a minion that owes its colour; a powered minion attacks.", 35, 55),
            ("Swap a powered bench minion with the battle minion, and knock the enemy out!", 55, 80),
        };
        var scenario = new _SHowToScenario[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            // Every step sits at the same spot, (960, 640), and is hidden below right after it is
            // built, so none shows until it is activated.
            var step = Make("Step" + (i + 1), canvas, 0, 100);
            step.AddComponent<TextMeshProUGUI>().text = steps[i].text;
            scenario[i] = new _SHowToScenario
            {
                _description = steps[i].text,
                _timeStart = steps[i].start,
                _timeEnd = steps[i].end,
                _audio = Sound(step, "Step" + (i + 1) + "Voice"),
                _gobject = step,
            };
            step.SetActive(false);
        }
        // _scenario is private, so it is set by reflection; its entries hold the step objects
        // built above.
        Set(Make("TutorialManager", canvas).AddComponent<_CardTutorialManager>(), "_scenario", scenario);
        var menu = Make("MenuManager", canvas).AddComponent<_MenuManager>();
        // A single action with no sound; the button sits at (960, 140).
        AddButton(canvas, "Menu", 0, -400, menu._GoToMenuScene);
    }

    private static void Game()
    {
        MainCamera();
        var canvas = Make("Canvas", null, 960, 540);

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        // The small energy sprites are made once here, and the same instances are handed to the
        // energy manager further down.
        gameManager._EnergyRedSmallMinion = new Sprite("EnergyRedSmall");
        gameManager._EnergyGreeSmallMinion = new Sprite("EnergyGreenSmall");
        gameManager._EnergyBlueSmallMinion = new Sprite("EnergyBlueSmall");
        // The arguments are name, energy needed, life and attack: "Stone Golem" needs 2 energy and
        // has 8 life and 3 attack.
        Set(gameManager, "_CardMinionDataTableOrg", new[]
        {
            Minion("Ember Imp", 1, 5, 3), Minion("Moss Sprite", 1, 6, 2),
            Minion("Stone Golem", 2, 8, 3), Minion("Tide Serpent", 2, 7, 4),
            Minion("Sky Dragon", 3, 10, 5), Minion("Storm Titan", 3, 9, 6),
        });
        var energyManager = Make("CardEnergyManager").AddComponent<_CardEnergyManager>();
        energyManager._EnergyRedSpriteBig = new Sprite("EnergyRedBig");
        energyManager._EnergyGreenSpriteBig = new Sprite("EnergyGreenBig");
        energyManager._EnergyBlueSpriteBig = new Sprite("EnergyBlueBig");
        energyManager._EnergyRedSpriteSmall = gameManager._EnergyRedSmallMinion;
        energyManager._EnergyGreenSpriteSmall = gameManager._EnergyGreeSmallMinion;
        energyManager._EnergyBlueSpriteSmall = gameManager._EnergyBlueSmallMinion;
        Make("CardMinionManager").AddComponent<_CardMinionManager>()._CardEnergyXJumpPostion = 30;
        var drawManager = Make("FieldDrawManager").AddComponent<_FieldDrawManager>();
        // Both prefabs are templates marked prefab, kept outside the scene, for the draw manager
        // to copy.
        drawManager._CardMinionPrefab = MinionCardPrefab();
        drawManager._CardEnergyPrefab = EnergyCardPrefab();
        var enemyManager = Make("EnemyGameManager").AddComponent<_EnemyGameManager>();
        Set(enemyManager, "_EnemyCardMinionDataTable", new[]
        {
            Minion("Goblin Scout", 1, 6, 2), Minion("Cave Bat", 1, 5, 2),
            Minion("Cave Troll", 2, 8, 3), Minion("Swamp Hag", 2, 7, 4),
            Minion("Shadow Wyrm", 3, 10, 5), Minion("Bone King", 3, 12, 4),
        });
        enemyManager._EnemyCardMinionPrefab = EnemyMinionPrefab();
        Set(Make("GameBarManager").AddComponent<_GameBarManager>(), "_xJump", 100f);
        Make("GameStateManager").AddComponent<_GameStateManager>();
        var stateController = Make("GameStateController").AddComponent<_GameStateController>();
        var info = Text(canvas, "InfoText", "", 0, 200);
        // The label and its controller share one object, and the controller's _InfoText is that
        // same label.
        info.gameObject.AddComponent<_InformactionController>()._InfoText = info;
        // A root object outside the canvas, at the world origin, holding only the background
        // image.
        var plane = Make("BackgroundPlane");
        Image(plane, "BackgroundArt");
        Set(Make("BackgroundManager").AddComponent<_BackgroundManager>(), "_plane", plane);

        // Measured from the canvas at (960, 540): the enemy field lands at (960, 890) and the
        // battlefield at (960, 590).
        Make("EnemyField", canvas, 0, 350).AddComponent<_EnemyFieldController>();
        var battlefield = Field("Battlefield", canvas, 0, 50);
        battlefield.AddComponent<_FieldBattleController>();
        battlefield.AddComponent<_FieldBattleInteraction>();
        for (int i = 0; i < 3; i++)
        {
            // The stands sit at x 660, 960 and 1260 (from -300 + 300 * i) and y 390, each with its
            // own Background and Addon made by Field.
            Field("Stand" + (i + 1), canvas, -300 + 300 * i, -150).AddComponent<_FieldStandController>();
        }
        var graveyard = Make("Graveyard", canvas, -700, 50);
        graveyard.AddComponent<_FieldGraveController>();
        Make("Addon", graveyard);
        // The graveyard's notice is created hidden.
        Text(graveyard, "Info", "Knocked out! Your first bench minion goes to battle.", 0, -150).gameObject.SetActive(false);
        var drawPile = Make("DrawPile", canvas, 700, -350);
        Image(Make("Background", drawPile));
        var drawController = drawPile.AddComponent<_FieldDrawController>();
        // A null name puts the Button on DrawPile itself, so "click DrawPile" calls _GetNextCard;
        // x and y are ignored in this case.
        AddButton(drawPile, null, 0, 0, drawController._GetNextCard);
        var discardPile = Make("DiscardPile", canvas, 700, -100);
        Image(Make("Background", discardPile));
        // The counter label starts at "1" and is handed to the discard controller.
        discardPile.AddComponent<_FieldDiscardController>()._TextNumber = Text(discardPile, "Counter", "1", 0, -80);
        var handBar = Make("HandBar", canvas, -250, -400);
        Image(Make("Panel", handBar));
        var bar = handBar.AddComponent<_GameBarController>();
        bar._FieldSlotPrefab = HandSlotPrefab();
        // New slots are to be parented to the hand bar itself, which also carries the Panel image.
        bar._FieldSlotParent = handBar.transform;
        handBar.AddComponent<_GameBarInteraction>();
        // Sits at (1660, 690) and has no sound.
        AddButton(canvas, "Next", 700, 150, stateController._NextGameState);

        var menu = Make("MenuManager", canvas).AddComponent<_MenuManager>();
        var cardSound = Make("CardSoundManager").AddComponent<_CardSoundManager>();
        (cardSound._WinPanel, cardSound._WinSound) = EndPanel(canvas, "WinPanel", "You won!", menu);
        (cardSound._LosePanel, cardSound._LoseSound) = EndPanel(canvas, "LosePanel", "You lost!", menu);
    }

    /// <summary>
    /// Builds a hidden panel with a label, a Menu button and an AudioSource on the panel itself;
    /// its button stays unlisted until the panel is shown.
    /// </summary>
    private static (GameObject, AudioSource) EndPanel(GameObject canvas, string name, string text, _MenuManager menu)
    {
        var panel = Make(name, canvas);
        Image(panel);
        Text(panel, "Text", text, 0, 100);
        AddButton(panel, "Menu", 0, -100, menu._GoToMenuScene);
        var sound = Sound(panel, name + "Sound");
        panel.SetActive(false);
        return (panel, sound);
    }

    private static GameObject MinionCardPrefab()
    {
        // prefab keeps the card out of the scene. inScene checks the root, so every child made
        // under the card is out of the scene too. The tag is given at creation.
        var card = new GameObject("MinionCard") { prefab = true, tag = "_CardMinion" };
        card.AddComponent<Canvas>();
        card.AddComponent<CanvasGroup>();
        card.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("MinionCardAnimation");
        var controller = card.AddComponent<_CardMinionController>();
        card.AddComponent<_CardMinionInteraction>();
        card.AddComponent<_CardMinionMovement>();
        controller._AudioSource = card.AddComponent<AudioSource>();
        Image(Make("Background", card));
        var portrait = Make("Portrait", card, 0, 20);
        Image(portrait, "MinionPortrait");
        // The card carries two Animators: the root one with the card's controller, which is what
        // GetComponent<Animator> on the card returns, and this Portrait one, which becomes
        // _MinionAnimator.
        controller._MinionAnimator = portrait.AddComponent<Animator>();
        var energy = Make("EnergySprite", card, 0, 60);
        // The three energy images are 20 apart on x, under EnergySprite at (0, 60) from the card.
        controller._Energy1 = Image(Make("Energy1", energy, -20, 0));
        controller._Energy2 = Image(Make("Energy2", energy, 0, 0));
        controller._Energy3 = Image(Make("Energy3", energy, 20, 0));
        Make("Addon", card);
        // The life and attack labels start empty.
        controller._LifeValue = Text(card, "Life", "", -30, -60);
        controller._AttackValue = Text(card, "Attack", "", 30, -60);
        return card;
    }

    private static GameObject EnergyCardPrefab()
    {
        var card = new GameObject("EnergyCard") { prefab = true, tag = "_CardEnergy" };
        card.AddComponent<Canvas>();
        card.AddComponent<CanvasGroup>();
        card.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("EnergyCardAnimation");
        var controller = card.AddComponent<_CardEnergyController>();
        card.AddComponent<_CardEnergyMovement>();
        // The big portrait and the small one are separate Image components, on "Portrait" and on
        // "SmallPortait" (named as written).
        controller._CardEnergyBigPortrait = Image(Make("Portrait", card));
        controller._CardEnergySmallPortrait = Image(Make("SmallPortait", card, 0, 40));
        return card;
    }

    private static GameObject EnemyMinionPrefab()
    {
        // No tag is given, so the enemy stays "Untagged".
        var enemy = new GameObject("EnemyMinion") { prefab = true };
        var controller = enemy.AddComponent<_EnemyCardMinionController>();
        controller._AudioSource = enemy.AddComponent<AudioSource>();
        var background = Make("Background", enemy);
        Image(background);
        // Unlike the minion card, this prefab's controller-driven Animator sits on the Background
        // child, not on the root.
        background.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("EnemyBackgroundAnimation");
        var portrait = Make("Portrait", enemy, 0, 20);
        Image(portrait, "EnemyPortrait");
        controller._MinionAnimator = portrait.AddComponent<Animator>();
        Make("Addon", enemy, 60, 0);
        controller._LifeValue = Text(enemy, "Life", "", -30, -60);
        controller._AttackValue = Text(enemy, "Attack", "", 30, -60);
        // The energy images hang directly off the enemy at y 60, with no EnergySprite parent.
        controller._Energy1 = Image(Make("Energy1", enemy, -20, 60));
        controller._Energy2 = Image(Make("Energy2", enemy, 0, 60));
        controller._Energy3 = Image(Make("Energy3", enemy, 20, 60));
        return enemy;
    }

    private static GameObject HandSlotPrefab()
    {
        var slot = new GameObject("HandSlot") { prefab = true };
        slot.AddComponent<_GameBarSlotController>();
        Make("Addon", slot);
        return slot;
    }

    private static _CardMinionScriptable Minion(string name, int energy, int life, int attack)
    {
        // CreateInstance leaves the name empty, so both the asset name and _Name are set here.
        // "Ember Imp" gets an animator controller "Ember Imp" and a clip "Ember Imp voice".
        var data = ScriptableObject.CreateInstance<_CardMinionScriptable>();
        data.name = data._Name = name;
        data._EnergyNeeded = energy;
        data._Life = life;
        data._Attack = attack;
        data._Anim = new RuntimeAnimatorController(name);
        data._Clip = new AudioClip(name + " voice");
        return data;
    }

    private static void MainCamera()
    {
        // Tagged "MainCamera" and placed at z = -10, in front of the z = 0 plane that every other
        // object is built on.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("CameraAnimation");
    }

    /// <summary>A drop zone: a tinted "Background" and an "Addon" that holds its cards.</summary>
    private static GameObject Field(string name, GameObject parent, float x, float y)
    {
        var field = Make(name, parent, x, y);
        Image(Make("Background", field));
        Make("Addon", field);
        return field;
    }

    /// <summary>A new object placed at an offset from its parent.</summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        // With a parent, the world position is the parent's position plus (x, y), which leaves (x,
        // y) as the local offset. Stand1 under the canvas at (960, 540) with (-300, -150) lands at
        // (660, 390). Without a parent, (x, y) is the world position.
        var gameObject = new GameObject(name);
        var origin = parent == null ? Vector3.zero : parent.transform.position;
        if (parent != null) gameObject.transform.SetParent(parent.transform);
        gameObject.transform.position = origin + new Vector3(x, y, 0);
        return gameObject;
    }

    private static Image Image(GameObject gameObject, string sprite = null)
    {
        var image = gameObject.AddComponent<Image>();
        // Without a name, no sprite is set and the image stays blank.
        if (sprite != null) image.sprite = new Sprite(sprite);
        return image;
    }

    private static TextMeshProUGUI Text(GameObject parent, string name, string text, float x, float y)
    {
        var label = Make(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static AudioSource Sound(GameObject gameObject, string clip)
    {
        var audio = gameObject.AddComponent<AudioSource>();
        // The clip is only assigned; nothing is played here.
        audio.clip = new AudioClip(clip);
        return audio;
    }

    /// <summary>A button on a new child, or on the object itself when name is null.</summary>
    private static void AddButton(GameObject parent, string name, float x, float y, params Action[] onClick)
    {
        // When name is null, the button goes on the parent itself and x and y are not used.
        var target = name == null ? parent : Make(name, parent, x, y);
        // The actions are appended in argument order, which is the order Click runs them in.
        target.AddComponent<Button>().onClick.AddRange(onClick);
    }

    /// <summary>Sets an inspector field, a private [SerializeField] one too, by name.</summary>
    public static void Set(object target, string field, object value)
    {
        // GetField finds fields declared on the type itself and non-private inherited ones. A
        // misspelt name or a private field of a base class gives null, and the SetValue call then
        // throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
