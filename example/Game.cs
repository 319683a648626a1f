// The host's part, which the Unity editor and engine play in the real game: it builds each scene from the game's
// scripts with their fields wired as the scenes wire them, reads commands from standard input and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Level buttons and their star objects from the latest LevelSelect build. Show hides them
    /// while the scroll menu is inactive, because objects here have no parent to inherit that from.
    /// The list is cleared at each LevelSelect build, so entries never pile up.
    /// </summary>
    static readonly List<GameObject> inScrollMenu = new();

    public static void Main()
    {
        Start();
        // Runs until standard input ends, when ReadLine gives null, and prints the screen after
        // every command, unknown ones included.
        for (string line; (line = Console.ReadLine()) != null;) { Do(line); Show(); }
    }

    public static void Start()
    {
        // Build order: index 0 is Menu, 1 is LevelSelect, and 2 to 11 are Level1 to Level10, so
        // level N has build index N + 1, which Build turns back into N.
        Engine.Scenes = new[] { "Menu", "LevelSelect" }.Concat(Enumerable.Range(1, 10).Select(n => "Level" + n)).ToArray();
        Engine.Build = Build;
        // LoadScene only records the index. The single frame below performs the load at its end,
        // running Build and then Awake and OnEnable on the new components.
        SceneManager.LoadScene("Menu");
        Frames(1);
        // Hooked only after the Menu load, so a fresh run prints nothing for that load. From here
        // on, each load first prints the scene being left, before its objects are cleared.
        Engine.BeforeLoad = Show;
        Show();
    }

    public static void Do(string line)
    {
        // An empty or blank line gives no words, so FirstOrDefault yields null and the switch
        // falls to the help text.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "play": Find<Menu>()?.LoadLevelSelect(); break;
            case "level" when words.Length > 1:
                var button = Named(words[1])?.GetComponent<LevelButton>();
                // A name with no matching active object gives a null button. null == false is
                // false, so the else branch runs, and its ?. makes it print nothing and do
                // nothing.
                if (button?.GetComponent<Button>().interactable == false) Console.WriteLine("level " + words[1] + " is locked");
                else button?.LoadLevel();
                break;
            case "menu": Find<LevelSelect>()?.LoadMenu(); break;
            case "right": Engine.Press(KeyCode.RightArrow); break;
            case "left": Engine.Press(KeyCode.LeftArrow); break;
            case "goal": Touch("Goal", true); break;
            case "spike": Touch("Spike", false); break;
            case "out": Touch("Out", true); break;
            case "restart": Ended()?.RestartLevel(); break;
            case "next": Ended()?.LoadNextLevel(); break;
            case "select": Find<UiManager>()?.LoadLevelSelect(); break;
            case "wait" when words.Length > 1 && float.TryParse(words[1], out var seconds):
                // Converts seconds to frames at 0.02 s each, so wait 1.5 gives 75 frames; zero or
                // a negative value runs none. It returns early to skip the five frames below.
                Frames((int)Math.Round(seconds / Time.deltaTime));
                return;
            default:
                Console.WriteLine("commands: play, level N, menu, right, left, goal, spike, out, restart, next, select, wait S");
                return;
        }
        // Five frames, or 0.1 s, let a requested load finish at the end of the first frame and the
        // new scene's Start and Update run before Show prints it.
        Frames(5);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Searches in creation order and skips inactive objects, so the components of a hidden panel
    /// are not found.
    /// </summary>
    public static T Find<T>() where T : class => Engine.All.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Gives null once the object is removed from Engine.All or made inactive; when several objects
    /// match, the earliest made wins.
    /// </summary>
    public static GameObject Named(string name) => Engine.All.FirstOrDefault(o => o.activeSelf && o.name == name);

    static UiManager Ended()
    {
        var ui = Find<UiManager>();
        // Returns the manager only while a win or lose panel is showing, so restart and next do
        // nothing mid-level.
        return ui != null && (ui.WinPanel.activeSelf || ui.LosePanel.activeSelf) ? ui : null;
    }

    static void Touch(string name, bool trigger)
    {
        var bird = Named("Player");
        var other = Named(name);
        // Engine.Contact delivers the message to both objects' components, each seeing the other.
        // Goal and out use trigger enter, and spike uses collision enter.
        if (bird != null && other != null) Engine.Contact(bird, other, trigger);
    }

    public static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        // True only when a LevelSelect is active and its ScrollMenu is not. With no LevelSelect,
        // the ?. gives null, which is not equal to false.
        bool scrollMenuHidden = Find<LevelSelect>()?.ScrollMenu.activeSelf == false;
        foreach (var o in Engine.All.Where(o => o.activeSelf && !(scrollMenuHidden && inScrollMenu.Contains(o))))
        {
            // Transform and any unlisted type map to null and are dropped, so an object with
            // nothing left is not printed.
            var shown = o.components.Select(c => c switch
            {
                Text t => t.text,
                Image i => $"{i.sprite?.name} alpha {i.color.a:0.00}",
                Button b => b.interactable ? "on" : "off",
                Rigidbody2D r => $"at ({r.transform.position.x:0.00}, {r.transform.position.y:0.00}) tilt {r.transform.rotation.eulerAngles.z:0}",
                Camera k => $"size {k.orthographicSize:0.00} at ({k.transform.position.x:0.00}, {k.transform.position.y:0.00})",
                SpriteRenderer s => $"{s.sprite.name} scaled {s.transform.localScale.x:0.00} x {s.transform.localScale.y:0.00}",
                Spin s => $"turned {s.transform.rotation.eulerAngles.z:0}",
                LoopMusic => "music",
                _ => null
            }).Where(s => s != null).ToArray();
            if (shown.Length > 0) Console.WriteLine($"  {o.name}: {string.Join(", ", shown)}");
        }
    }

    static GameObject Make(string name, bool active = true, string tag = null)
    {
        var o = new GameObject(name) { tag = tag };
        // Made inactive before the scene's Awake and OnEnable are sent. Messages skip inactive
        // objects, so these get no Awake, and they get OnEnable only when SetActive(true) is
        // called later.
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, string text, bool active = true)
    {
        var label = Make(name, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Build(string scene)
    {
        if (scene == "Menu")
        {
            var music = Make("Music", true, "Music");
            music.AddComponent<AudioSource>();
            music.AddComponent<LoopMusic>();
            var menu = Make("Menu").AddComponent<Menu>();
            menu.Buttons = Label("Buttons", "Play").gameObject;
            menu.LoadingText = Label("LoadingText", "Loading...", false).gameObject;
        }
        else if (scene == "LevelSelect")
        {
            var select = Make("LevelSelect").AddComponent<LevelSelect>();
            select.ScrollMenu = Make("ScrollMenu");
            select.LoadingText = Label("LoadingText", "Loading...", false).gameObject;
            select.MenuButton = Label("MenuButton", "Menu").gameObject;
            inScrollMenu.Clear();
            for (int n = 1; n <= 10; n++)
            {
                // Named by its number so the level command finds it with Named; it starts
                // non-interactable.
                var button = Make(n.ToString());
                var number = button.AddComponent<Text>();
                button.AddComponent<Button>().interactable = false;
                var level = button.AddComponent<LevelButton>();
                level.LevelNUmberText = number;
                var stars = Make(n + " stars");
                level.Star1 = stars.AddComponent<Button>();
                level.Star2 = stars.AddComponent<Button>();
                level.Star3 = stars.AddComponent<Button>();
                inScrollMenu.AddRange(new[] { button, stars });
            }
        }
        else
        {
            // Level number from the build index: Level3 has index 4, giving n = 3.
            int n = SceneManager.GetActiveScene().buildIndex - 1;
            var bird = Make("Player", true, "Ball");
            var death = bird.AddComponent<DeathChecker>();
            death.OutOfBoundsText = Label("OutOfBoundsText", "Out of bounds!", false).gameObject;
            death.Flash = Make("Flash", false);
            var fade = death.Flash.AddComponent<Fade>();
            fade.sprite = death.Flash.AddComponent<Image>();
            fade.sprite.sprite = new Sprite { name = "Flash" };
            bird.AddComponent<AudioSource>();

            var camera = Make("Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraShake>().shakeDuration = 0.5f;
            var zoom = camera.AddComponent<CameraZoom>();
            zoom.Zoom1 = 5;
            zoom.Zoom2 = 7;
            zoom.Ball = bird;

            var flappy = Make("FlappyScript").AddComponent<FlappyScript>();
            flappy.gameObject.AddComponent<AudioSource>();
            flappy.myBird = bird.AddComponent<Rigidbody2D>();
            flappy.FlapTotal = Label("FlappyCanvas", "0");
            flappy.FlappyCanvas = flappy.FlapTotal.gameObject;
            flappy.Stars = Label("Stars", "stars", false).gameObject;
            flappy.LeftButtonObj = Label("LeftButton", "<").gameObject;
            flappy.RightButtonObj = Label("RightButton", ">").gameObject;

            var ui = Make("UiManager").AddComponent<UiManager>();
            // Thresholds grow with the level: Level1 gets 3, 6 and 9 flaps for gold, silver and
            // bronze.
            ui.FlapsForGold = n + 2;
            ui.FlapsForSilver = n + 5;
            ui.FlapsForBronze = n + 8;
            ui.MedalStats = Make("MedalStats");
            ui.GoldFlapText = ui.MedalStats.AddComponent<Text>();
            ui.SilverFlapText = ui.MedalStats.AddComponent<Text>();
            ui.BronzeFlapText = ui.MedalStats.AddComponent<Text>();
            ui.WinPanel = Make("WinPanel", false);
            ui.Medal = ui.WinPanel.AddComponent<Image>();
            ui.WinPanel.AddComponent<Text>();
            ui.WinPanel.AddComponent<FlapsTaken>();
            ui.LosePanel = Label("LosePanel", "Try again", false).gameObject;
            ui.GoldMedal = new Sprite { name = "GoldMedal" };
            ui.SilverMedal = new Sprite { name = "SilverMedal" };
            ui.BronzeMedal = new Sprite { name = "BronzeMedal" };
            ui.LeftButt = flappy.LeftButtonObj;
            ui.RightButt = flappy.RightButtonObj;
            ui.Medals = Make("Medals");
            ui.MenuButtonBack = Label("MenuButtonBack", "Menu").gameObject;

            Make("Goal").AddComponent<GoalChecker>();
            // These objects have no components of their own; Touch finds them by name, and the
            // contact hands over the object with its tag.
            Make("Spike", true, "Spike");
            Make("Out", true, "Out");
            Make("Spinner").AddComponent<Spin>();
            var background = Make("Background");
            background.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Background" };
            background.AddComponent<ReSizeMe>();
        }
    }
}
