// The start: plays the Unity engine's part for the game's scripts. It builds the two scenes in
// code, the way Unity would load them, runs the frame loop, and turns typed commands into the
// button presses and physics contacts that Unity would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame at 60 frames a second, so "frames 60" passes one second of frame time.
    /// </summary>
    const float FrameSeconds = 1f / 60f;

    static int sceneIndex;

    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>Loads scene 0, then plays the commands until the input ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        // Static state outlives a run, so a second Run in the same process starts with quit
        // cleared.
        SceneManager.quitRequested = false;
        LoadScene(0);
        string line;
        // Quit is checked before reading, so lines after a quitting command are never read.
        while (!SceneManager.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // The echo marks where each command's output starts; the tests cut the output at it.
            Console.WriteLine("> " + line);
            try
            {
                // A missing word, a bad number or an unknown ad result throws one of the caught
                // types and only this line is dropped; the same types thrown by a script land here
                // too.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("cannot read " + line);
            }
            // A load asked for during the command runs only once the command is over, even when it
            // failed.
            if (SceneManager.requestedScene >= 0)
            {
                LoadScene(SceneManager.requestedScene);
            }
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "frames":
                // The count is parsed on every pass; zero or a negative count runs no frame.
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    SceneManager.Frame(FrameSeconds);
                }
                break;
            case "trigger":
                Contact(words[1], 0);
                break;
            case "touch":
                Contact(words[1], int.Parse(words[2]));
                break;
            case "ad":
                // ready is set before the name is parsed, so an unknown name leaves ready true
                // with the previous result. Names match ShowResult ignoring case.
                Advertisement.ready = words[1] != "none";
                if (Advertisement.ready)
                {
                    Advertisement.result = (ShowResult)Enum.Parse(typeof(ShowResult), words[1], true);
                }
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (KeyValuePair<string, int> pair in PlayerPrefs.All)
                {
                    Console.WriteLine(pair.Key + " = " + pair.Value);
                }
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>What a button's onClick does: calls a public method of the scene's script.</summary>
    static void Click(string target, string number)
    {
        string[] parts = target.Split('.');
        // Scripts match by simple type name, and the first found among active objects wins.
        MonoBehaviour script = SceneManager.ActiveObjects().SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (script == null)
        {
            Console.WriteLine("unknown script " + parts[0]);
            return;
        }
        // GetMethod by name alone throws AmbiguousMatchException for a public method with
        // overloads.
        MethodInfo method = parts.Length < 2 ? null : script.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        if (method == null)
        {
            Console.WriteLine("unknown method " + target);
            return;
        }
        // An int parameter takes the number when one is given; any other parameter takes its
        // default, which is DBNull.Value when it has none.
        object[] args = method.GetParameters()
            .Select(p => number != null && p.ParameterType == typeof(int) ? int.Parse(number) : p.DefaultValue)
            .ToArray();
        SceneManager.Call(script, method.Name, args);
    }

    /// <summary>
    /// The player's car enters the trigger of the named object (frames 0), or stays in contact
    /// with it for that many frames and then leaves it.
    /// </summary>
    static void Contact(string name, int frames)
    {
        GameScript game = UnityEngine.Object.FindObjectOfType<GameScript>();
        // Every level has parts with the same names, so the one hit is whichever GameObject.Find
        // returns first.
        GameObject other = GameObject.Find(name);
        if (game == null || game.Player == null || other == null)
        {
            Console.WriteLine("unknown object " + name);
            return;
        }
        // Zero frames means a trigger: only OnTriggerEnter, with the other object's Collider.
        if (frames == 0)
        {
            game.Player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
            return;
        }
        // Each frame sends OnCollisionStay before stepping, then one OnCollisionExit ends the
        // contact; 90 frames make 1.5 seconds.
        for (int i = 0; i < frames; i++)
        {
            game.Player.SendMessage("OnCollisionStay", new Collision(other));
            SceneManager.Frame(FrameSeconds);
        }
        game.Player.SendMessage("OnCollisionExit", new Collision(other));
    }

    static void Show()
    {
        // InvariantCulture keeps a dot as the decimal mark whatever the machine's locale.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} timeScale {1} audio paused {2}", sceneIndex, Time.timeScale, AudioListener.pause));
        foreach (GameObject gameObject in SceneManager.ActiveObjects())
        {
            string line = "  " + gameObject.name;
            Text text = gameObject.GetComponent<Text>();
            Button button = gameObject.GetComponent<Button>();
            if (text != null)
            {
                // Newlines are escaped so each object stays on one output line.
                line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
            }
            if (button != null)
            {
                line += " interactable " + button.interactable + " sprite " + (button.image.sprite == null ? "none" : button.image.sprite.name);
            }
            // Only cameras and scripts have their on or off state listed.
            foreach (Behaviour behaviour in gameObject.GetComponents<Behaviour>().Where(b => b is Camera || b is MonoBehaviour))
            {
                line += " " + behaviour.GetType().Name + (behaviour.enabled ? " on" : " off");
            }
            Console.WriteLine(line);
        }
        GameScript game = UnityEngine.Object.FindObjectOfType<GameScript>();
        if (game != null && game.Player != null)
        {
            Transform car = game.Player.transform;
            Console.WriteLine("player " + car.gameObject.name + " at " + car.position + " angles " + car.eulerAngles
                + " kinematic " + game.Player.GetComponent<Rigidbody>().isKinematic);
        }
    }

    /// <summary>Drops the old scene, builds the new one, wakes its scripts and runs its first frame.</summary>
    static void LoadScene(int index)
    {
        SceneManager.Clear();
        sceneIndex = index;
        // Any index other than 0 builds the same level scene; which of the 15 levels is played is
        // left to the scripts.
        if (index == 0)
        {
            BuildMenu();
        }
        else
        {
            BuildLevel();
        }
        // Scripts wake only after the whole scene is built and wired, so they find every field
        // filled.
        SceneManager.AwakeAll();
        SceneManager.Frame(FrameSeconds);
    }

    static void BuildMenu()
    {
        MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
        new GameObject("AdsCallerManager").AddComponent<AdsCallerManager>();
        Dictionary<string, object> given = new Dictionary<string, object>();
        given["Cars"] = Prefabs();
        given["LevelsBtns"] = Enumerable.Range(0, 15).Select(i => ((Button)Make("LevelsBtns" + i, typeof(Button))).gameObject).ToArray();
        Wire(menu, given, new Dictionary<string, int> { { "LockedImg", 14 } });
        menu.mainCam.gameObject.AddComponent<CameraBehaviour>().enabled = false;
        menu.priceText.text = "0";
        foreach (GameObject hidden in new[] { menu.TopBar, menu.buyCarBtn.gameObject, menu.Lockimage })
        {
            hidden.SetActive(false);
        }
        HidePanels(menu, "BgPanel");
    }

    static void BuildLevel()
    {
        GameObject controller = new GameObject("GameController");
        GameScript game = controller.AddComponent<GameScript>();
        new GameObject("AdsCallerManager").AddComponent<AdsCallerManager>();
        Dictionary<string, object> given = new Dictionary<string, object>();
        // Level cars carry the two contact scripts and a Rigidbody, which Show reads from the
        // player without a null check.
        given["Cars"] = Prefabs(typeof(Rigidbody), typeof(CollisionDetector), typeof(Finish));
        given["Player"] = null;
        Wire(game, given, new Dictionary<string, int> { { "Levels", 15 }, { "CarInstPoints", 15 } });
        for (int i = 0; i < 15; i++)
        {
            // Level i spawns at x = 100·i, turned 20·i degrees about y; level 5 (i = 4) starts at
            // x 400, facing 80.
            game.CarInstPoints[i].transform.position = new Vector3(100 * i, 0, 0);
            game.CarInstPoints[i].transform.eulerAngles = new Vector3(0, 20 * i, 0);
            GameObject level = game.Levels[i];
            level.SetActive(false);
            // Each level lies along z at its own x: Failed at -50, Ramp at 100, Checkpoint at 200,
            // Finish at 400. Only the Ramp is tagged Collide and only the Checkpoint Trigger.
            Part(level, "Finish", "Untagged", 100 * i, 400);
            Part(level, "Failed", "Untagged", 100 * i, -50);
            Part(level, "Ramp", "Collide", 100 * i, 100);
            GameObject checkpoint = Part(level, "Checkpoint", "Trigger", 100 * i, 200);
            // The respawn pose sits under the checkpoint, 1 above the ground and turned 90
            // degrees, e.g. (0, 1, 200) in the first level.
            GameObject pose = new GameObject("RespawnPoint");
            pose.transform.parent = checkpoint.transform;
            pose.transform.position = new Vector3(100 * i, 1, 200);
            pose.transform.eulerAngles = new Vector3(0, 90, 0);
        }
        GameObject cinematic = new GameObject("Cinematic Camera System");
        ((Camera)Make("Cinematic Camera", typeof(Camera))).transform.parent = cinematic.transform;
        GameObject pivot = new GameObject("Pivot");
        Camera follow = (Camera)Make("Follow Camera", typeof(Camera));
        follow.enabled = false;
        follow.transform.parent = pivot.transform;
        GameObject fireWorks = new GameObject("FireWorks");
        for (int i = 0; i < 4; i++)
        {
            GameObject firework = new GameObject("FireWork" + i);
            firework.SetActive(false);
            firework.transform.parent = fireWorks.transform;
        }
        game.ControllsPanel.AddComponent<CanvasGroup>();
        // 125.4 seconds, which the timer shows as 2:5.
        game.totalTime = 125.4f;
        HidePanels(game, "InformationPanel");
    }

    static GameObject Part(GameObject level, string name, string tag, float x, float z)
    {
        GameObject part = ((Collider)Make(name, typeof(Collider))).gameObject;
        part.tag = tag;
        part.transform.position = new Vector3(x, 0, z);
        part.transform.parent = level.transform;
        return part;
    }

    /// <summary>Ten car prefabs, "Car0" to "Car9", out of the scene, with those components.</summary>
    static GameObject[] Prefabs(params Type[] components)
    {
        GameObject[] cars = new GameObject[10];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = new GameObject("Car" + i);
            foreach (Type type in components)
            {
                cars[i].AddComponent(type);
            }
            // The GameObject constructor put each car among the scene's roots; taking it off keeps
            // it out of the scene, like a prefab asset, for Instantiate to copy.
            SceneManager.roots.Remove(cars[i]);
        }
        return cars;
    }

    /// <summary>
    /// Gives each public reference field of the script what a scene file would: the given value,
    /// else an object named after the field (arrays: one for each entry, named with its index)
    /// holding the component of the field's type, or a blank asset of that name.
    /// </summary>
    static void Wire(MonoBehaviour script, Dictionary<string, object> given, Dictionary<string, int> lengths)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // A given value wins even when it is null: Player stays empty for the script to fill,
            // instead of getting a made object.
            if (given.ContainsKey(field.Name))
            {
                field.SetValue(script, given[field.Name]);
            }
            else if (type.IsArray)
            {
                // Every public array field that is not given needs an entry in lengths, or the
                // lookup throws KeyNotFoundException; Levels gets 15 entries, Levels0 to Levels14.
                Array entries = Array.CreateInstance(type.GetElementType(), lengths[field.Name]);
                for (int i = 0; i < entries.Length; i++)
                {
                    entries.SetValue(Make(field.Name + i, type.GetElementType()), i);
                }
                field.SetValue(script, entries);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                field.SetValue(script, Make(field.Name, type));
            }
        }
    }

    static UnityEngine.Object Make(string name, Type type)
    {
        // Sprites and clips are assets, not scene objects: they get a name but no GameObject.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        GameObject gameObject = new GameObject(name);
        if (type == typeof(GameObject))
        {
            return gameObject;
        }
        // The Image goes on first so the button's object holds one, which Show reads through
        // button.image.
        if (type == typeof(Button))
        {
            gameObject.AddComponent<Image>();
        }
        // Any other type must be a Component type with a public parameterless constructor, or
        // AddComponent throws.
        return gameObject.AddComponent(type);
    }

    /// <summary>Every panel field of the script starts inactive but the one named.</summary>
    static void HidePanels(MonoBehaviour script, string shown)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Chosen by name alone: every public field ending in Panel must already hold a wired
            // GameObject, or the cast or SetActive throws.
            if (field.Name.EndsWith("Panel") && field.Name != shown)
            {
                ((GameObject)field.GetValue(script)).SetActive(false);
            }
        }
    }
}
