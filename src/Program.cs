// The start: creates each scene's objects and joins their fields, as the engine's scenes do, then plays from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Float parsing of typed commands and the 0.00 positions in Show then use a dot as the
        // decimal sign on every machine, so "move Player -5.5 0" reads as minus five and a half.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Build();
        // This only marks scene 0 as pending; the Frame call below does the switch at its end and
        // builds the splash objects, whose Awake and Start run on the first later frame.
        SceneManager.LoadScene(0);
        Engine.Frame();
        PrintScene();
        // Reads until standard input ends, when ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Empty entries are dropped so repeated spaces don't shift the arguments; a blank line
            // becomes an empty array, which Run rejects, so it is reported as unknown.
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine("unknown: " + line);
        }
    }

    // only the objects that the scripts look up, hold or hand on
    public static void Build()
    {
        // Cleared first because the tests call Build once per test; the order of the Add calls
        // gives the build indices, from SplashScreen 0 through Mel7it 3, Hofra 4, Tadween 5 and
        // Level3 6 to Level4 7.
        SceneManager.scenes.Clear();
        // Each scene is a delegate rather than ready objects: Engine.Frame clears the old objects
        // and only then runs it, so everything New makes inside lands in the new scene.
        Add("SplashScreen", () => New("Splash").AddComponent<SplashMenu>());
        Add("MainMenu", () =>
        {
            GameObject canvas = New("Canvas");
            canvas.AddComponent<Animator>();
            MainMenu menu = canvas.AddComponent<MainMenu>();
            menu.loadingText = New("LoadingText", active: false);
            menu.loadingText.AddComponent<Animator>();
            menu.touchHereToConitnueText = New("TouchHereText");
        });
        Add("LevelMenu", () => New("UIManager").AddComponent<UIManager>());
        Add("Mel7it", () =>
        {
            Level1Manager manager = New("LevelManager").AddComponent<Level1Manager>();
            manager.playerPos = Level(-9, 0).transform;
            manager.rock1SpawnPos = New("Rock1SpawnPos", -7, 5).transform;
            manager.rock2SpawnPos = New("Rock2SpawnPos", -5.5f, 5).transform;
            manager.rock3SpawnPos = New("Rock3SpawnPos", -3, 5).transform;
            manager.rock4SpawnPos = New("Rock4SpawnPos", 0, 5).transform;
            manager.spikeSpawnPos = New("SpikeSpawnPos", 1.5f).transform;
            manager.winPanel = New("WinPanel", active: false);
            // An inactive parent keeps the templates below it out of activeInHierarchy, so Find
            // doesn't see them and their scripts get no Awake, Start or Update; their own
            // activeSelf stays true, and that is what Instantiate copies to a clone.
            Transform prefabs = New("Prefabs", active: false).transform;
            manager.rock1 = New("Rock", parent: prefabs, box: true);
            manager.rock1.AddComponent<Rigidbody2D>();
            manager.rock1.AddComponent<Level1RockScript>();
            manager.Spikes = New("Spikes", parent: prefabs, tag: "Killable", box: true);
            // Positional arguments: x 3, y 0, tag Killable, starting inactive.
            manager.ObstacleMel7it = New("Obstacle", 3, 0, "Killable", false, box: true);
            manager.walls = New("Walls");
            New("LeftWall", -9.5f, parent: manager.walls.transform, box: true);
            New("RightWall", 9.5f, parent: manager.walls.transform, box: true);
            New("Ground2", -5.5f, tag: "Ground", box: true);
        });
        Add("Hofra", () =>
        {
            HofraLevel1Manager manager = New("LevelManager").AddComponent<HofraLevel1Manager>();
            manager.playerPos = Level(0, 4).transform;
            // Every Hofra rock starts inactive at height 5 and tagged Killable; only its x
            // differs.
            GameObject Rock(string name, float x) => New(name, x, 5, "Killable", false, box: true);
            manager.rock1 = Rock("Rock1", 10);
            manager.rock2 = Rock("Rock2", 12.5f);
            manager.rock3 = Rock("Rock3", 13.5f);
            manager.rock4 = Rock("Rock4", 14.5f);
            manager.rock5 = Rock("Rock5", 16.3f);
        });
        Add("Tadween", () =>
        {
            Level2Manager manager = New("LevelManager").AddComponent<Level2Manager>();
            manager.playerScript = Level(0, 0);
            manager.playerPos = manager.playerScript.transform;
            // The assignment inside the parentheses stores the collider in rock1 and then hands
            // its transform to pos1, so both fields point at the same object.
            manager.pos1 = (manager.rock1 = HiddenRock("Rock1", -3)).transform;
            manager.pos2 = (manager.rock2 = HiddenRock("Rock2", -5)).transform;
            manager.pos3 = (manager.rock3 = HiddenRock("Rock3", -7)).transform;
            manager.spikedRock = New("SpikedRock", -12, 5, active: false, box: true);
            // As a child of the inactive SpikedRock these spikes stay out of every frame, and out
            // of Find, until SpikedRock itself is activated.
            New("Spikes", parent: manager.spikedRock.transform, tag: "Killable", box: true).AddComponent<ChildAlertCollision>();
            manager.tiltingCounterTxt = New("CounterText", active: false).AddComponent<Text>();
        });
        Add("Level3", () =>
        {
            Level3Manager manager = New("LevelManager").AddComponent<Level3Manager>();
            manager.playerPos = Level(0, 0).transform;
            manager.inputPanel = New("InputPanel");
            manager.hiddenWalls = New("HiddenWalls", 30).transform;
            manager.wholeLevel = New("WholeLevel");
        });
        Add("Level4", () =>
        {
            Level4Manager manager = New("LevelManager").AddComponent<Level4Manager>();
            manager.playerPos = Level(0, 0).transform;
            manager.rock = New("Rock", -8, 3, tag: "Killable", box: true).transform;
            manager.moreLevelsPanel = New("MoreLevelsPanel", active: false);
        });
    }

    static void Add(string name, Action create)
    {
        SceneManager.scenes.Add((name, create));
    }

    /// <summary>
    /// x and y become localPosition, so under a parent they are offsets from it; the GameObject
    /// constructor already registers the object with the engine, so it belongs to whatever scene is
    /// being built.
    /// </summary>
    static GameObject New(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true, Transform parent = null, bool box = false)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        if (box)
            o.AddComponent<BoxCollider2D>();
        return o;
    }

    // what every level holds
    static Player Level(float levelX, float playerX)
    {
        // Each level gets its own camera, a player under a Level parent, a ground, a death panel
        // and a UIManager wired to the player; the player's world x is levelX plus playerX, so
        // Level(-9, 0) puts it at -9 and Level(0, 4) at 4.
        GameObject camera = New("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
        GameObject o = New("Player", playerX, 0, "Player", parent: New("Level", levelX).transform, box: true);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Animator>();
        Player player = o.AddComponent<Player>();
        // The ground check is a trigger child of the player, so its contact with Ground arrives as
        // OnTrigger messages, not OnCollision, because one trigger flag turns the whole contact
        // into a trigger.
        GameObject groundCheck = New("GroundCheck", parent: o.transform, box: true);
        groundCheck.GetComponent<Collider2D>().isTrigger = true;
        groundCheck.AddComponent<GroundChecker>();
        New("Ground", tag: "Ground", box: true);
        player.DeathPanel = New("DeathPanel", active: false);
        // This UIManager gets the player; the LevelMenu scene's UIManager is given none.
        New("UIManager").AddComponent<UIManager>().playerScript = player;
        return player;
    }

    // hidden, with no collider, until the Player nears it
    static Collider2D HiddenRock(string name, float x)
    {
        GameObject o = New(name, x, box: true);
        // With the collider disabled, Engine.Touch refuses the rock, so no contact reaches either
        // side until something enables it again.
        o.GetComponent<Collider2D>().enabled = false;
        o.AddComponent<SpriteRenderer>().enabled = false;
        o.AddComponent<Level2RocksInvisibilty>();
        return o.GetComponent<Collider2D>();
    }

    /// <summary>
    /// Returns false for an unknown word or for arguments that fail its when guard, which Main
    /// reports as unknown; every accepted command but show advances at least one frame and then
    /// prints the scene line.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "show" when words.Length == 1:
                Show();
                return true;
            case "click" when words.Length == 1:
                // Frame clears clicked at its end, so a click lasts exactly this one frame.
                Input.clicked = true;
                Engine.Frame();
                break;
            // For example "hold D 50" keeps D down for 50 frames, one second at timeScale 1, and
            // then releases only that key.
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], out KeyCode key) && int.TryParse(words[2], out int n):
                Input.held.Add(key);
                Wait(n);
                Input.held.Remove(key);
                break;
            // If Press refuses the words, the guard fails and the command falls through to
            // default.
            case "press" when words.Length >= 2 && Press(words):
                break;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out int n):
                Wait(n);
                break;
            // Find sees only active objects, so naming an inactive one rejects the whole command.
            case "touch" or "part" when words.Length == 3 && GameObject.Find(words[1]) is GameObject a && GameObject.Find(words[2]) is GameObject b:
                if (words[0] == "touch")
                    Engine.Touch(a, b);
                else
                    Engine.Part(a, b);
                Engine.Frame();
                break;
            case "move" when words.Length == 4 && GameObject.Find(words[1]) is GameObject a && float.TryParse(words[2], out float x) && float.TryParse(words[3], out float y):
                a.transform.position = new Vector3(x, y, 0);
                Engine.Frame();
                break;
            default:
                return false;
        }
        PrintScene();
        return true;
    }

    // an on-screen button: the scene's UIManager method of that name
    static bool Press(string[] words)
    {
        GameObject ui = GameObject.Find("UIManager");
        // DeclaredOnly limits the choice to methods written on UIManager, so inherited members
        // such as StartCoroutine can't be pressed.
        MethodInfo button = typeof(UIManager).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        int n = 0;
        // The method must take as many parameters as words follow its name, and a single argument
        // must parse as an int: "press LoadLevelScene 6" calls LoadLevelScene(6), and "press Jump"
        // calls Jump().
        if (ui == null || button == null || button.GetParameters().Length != words.Length - 2 || (words.Length == 3 && !int.TryParse(words[2], out n)))
            return false;
        // Going through Engine.Call means an exception inside the button is written to standard
        // error instead of ending the program.
        Engine.Call(ui.GetComponent<UIManager>(), words[1], button.GetParameters().Length == 0 ? new object[0] : new object[] { n });
        Engine.Frame();
        return true;
    }

    static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static void PrintScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        // For example "scene 3 Mel7it timeScale 1"; at timeScale 0 Time.deltaTime is 0, so no
        // FixedUpdate runs and no WaitForSeconds still running can end.
        Console.WriteLine($"scene {scene.buildIndex} {scene.name} timeScale {Time.timeScale}");
    }

    static void Show()
    {
        // Objects are listed in creation order; each line gives name, tag, world position, a
        // Text's string in quotes and the type names of any disabled Behaviours, such as a hidden
        // rock's BoxCollider2D and SpriteRenderer.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            string off = string.Join(" ", o.GetComponents<Behaviour>().Where(c => !c.enabled).Select(c => c.GetType().Name));
            Console.WriteLine($"{o.name} {o.tag} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})" + (text == null ? "" : $" \"{text.text}\"") + (off == "" ? "" : " off: " + off));
        }
    }
}
