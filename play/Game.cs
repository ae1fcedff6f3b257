// The start: it does the Unity engine's part. It makes the prefabs, registers the three scenes in build order,
// each built from code as loading it would, loads scene 0 and runs the commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Printed for an unknown command word and after any failed command.
    /// </summary>
    const string Commands = "commands: frames N, hold BUTTON, release BUTTON, axis NAME VALUE, touch X Y, untouch, click NAME, press NAME, toggle NAME, seed N, show";

    /// <summary>
    /// Templates kept outside Engine.objects (see Prefab), so scene loads never destroy them.
    /// </summary>
    static GameObject pillar, coin, deathParticles;
    static GameObject[] backgrounds;

    /// <summary>
    /// Time advances only through the frames command, so input set by hold, axis or touch takes
    /// effect at the next frame run.
    /// </summary>
    public static void Main()
    {
        Boot();
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    public static void Boot()
    {
        // Lets float.Parse and the "0.##" formats use a dot in every locale, so "axis NAME 0.5"
        // reads as 0.5.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears the world, the scenes and the input, so a second Boot does not register the three
        // scenes twice.
        Engine.Reset();
        pillar = Prefab("Pillar");
        pillar.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "pillar" };
        // Kinematic keeps pillars out of gravity, and Physics2D tests only pairs that include a
        // Dynamic body.
        pillar.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        pillar.AddComponent<PillarManager>();
        coin = Prefab("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "coin" };
        deathParticles = Prefab("DeathParticles");
        deathParticles.AddComponent<ParticleSystem>();
        backgrounds = Enumerable.Range(0, 3).Select(i => Prefab("Background " + i)).ToArray();
        // Position in this list is the build index: Main is 0, Store_Background 1 and
        // Store_Players 2, and LoadScene by name searches this same list.
        Engine.scenes.Add(("Main", BuildMain));
        // The trailing space matters, because BuildStore compares with "Player " exactly.
        Engine.scenes.Add(("Store_Background", () => BuildStore("Background ")));
        Engine.scenes.Add(("Store_Players", () => BuildStore("Player ")));
        // Start and the first Update wait for the first frames command.
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        // Splits once: "click Player 0" gives rest "Player 0", and "axis NAME 0.5" gives args
        // "NAME" and "0.5".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string[] args = rest.Split(' ');
        // A bad number, a missing argument such as "touch 10", or an absent object or component is
        // reported with the usage; other exceptions leave Command.
        try
        {
            switch (words[0])
            {
                case "": break;
                // A zero or negative count runs no frame.
                case "frames": for (int i = int.Parse(rest); i > 0; i--) Engine.Frame(); break;
                // Add is true only for a button not yet held, so GetButtonDown reports one press,
                // for the one frame before Frame clears down.
                case "hold": if (Input.held.Add(rest)) Input.down.Add(rest); break;
                case "release": Input.held.Remove(rest); break;
                case "axis": Input.axes[args[0]] = float.Parse(args[1]); break;
                // The touch stays for every frame until untouch; on the 800 x 480 screen, "touch
                // 400 240" is the camera's centre.
                case "touch": Input.touches = new[] { new Touch { position = new Vector2(float.Parse(args[0]), float.Parse(args[1])) } }; break;
                case "untouch": Input.touches = new Touch[0]; break;
                // OnMouseUp goes to every MonoBehaviour on the first active object of that name.
                case "click": Engine.Send(Find(rest), "OnMouseUp"); break;
                // A missing Button gives null, so the NullReferenceException is reported just as
                // for a missing object.
                case "press": Find(rest).GetComponent<Button>().onClick.Invoke(); break;
                // Only turns a toggle on; one that is already on stays unchanged and fires no
                // onValueChanged.
                case "toggle": Find(rest).GetComponent<Toggle>().isOn = true; break;
                case "seed": UnityEngine.Random.InitState(int.Parse(rest)); break;
                // Active roots in creation order, each followed by its active subtree, indented
                // two spaces per level.
                case "show": foreach (var g in Engine.objects.Where(g => g.transform.parent == null)) Show(g.transform, ""); break;
                default: Console.WriteLine(Commands); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            Console.WriteLine($"cannot {line}: {e.Message}\n{Commands}");
        }
    }

    /// <summary>
    /// A missing or inactive object becomes an error that names it, printed as "cannot click
    /// Nothing: no active Nothing".
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new NullReferenceException("no active " + name);

    /// <summary>
    /// Prints only what differs from a new object; for example, a pillar copy at (10, 2, 0) with no
    /// rotation prints "Pillar at (10, 2, 0) sprite pillar colour (1, 1, 1, 1) body Kinematic".
    /// </summary>
    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        if (!g.activeInHierarchy) return;
        string line = indent + g.name;
        // Vector3 != has a tolerance, so tiny drift still counts as the origin.
        if (t.position != new Vector3(0, 0, 0)) line += " at " + Format(t.position);
        if (t.rotation.eulerAngles != new Vector3(0, 0, 0)) line += $" rotation {t.rotation.eulerAngles.z:0.##}";
        if (t.localScale != new Vector3(1, 1, 1)) line += " scale " + Format(t.localScale);
        var text = g.GetComponent<Text>();
        if (text != null) line += $" text \"{text.text}\" colour {Format(text.color)}";
        var sprite = g.GetComponent<SpriteRenderer>();
        if (sprite != null) line += $" sprite {sprite.sprite?.name} colour {Format(sprite.color)}";
        var toggle = g.GetComponent<Toggle>();
        if (toggle != null) line += toggle.isOn ? " toggle on" : " toggle off";
        var body = g.GetComponent<Rigidbody2D>();
        if (body != null) line += " body " + body.bodyType;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// At most two decimals with trailing zeros dropped: 1.5, 0.333 and 2.0 print as 1.5, 0.33 and
    /// 2.
    /// </summary>
    static string Format(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

    static string Format(Color c) => $"({c.r:0.##}, {c.g:0.##}, {c.b:0.##}, {c.a:0.##})";

    /// <summary>
    /// The constructor added the object to Engine.objects; removing it keeps the template from
    /// being woken, updated, found, stepped by physics or destroyed by a scene load, while
    /// Instantiate's copies join the world.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        Engine.objects.Remove(g);
        return g;
    }

    /// <summary>
    /// The child stays in Engine.objects, but its activeInHierarchy follows the parent's.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    static Text AddText(GameObject g, string text)
    {
        var t = g.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button AddButton(GameObject g, string label)
    {
        AddText(g, label);
        return g.AddComponent<Button>();
    }

    /// <summary>
    /// Objects are made first and wired afterwards, all before Load wakes them, so each Awake sees
    /// the whole wired scene; creation order sets the order of Awake and Update and which object
    /// Find and FindObjectOfType return first.
    /// </summary>
    static void BuildMain()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        var cam = camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        new GameObject("GameControl").AddComponent<GameControl>();
        var player = new GameObject("Player");
        player.AddComponent<PlayerSpawn>();
        var playerController = player.AddComponent<PlayerController>();
        // Load's wake and physics both skip these inactive skins; SetActive(true) later sends
        // their Awake and OnEnable.
        for (int i = 0; i < 3; i++)
        {
            var skin = Child(player, "Player " + i);
            skin.tag = "Player";
            skin.AddComponent<Rigidbody2D>().gravityScale = 0;
            skin.SetActive(false);
        }
        var audio = new GameObject("Audio");
        audio.AddComponent<AudioSource>();
        var obstacles = new GameObject("Obstacles");
        var spawning = obstacles.AddComponent<ObsticleSpawning>();
        obstacles.AddComponent<PillarController>();
        var generation = new GameObject("Generation");
        var generationManager = generation.AddComponent<ProceduralGenerationManager>();
        Child(generation, "Backgrounds");
        var score = AddText(new GameObject("Score"), "");
        score.gameObject.AddComponent<ScoreController>();
        var pressStart = AddText(new GameObject("PressStart"), "Press Jump or touch to start");
        var optionsButton = new GameObject("OptionsButton");
        // With the camera at x = 0, this is screen pixel (48, 448), near the top-left corner.
        optionsButton.transform.position = new Vector3(-11, 6.5f, 0);
        var optionsSprite = new Sprite { name = "options" };
        optionsButton.AddComponent<SpriteRenderer>().sprite = optionsSprite;
        var optionsButtonPlay = optionsButton.AddComponent<OptionsButtonPlay>();
        var optionsMenu = new GameObject("OptionsMenu");
        var optionsMenuManager = optionsMenu.AddComponent<OptionsMenuManager>();
        var storeButton = AddButton(Child(optionsMenu, "StoreButton"), "Store");
        // Its text is on the child Label; the panel, also its child, can be active only while the
        // button is.
        var howToPlayButton = Child(optionsMenu, "HowToPlayButton").AddComponent<Button>();
        AddText(Child(howToPlayButton.gameObject, "Label"), "How to play");
        var panel = Child(howToPlayButton.gameObject, "HowToPlayPanel");
        AddText(panel, "Hold Jump or touch to climb, let go to fall; fly between the pillars");
        panel.SetActive(false);
        var storeManagerObject = new GameObject("StoreManager");
        var storeManager = storeManagerObject.AddComponent<StoreManager>();
        var storeMenu = new GameObject("StoreMenu");
        var backgroundsButton = AddButton(Child(storeMenu, "BackgroundsButton"), "Backgrounds");
        var playersButton = AddButton(Child(storeMenu, "PlayersButton"), "Players");
        // While the menu is hidden, press and click cannot reach its buttons.
        storeMenu.SetActive(false);
        new GameObject("VerticalPlay").AddComponent<VerticalPlayingController>();

        playerController.crashAudio = new AudioClip { name = "crash" };
        playerController.optionsButton = optionsButton.transform;
        playerController.storeManager = storeManagerObject;
        playerController.playerDeathParticles = deathParticles;
        playerController.pressStartText = pressStart;
        playerController.audioObject = audio;
        spawning.gen = generationManager;
        spawning.coinPrefab = coin;
        spawning.pillarPrefab = pillar;
        spawning.lengthToNextPillar = 10;
        generationManager.backgrounds = backgrounds;
        generationManager.os = spawning;
        optionsButtonPlay.backButton = new Sprite { name = "back" };
        optionsButtonPlay.optionsButton = optionsSprite;
        optionsButtonPlay.options = optionsMenuManager;
        optionsButtonPlay.store = storeManager;
        optionsButtonPlay.ui = new[] { score, pressStart };
        optionsMenuManager.optionsMenu = optionsMenu;
        optionsMenuManager.storeMenuUI = storeMenu;
        optionsMenuManager.StoreManager = storeManagerObject;
        optionsMenuManager.store = storeManager;
        optionsMenuManager.storeButton = storeButton;
        optionsMenuManager.howToPlayButton = howToPlayButton;
        storeManager.backgroundButton = backgroundsButton;
        storeManager.playerButton = playersButton;
        storeManager.camDir = StoreManager.CameraDirectionMovement.Left;
        storeManager.universalOptionsButton = optionsButton;
        storeManager.options = optionsButtonPlay;
        storeManager.storeMenuUI = storeMenu;
        storeManager.optionsMenu = optionsMenu;
        storeManager.camMovementSpeed = 2;
        storeManager.camMoveAmount = 20;
        storeManager.cam = cam;
    }

    /// <summary>
    /// The prefix picks the manager and names the toggles; for example, "Player " gives
    /// StorePlayerManager with toggles "Player 0" to "Player 2".
    /// </summary>
    static void BuildStore(string item)
    {
        var store = new GameObject("Store");
        store.AddComponent<ToggleGroup>();
        // No toggle is registered with the ToggleGroup here, and Toggle.isOn turns the others off
        // only for registered ones.
        var toggles = Enumerable.Range(0, 3).Select(i => Child(store, item + i).AddComponent<Toggle>()).ToArray();
        if (item == "Player ")
            store.AddComponent<StorePlayerManager>().toggles = toggles;
        else
            store.AddComponent<Store_Background_Manager>().toggles = toggles;
        var optionsButton = new GameObject("OptionsButton");
        AddButton(optionsButton, "Back");
        optionsButton.AddComponent<OptionsButtonPress>();
    }
}
