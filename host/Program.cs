/*
 * Drives the game from text commands. Main opens the prefs file, builds the scene through Start,
 * feeds each stdin line to Execute and prints what comes back, then saves prefs when input ends.
 * Execute parses one command, applies it through Object, Send, Set or Engine, and then advances
 * one frame; wait and show return before that extra frame. Send and Set use reflection, with
 * Convert turning text into typed values. Show and Widgets walk the active objects under UIRoot to
 * print the visible screen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host: plays Unity's part. It loads the scene, runs frames at a fixed step and passes on the
/// player's commands read from stdin, one a line (see README).
/// </summary>
public static class Program
{
    /// <summary>
    /// One thirtieth of a second, about 0.0333; this is the step for the frame each command
    /// advances and for every frame wait runs.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public static void Main(string[] args)
    {
        // Prefs are opened before the scene is built, so anything that reads PlayerPrefs while the
        // scene loads sees the saved values. The path comes from PLAYERPREFS_FILE, or
        // playerprefs.prefs when that variable is unset.
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs");
        Start();
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            string output = Execute(line);
            // Empty results, such as those from comments, blank lines and wait, print nothing.
            if (output.Length > 0) Console.Write(output);
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Engine.Clear();
        // screen calls this again after changing the screen size, so the scene is cleared and
        // built anew at the new dimensions.
        Engine.Load(GameScene.Build);
    }

    // Runs one command, then one frame; returns what it printed.
    public static string Execute(string line)
    {
        // Splits on single spaces and drops empty entries. For example, "send MainMenu OnClick a
        // b" gives five words, and Send receives "a b" as its argument. Blank lines and lines
        // starting with # return without running a frame.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        var output = new StringBuilder();
        try
        {
            switch (words[0])
            {
                case "send": Send(Object(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                case "tap": FingerGestures.Tap(new Vector2(0, 0), int.Parse(words[1])); break;
                // The key name must match a KeyCode member exactly; otherwise Enum.Parse throws
                // and the catch below reports it.
                case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
                case "slider": Object(words[1]).GetComponent<UISlider>().sliderValue = float.Parse(words[2], CultureInfo.InvariantCulture); break;
                case "gui": Engine.ClickGUI(string.Join(" ", words.Skip(1))); break;
                case "screen":
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    Start();
                    break;
                case "set": Set(Object(words[1]), words[2], words[3], string.Join(" ", words.Skip(4))); break;
                // wait and show return before the trailing Step. wait therefore advances only the
                // time it asks Engine.Run for, and show leaves the frame count unchanged.
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameTime); return "";
                case "show": Show(output); return output.ToString();
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Reflection wraps exceptions thrown inside invoked members, so the loop unwraps them
            // to report the real type and message. Too few words throw IndexOutOfRangeException,
            // reported the same way. No frame is run after an error.
            return "error: " + e.GetType().Name + ": " + e.Message + "\n";
        }
        // Every successful command other than wait and show advances exactly one frame.
        Engine.Step(FrameTime);
        return output.ToString();
    }

    /// <summary>
    /// Matches the exact name. When several objects share it, the first one active in the hierarchy
    /// wins, so an inactive template under Prefabs is only picked when no active object has that
    /// name.
    /// </summary>
    static GameObject Object(string name)
    {
        GameObject[] found = Engine.Objects.Where(go => go.name == name).ToArray();
        if (found.Length == 0) throw new ArgumentException("no object named " + name);
        return found.FirstOrDefault(go => go.activeInHierarchy) ?? found[0];
    }

    // A button's message, or any message; an OnTrigger message carries the runner's collider.
    static void Send(GameObject target, string message, string arg)
    {
        // OnTrigger messages ignore any argument and pass the Collider of the Player-tagged object
        // instead.
        if (message.StartsWith("OnTrigger"))
        {
            target.SendMessage(message, GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>());
            return;
        }
        if (arg == null)
        {
            target.SendMessage(message);
            return;
        }
        // The argument takes the type of the first method of that name that it converts to.
        foreach (MethodInfo method in target.GetComponents<Component>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == message && m.GetParameters().Length == 1))
        {
            // Checks every one-parameter method with that name on every component, in component
            // order. The first whose parameter type Convert accepts fixes the value; for example,
            // "5" sent to a method taking int arrives as the number 5.
            object value;
            try { value = Convert(arg, method.GetParameters()[0].ParameterType); }
            catch (Exception) { continue; }
            target.SendMessage(message, value);
            return;
        }
        // No method matched or converted, so the raw string is sent.
        target.SendMessage(message, arg);
    }

    // A value that the inspector or the missing gameplay would set.
    static void Set(GameObject target, string componentName, string memberName, string value)
    {
        // The component is matched by its type's short name, and First throws when none matches.
        // Fields are tried before properties, including non-public ones; if neither exists,
        // property is null and the call throws, which Execute reports as an error.
        object component = componentName == "Transform" ? target.transform
            : target.GetComponents<Component>().First(c => c.GetType().Name == componentName);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo field = component.GetType().GetField(memberName, flags);
        if (field != null)
        {
            field.SetValue(component, Convert(value, field.FieldType));
            return;
        }
        PropertyInfo property = component.GetType().GetProperty(memberName, flags);
        property.SetValue(component, Convert(value, property.PropertyType));
    }

    /// <summary>
    /// Conversion is tried in this order: enums by name, then Vector3 from "x,y,z" with invariant
    /// decimals, then string and object unchanged, then non-Unity types with a string constructor,
    /// and finally ChangeType. For example, "0,1.5,-2" becomes Vector3(0, 1.5, -2), while "1,2"
    /// throws on v[2].
    /// </summary>
    static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        if (type == typeof(Vector3))
        {
            float[] v = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(string) || type == typeof(object)) return value;
        ConstructorInfo fromString = type.GetConstructor(new[] { typeof(string) });
        if (fromString != null && !typeof(UnityEngine.Object).IsAssignableFrom(type)) return fromString.Invoke(new object[] { value });
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // The screen: menu state, each active menu's visible labels and sprites, dialogs, sounds, figures.
    static void Show(StringBuilder o)
    {
        // Reads each manager through its Instance getter; if one is missing, the first use throws
        // and Execute reports the error.
        MenuManager menus = MenuManager.Instance;
        GameManager game = GameManager.Instance;
        DataManager data = DataManager.Instance;
        StatsManager stats = StatsManager.Instance;
        o.AppendLine("== menu: " + menus.currentMenuState + " (previous " + menus.previousMenuState + "), game: " + game.currentState.Name
            + (data.isGamePaused ? ", paused" : "") + ", time " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s");
        // Only active objects whose direct parent is UIRoot become sections; Widgets then walks
        // each section's children.
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy && go.transform.parent != null && go.transform.parent.name == "UIRoot"))
        {
            o.AppendLine("[" + go.name + "]");
            Widgets(go.transform, o);
        }
        Playr runner = game.Player;
        o.AppendLine("world: runner " + runner.transform.position + " " + runner.currentState.Name + ", turning " + runner.TurningDirection
            + (runner.allowTurnInput ? ", turn allowed" : "") + (runner.IsTrippingEnable ? "" : ", no tripping") + (runner.IsDoingTrickJump() ? ", trick jump" : "")
            + ", camera " + GameObject.FindGameObjectWithTag("MainCamera").transform.position + ", UI scale " + GameObject.Find("UIRoot").transform.localScale);
        o.Append("sounds:");
        SoundsManager sounds = SoundsManager.Instance;
        // Lists each playing source by clip name and volume to at most two decimals, for example
        // RoofStep1(0.5).
        foreach (AudioSource source in sounds.GetComponents<AudioSource>().Where(s => s.isPlaying))
            o.Append(" " + source.clip.name + string.Format(CultureInfo.InvariantCulture, "({0:0.##})", source.volume));
        GameObject music = Engine.Objects.FirstOrDefault(go => go.name == "MainMenuMusic");
        if (music != null && music.activeInHierarchy) o.Append(" MainMenuMusic");
        // AppendLine ends the sounds line. The listener note is added only when the main camera's
        // AudioListener is disabled.
        o.AppendLine(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled ? "" : " (listener off)");
        o.AppendLine("coins " + data.GetTotalCoins() + ", wings " + data.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount
            + ", boosts " + data.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount + ", mega boosts " + data.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount
            + ", deaths " + data.DeathCounter + ", multiplier " + data.GetMultiplier() + ", tutorial " + (data.isTutorialOn ? "on" : "off"));
        o.AppendLine("saved: high score " + stats.HighestScore + ", longest run " + stats.LongestRun + ", distance " + stats.TotalDistanceCovered
            + ", games " + stats.TotalGamesPlayed + ", most coins " + stats.MostCoinsPicked + ", total scores " + stats.TotalScores
            + ", Audio " + PlayerPrefs.GetInt("Audio", 0) + ", RateUs " + PlayerPrefs.GetInt("RateUs", 0));
        o.AppendLine("services: ads [" + string.Join(", ", ConsoliGSSUtills.shown) + "]" + (ConsoliGSSUtills.bannerShowing ? " banner" : "")
            + (ConsoliGSSUtills.adsRemoved ? " ads removed" : "") + ", signed in " + GooglePlayCenterWrapper.isSignedIn()
            + ", achievements shown " + GooglePlayCenterWrapper.achievementsShown + ", purchases asked [" + string.Join(", ", GSSInAppPurchases.asked) + "]");
        if (Engine.GUIDrawn.Any()) o.AppendLine("gui: " + string.Join(" ", Engine.GUIDrawn));
    }

    /// <summary>
    /// Depth-first walk. An inactive child is skipped together with its subtree, and so is a child
    /// holding a Menu. One object can print up to three lines: one for a non-blank label, one for a
    /// sprite and one for a slider.
    /// </summary>
    static void Widgets(Transform parent, StringBuilder o)
    {
        foreach (Transform child in parent)
        {
            GameObject go = child.gameObject;
            if (!go.activeInHierarchy || go.GetComponent<Menu>() != null) continue;
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            UISlider slider = go.GetComponent<UISlider>();
            // Newlines become " / " so each label stays on one output line.
            if (label != null && label.text.Trim().Length > 0) o.AppendLine("  " + go.name + ": " + label.text.Replace("\n", " / "));
            if (sprite != null) o.AppendLine("  " + go.name + ": (" + sprite.spriteName + ")");
            if (slider != null) o.AppendLine("  " + go.name + ": " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            Widgets(child, o);
        }
    }
}
