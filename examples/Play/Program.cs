// The start: plays the engine's part for the game's scripts. It builds the level scene and the prefabs, steps the
// frames and stands in for the player's input, one command a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

/// <summary>
/// Main runs Begin once and then passes each input line to Command, until the game calls
/// Application.Quit or input ends. Begin has to come first, because EngineHost.Reset clears the
/// scene, PlayerPrefs and hooks. Begin then registers BuildScene and Prefab with EngineHost, so a
/// scene load calls BuildScene and each new Resources path calls Prefab. After that, the game's
/// scripts and these commands share their state through EngineHost's object list, PlayerPrefs, and
/// Constants' static fields.
/// </summary>
public static class Play
{
    /// <summary>
    /// The position of each folder in this array is the game mode that Prefab reads from a level
    /// prefab's path, so the order matters. Mode 0 allows levels 1 to 30 and the other modes allow
    /// 1 to 15.
    /// </summary>
    static readonly string[] levelFolders = { "Levels2.5D/", "Levels3D/", "containerLevels/", "BoatLevels/" };

    public static void Main(string[] args)
    {
        Begin(args);
        string line;
        // The loop stops when a script has quit (QuitRequested) or when ReadLine returns null at
        // the end of input. A line that is still waiting is then never read.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Sets the KEY=VALUE PlayerPrefs, creates the AdsManager and loads scene GameMode+1 up to its first frame.</summary>
    public static void Begin(params string[] args)
    {
        // Reset must come first, because it also clears the hooks and the prefs that the next
        // lines set.
        EngineHost.Reset();
        EngineHost.PrefabLoader = Prefab;
        EngineHost.SceneBuilder = BuildScene;
        // AdsManager is created before the prefs are set, but its Awake and Start only run inside
        // the first Step, after every argument has been applied.
        var ads = new GameObject("AdsManager") { tag = "AdsManager" }.AddComponent<AdsManager>();
        foreach (var pair in args.Select(arg => arg.Split('=', 2)))
        {
            if (pair[0] == "promo")
            {
                ads.promotionServerUrl = pair[1];
            }
            else
            {
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
            }
        }
        // BuildScene treats scene 0 as the menu, so mode n is scene n+1. For example, GameMode=3
        // loads scene 4, which is the boat level scene. Without a GameMode pref, mode 0 loads
        // scene 1.
        SceneManager.LoadScene(PlayerPrefs.GetInt("GameMode", 0) + 1);
        // Step applies a pending scene load only at its end. So the first zero-second frame builds
        // the level, and the second runs the new objects' Awake and Start. Zero seconds keeps Time
        // at 0.
        EngineHost.Step(0);
        EngineHost.Step(0);
    }

    public static void Command(string line)
    {
        // Removing empty entries lets extra spaces pass. A blank line gives an empty array,
        // FirstOrDefault returns null, and the line falls to "unknown command".
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any failure, such as a missing word, a tag or name that isn't found, or a bad number, is
        // printed and the session goes on.
        try
        {
            switch (word.FirstOrDefault())
            {
                case "wait":
                    // The wait runs in 20 ms frames, 50 per second. For example, "wait 1.5" runs
                    // 75 Steps of 0.02 s. It stops early if a script quits.
                    for (var frames = Math.Round(Number(word[1]) * 50); frames > 0 && !EngineHost.QuitRequested; frames--)
                    {
                        EngineHost.Step(0.02f);
                    }
                    break;
                case "send":
                    var receiver = GameObject.FindGameObjectWithTag(word[1]);
                    // The form is "send TAG METHOD [INT]": a fourth word is parsed as the
                    // message's int argument, and any later words are ignored.
                    if (word.Length > 3)
                    {
                        receiver.SendMessage(word[2], int.Parse(word[3]));
                    }
                    else
                    {
                        receiver.SendMessage(word[2]);
                    }
                    break;
                case "click":
                    // This takes the first active scene object with that name, in creation order;
                    // prefab assets are never in the list. A Button's onClick listeners run.
                    // Objects without a Button get an OnClick message instead, as the
                    // SubMenuListener buttons that Buttons builds do.
                    var clicked = EngineHost.Objects.First(o => o.activeInHierarchy && o.name == word[1]);
                    if (clicked.GetComponent<Button>() is Button button)
                    {
                        button.onClick.Invoke();
                    }
                    else
                    {
                        clicked.SendMessage("OnClick");
                    }
                    break;
                case "spawn":
                    Object.Instantiate(Resources.Load(word[1]));
                    break;
                case "push":
                    var manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
                    // Step moves each active Rigidbody by velocity times deltaTime. So "push 0 0
                    // 10" followed by "wait 1" moves the active vehicle 10 units along z, provided
                    // it is active.
                    manager.Players[Constants.activePlayer].GetComponentInChildren<Rigidbody>().velocity = new Vector3(Number(word[1]), Number(word[2]), Number(word[3]));
                    break;
                case "hierarchy":
                    // Only root objects are listed here, because Print walks each root's children
                    // itself.
                    foreach (var root in EngineHost.Objects.Where(o => o.transform.parent == null))
                    {
                        Print(root.transform, "");
                    }
                    break;
                case "constants":
                    // GetFields returns the public fields, which are all static here, so
                    // GetValue(null) reads them.
                    foreach (var field in typeof(Constants).GetFields())
                    {
                        Console.WriteLine(field.Name + " = " + Show(field.GetValue(null)));
                    }
                    break;
                case "prefs":
                    // PlayerPrefs keeps its values in an ordinal SortedDictionary, so the keys
                    // print in sorted order.
                    foreach (var pref in EngineHost.Prefs)
                    {
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do '" + line + "': " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Arrays are joined with commas, for example "90,90,…" for a time table. A Sprite prints as
    /// its rect's size. Other values use invariant formatting, so floats print with '.'.
    /// </summary>
    static string Show(object value) => value switch
    {
        Array array => string.Join(",", array.Cast<object>()),
        Sprite sprite => "sprite " + sprite.rect.width + "x" + sprite.rect.height,
        null => "null",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture)
    };

    static void Print(Transform transform, string indent)
    {
        var o = transform.gameObject;
        // An inactive object is skipped along with its whole subtree, such as the Star objects,
        // which are created inactive.
        if (o.activeSelf)
        {
            var label = o.GetComponent<UILabel>();
            // Only objects that carry a UILabel get their text appended in quotes, such as
            // TimerLabel.
            Console.WriteLine(indent + o.name + " [" + o.tag + "] " + transform.position + (label != null ? " \"" + label.text + "\"" : ""));
            for (int i = 0; i < transform.childCount; i++)
            {
                Print(transform.GetChild(i), indent + "  ");
            }
        }
    }

    static GameObject Child(GameObject parent, string name, string tag = "Untagged", bool active = true)
    {
        var child = new GameObject(name) { tag = tag };
        // The child is parented before SetActive, so its active state is set when it is already
        // under the parent.
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>Scene 0 is the main menu, whose scripts are not in this project; scene n is the level scene of mode n-1.</summary>
    static void BuildScene(int index)
    {
        // Scene 0 builds no objects.
        if (index == 0)
        {
            return;
        }
        var mode = index - 1;
        var manager = new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
        // Index 1 is the Bike in both lists, which the lines below rely on. Each vehicle starts
        // inactive and carries a Rigidbody, so that push has something to move.
        manager.Players = (mode == 3 ? new[] { "Boat", "Bike", "Jetski" } : new[] { "Car", "Bike", "Truck" }).Select(name => new GameObject(name) { tag = "Player" }).ToArray();
        foreach (var vehicle in manager.Players)
        {
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<mycontrols>();
            vehicle.SetActive(false);
        }
        Child(manager.Players[1], "BikeBody", "BikeBody");
        for (int part = 1; part < 6; part++)
        {
            Child(manager.Players[1], "BikePart" + part);
        }
        var hud = new GameObject("HudMenu") { tag = "HudMenu" };
        // Only mode 3, the boat scene, gets the bike and boat handle controls.
        if (mode == 3)
        {
            Child(hud, "BikeControls", "bikehandle");
            Child(hud, "BoatControls", "boathandle");
        }
        var label = Child(hud, "TimerLabel");
        label.AddComponent<UILabel>();
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        if (mode == 1)
        {
            camera.AddComponent<SmoothFollow>();
        }
        else
        {
            camera.AddComponent<FollowTarget>();
        }
        // The Timer's timerLabel is the TimerLabel object that holds the UILabel.
        new GameObject("Timer").AddComponent<Timer>().timerLabel = label;
    }

    static GameObject Prefab(string path)
    {
        // The name is the text after the last '/'. A path without '/' gives LastIndexOf -1, so the
        // whole path is the name.
        var name = path.Substring(path.LastIndexOf('/') + 1);
        var prefab = new GameObject(name);
        // The mode is the index of the folder the path starts with, or -1 if it starts with none.
        var mode = Array.FindIndex(levelFolders, path.StartsWith);
        // Example: "Levels3D/Level012" gives mode 1 and name "Level012". Substring(6) is "12", and
        // 12 ≤ 15, so the prefab gets a startpos child at (10, 0.5, 32). "Levels3D/Level016" fails
        // the range check and falls through to the switch, where it matches no case.
        if (mode >= 0 && name.StartsWith("Level0") && int.TryParse(name.Substring(6), out var level) && level >= 1 && level <= (mode == 0 ? 30 : 15))
        {
            // The z offset of 20 + level gives each level its own start position.
            Child(prefab, "startpos", "startpos").transform.localPosition = new Vector3(10f, 0.5f, 20f + level);
            return prefab;
        }
        switch (path)
        {
            case "Menu/LevelClearMenu":
                prefab.tag = "LevelCompleteMenu";
                // The three stars Star1 to Star3 are created inactive, and the failed menu's
                // RatingManager gets an empty array instead.
                prefab.AddComponent<RatingManager>().stars = Enumerable.Range(1, 3).Select(star => Child(prefab, "Star" + star, active: false)).ToArray();
                Buttons(prefab, "NextButton", "RestartButton", "MenuButton");
                return prefab;
            case "Menu/LevelFailedMenu":
                prefab.tag = "GameOverMenu";
                prefab.AddComponent<RatingManager>().stars = new GameObject[0];
                Child(prefab, "Accident", "Accident");
                Child(prefab, "TimeOut", "TimeOut");
                Buttons(prefab, "RestartButton", "MenuButton");
                return prefab;
            case "Menu/RateUsMenu":
                prefab.tag = "RateUsMenu";
                Buttons(prefab, "LikeButton", "DisLikeButton");
                return prefab;
            case "Menu/PauseMenu":
                prefab.tag = "PauseMenu";
                Buttons(prefab, "ResumeButton", "RestartButton", "MenuButton");
                return prefab;
            case "Menu/QuitMenu":
                foreach (var choice in new[] { "Quit", "Cancel" })
                {
                    var button = Child(prefab, choice);
                    button.AddComponent<Button>();
                    button.AddComponent<QuitButtonListener>();
                }
                return prefab;
            case "Menu/Loading":
                prefab.AddComponent<Loading>();
                return prefab;
            case "FXIce":
            case "Description":
                return prefab;
        }
        // Any other path gives null. The object made above still exists, but Resources.Load drops
        // it from the scene list and caches null for that path.
        return null;
    }

    static void Buttons(GameObject menu, params string[] names)
    {
        foreach (var name in names)
        {
            // These buttons have no Button component, so "click" reaches them through the OnClick
            // message.
            Child(menu, name).AddComponent<SubMenuListener>();
        }
    }
}
