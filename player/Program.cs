/*
 * Runs the game's scenes without Unity and drives them one stdin command at a time. Main reads the
 * arguments and calls Boot. Boot resets Host, loads prefs, registers the resources and the three
 * scene builders, makes the root manager scripts and loads the first scene. Each later line goes
 * to Execute, which echoes it and either acts on Host (mouse, keys, time, pause, messages, static
 * settings) or prints state. Each scene builder is wrapped so that every GuiButton gets its rect
 * once the scene exists. An exception from one line is printed and the loop goes on; prefs are
 * saved at the end of input only if a prefs file was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The player: plays Unity's part for the game's scenes and reads one command a line (see the README).
public static class GamePlayer
{
    public static void Main(string[] args)
    {
        // Any argument other than "--prefs" and its value is taken as the scene, and the last one
        // wins. For example, "--prefs p.txt 2Main" gives prefs p.txt and scene 2Main. A trailing
        // "--prefs" with no value becomes the scene name.
        string prefsFile = null, scene = null;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--prefs" && i + 1 < args.Length) {
                prefsFile = args[++i];
            } else {
                scene = args[i];
            }
        }
        Boot(scene, prefsFile);
        string line;
        // Commands are read until end of input, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null) {
            // A script's exception is logged and the game goes on, as in Unity.
            try {
                Execute(line);
            } catch (Exception exception) {
                // Only the exception's type name and message are printed, so the output of a run
                // stays compact.
                Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
            }
        }
        // Prefs are written back only when a prefs file was named.
        if (prefsFile != null) {
            Host.SavePrefs();
        }
    }

    public static void Boot(string scene, string prefsFile)
    {
        // Host is cleared before prefs are loaded and resources registered, so nothing these steps
        // add is wiped by Reset.
        Host.PrefsFile = null;
        Host.Reset();
        if (prefsFile != null) {
            Host.LoadPrefs(prefsFile);
        }
        // Resources must exist before any scene builder runs, because MainScene.Build calls
        // Resources.Load on them.
        Assets.Register();
        RegisterScene("1Loading", LoadingScene.Build);
        RegisterScene(GameConfig.SCREEN_MAIN, MainScene.Build);
        RegisterScene(GameConfig.SCREEN_GAME_ROOM, RoomScene.Build);
        // The manager scripts are made at the root, outside every scene builder, before the first
        // scene loads.
        Build.Script<PlayerPref>("PlayerPref");
        Build.Script<PluginManager>("PluginManager");
        Build.Script<PaymentScript>("PaymentScript");
        Build.Script<SoundControllerScript>("SoundControllerScript");
        // With no scene argument, the run starts at "1Loading".
        Host.LoadScene(scene ?? "1Loading");
    }

    // After a scene is built the buttons get their rects, as the editor's "Fill buttonRect" did.
    static void RegisterScene(string name, Action build)
    {
        // The scene name is printed before the build, so the output shows each load.
        Host.RegisterScene(name, () => {
            Console.WriteLine("[scene] " + name);
            build();
            // AllObjects also returns inactive objects, which Find relies on. Buttons inside
            // hidden box children therefore get their rects too.
            foreach (GameObject gameObject in Host.AllObjects()) {
                foreach (GuiButton button in gameObject.GetComponents<GuiButton>()) {
                    button.FillButtonRect();
                }
            }
        });
    }

    public static void Execute(string line)
    {
        // Every line is echoed, even blank and "#" lines, so the output follows the input.
        Console.WriteLine("> " + line);
        // Splitting drops empty entries, so "tap   btnNext" yields just "tap" and "btnNext".
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" are comments and do nothing after the echo.
        if (words.Length == 0 || words[0].StartsWith("#")) {
            return;
        }
        switch (words[0]) {
            case "wait":
                // The seconds are parsed with the invariant culture, so "wait 0.5" works whatever
                // the machine's locale.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // A tap is one frame down and one frame up, then three more frames of time so the
                // press can take effect.
                Mouse(words, true);
                Mouse(words, false);
                Host.Run(3 * Host.FrameTime);
                break;
            case "press":
            case "drag":
            case "release":
                // Press and drag both hold the mouse down; only release lifts it.
                Mouse(words, words[0] != "release");
                break;
            case "key":
                // The key name is parsed ignoring case, so "key escape" gives KeyCode.Escape. One
                // frame then runs.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Host.Frame();
                break;
            case "pause":
            case "resume":
                Host.PauseApp(words[0] == "pause");
                Host.Frame();
                break;
            case "send":
                // Everything after the method name is rejoined with single spaces, so runs of
                // spaces collapse. A name Find cannot resolve makes Send return at once.
                Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
                break;
            case "menu":
                // The rest of the line is the menu item's name. The reply is "done" or "no such
                // item".
                Console.WriteLine(Host.RunContextMenu(Find(words[1]), string.Join(" ", words, 2, words.Length - 2)) ? "done" : "no such item");
                break;
            case "set":
                SetStatic(words[1], string.Join(" ", words, 2, words.Length - 2));
                break;
            case "scene":
                // One frame runs after the load request.
                Application.LoadLevel(words[1]);
                Host.Frame();
                break;
            case "objects":
                foreach (GameObject gameObject in Host.AllObjects()) {
                    // Only root objects start a tree, and PrintTree walks down from each, so no
                    // object is printed twice.
                    if (gameObject.transform.parent == null) {
                        PrintTree(gameObject.transform, "");
                    }
                }
                break;
            case "show":
                Show(Find(words[1]));
                break;
            case "screen":
                // Only enabled GUI textures and texts are listed, followed by the labels GUI
                // recorded.
                foreach (GUITexture guiTexture in Host.FindAll<GUITexture>()) {
                    if (guiTexture.enabled) {
                        // A GUITexture with no texture shows "-" in place of a texture name.
                        Console.WriteLine(guiTexture.name + ": " + (guiTexture.texture ? guiTexture.texture.name : "-") + " " + guiTexture.color);
                    }
                }
                foreach (GUIText guiText in Host.FindAll<GUIText>()) {
                    if (guiText.enabled) {
                        Console.WriteLine(guiText.name + ": \"" + guiText.text.Replace("\n", "\\n") + "\"");
                    }
                }
                foreach (string label in GUI.Labels) {
                    Console.WriteLine("label: \"" + label + "\"");
                }
                break;
            case "prefs":
                Console.WriteLine(Host.PrefsText());
                break;
            default:
                Console.WriteLine("unknown command");
                break;
        }
    }

    // "press NAME" or "press X Y": the mouse at a GuiButton's rect centre, an object's screen point,
    // or a pixel (origin bottom-left); a name that is no object is a virtual button.
    static void Mouse(string[] words, bool down)
    {
        Vector3 point;
        // Three or more words mean a pixel position, with origin at the bottom left.
        if (words.Length > 2) {
            point = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
        } else {
            GameObject target = Find(words[1]);
            // A name that is no object becomes a virtual button, so "press Fire1" sets the button
            // "Fire1" and runs a frame. Find has already printed "no object Fire1" by then.
            if (target == null) {
                Host.SetButton(words[1], down);
                Host.Frame();
                return;
            }
            GuiButton button = target.GetComponent<GuiButton>();
            if (button != null) {
                // The stored rect is first scaled and anchored the way GuiButton does it. Its
                // centre's y is then flipped from the rect's top-origin to the mouse's
                // bottom-origin. For example, Screen.height 960 with rect y 100 and height 50
                // gives 960 - 125 = 835.
                Rect rect = GuiButton.transformRect(button.buttonRect, GuiButton.getGUIScale(), button.rectAnchor);
                point = new Vector3(rect.x + rect.width * 0.5f, Screen.height - (rect.y + rect.height * 0.5f), 0f);
            } else {
                // Any other object is aimed at through Camera.main's projection of its world
                // position.
                point = Camera.main.WorldToScreenPoint(target.transform.position);
            }
        }
        // The mouse state takes effect when the next frame runs.
        Host.SetMouse(point.x, point.y, down);
        Host.Frame();
    }

    // An active object first, else an inactive one of that name.
    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, so the full list is searched next and its
        // first match by name is used.
        GameObject found = GameObject.Find(name);
        if (found == null) {
            found = Host.AllObjects().Find(gameObject => gameObject.name == name);
        }
        if (found == null) {
            Console.WriteLine("no object " + name);
        }
        return found;
    }

    // The argument goes as the type the receiving method takes, as a plugin's string or a typed call.
    static void Send(GameObject target, string method, string argument)
    {
        if (target == null) {
            return;
        }
        // Without a matching method, the argument is sent as its original string, or null when
        // there is none.
        object value = argument;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
            // Every method on every script is checked, public or not. The last match that takes at
            // least one parameter decides the type. For example, "send Obj SetCoin 5" with
            // SetCoin(int) sends the int 5.
            foreach (MethodInfo info in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
                if (argument != null && info.Name == method && info.GetParameters().Length > 0) {
                    value = Parse(argument, info.GetParameters()[0].ParameterType);
                }
            }
        }
        // SendMessage then calls the method on every script of the object that has it.
        target.SendMessage(method, value);
    }

    // "set GameConfig.ApkIndex 7", "set Application.platform Android": the build's settings and the
    // device, which Unity's build and the phone decide.
    static void SetStatic(string member, string text)
    {
        // The last dot splits the name, so "GameConfig.ApkIndex" gives the type "GameConfig" and
        // the member "ApkIndex".
        int dot = member.LastIndexOf('.');
        string typeName = member.Substring(0, dot), name = member.Substring(dot + 1);
        // The game's assembly is searched first; a miss retries the name in UnityEngine's assembly
        // with the "UnityEngine." prefix.
        Type type = typeof(GameConfig).Assembly.GetType(typeName) ?? typeof(Application).Assembly.GetType("UnityEngine." + typeName);
        // A public field is preferred over a property. Both are static, so they are set with a
        // null target.
        FieldInfo field = type.GetField(name);
        if (field != null) {
            field.SetValue(null, Parse(text, field.FieldType));
        } else {
            PropertyInfo property = type.GetProperty(name);
            property.SetValue(null, Parse(text, property.PropertyType));
        }
    }

    static object Parse(string text, Type type)
    {
        // Enums parse by name with case counted, unlike the "key" command. Everything else goes
        // through ChangeType with the invariant culture, so "1.5" becomes 1.5f for a float.
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void PrintTree(Transform transform, string indent)
    {
        // The object's own active flag is shown, and children are indented two more spaces per
        // level.
        Console.WriteLine(indent + transform.name + (transform.gameObject.activeSelf ? "" : " (inactive)"));
        foreach (Transform child in transform) {
            PrintTree(child, indent + "  ");
        }
    }

    static void Show(GameObject gameObject)
    {
        if (gameObject == null) {
            return;
        }
        Transform transform = gameObject.transform;
        // activeSelf and activeInHierarchy can differ: an object under an inactive parent prints
        // "active (not in hierarchy)".
        Console.WriteLine(gameObject.name + (gameObject.activeSelf ? " active" : " inactive") + (gameObject.activeInHierarchy ? "" : " (not in hierarchy)")
            + " tag=" + gameObject.tag + " parent=" + (transform.parent ? transform.parent.name : "-"));
        Console.WriteLine("  position " + transform.position + " local " + transform.localPosition + " euler " + transform.localEulerAngles + " scale " + transform.localScale);
        // Transform is skipped because its values are already on the position line. Other
        // behaviours are flagged when disabled.
        foreach (Component component in gameObject.GetComponents<Component>()) {
            if (component is Transform) {
                continue;
            }
            Behaviour behaviour = component as Behaviour;
            Console.WriteLine("  " + component.GetType().Name + (behaviour != null && !behaviour.enabled ? " (disabled)" : ""));
            if (component is Animation animation) {
                foreach (AnimationState state in animation) {
                    Console.WriteLine("    state " + state.name + (state.enabled ? " playing" : "") + " time " + state.time.ToString("0.00", CultureInfo.InvariantCulture));
                }
            }
            if (component is AudioSource audio) {
                Console.WriteLine("    isPlaying = " + audio.isPlaying);
            }
            // Only public instance fields are dumped, each formatted by Text.
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                Console.WriteLine("    " + field.Name + " = " + Text(field.GetValue(component)));
            }
        }
    }

    static string Text(object value)
    {
        // Unity objects print by name. A destroyed one tests false and prints "null".
        if (value is UnityEngine.Object unityObject) {
            return unityObject ? unityObject.name : "null";
        }
        // Strings are tested before IEnumerable because a string is also enumerable as characters.
        if (value is string text) {
            return "\"" + text.Replace("\n", "\\n") + "\"";
        }
        // Arrays and lists print their items recursively, inside brackets.
        if (value is IEnumerable list) {
            List<string> items = new List<string>();
            foreach (object item in list) {
                items.Add(Text(item));
            }
            return "[" + string.Join(", ", items) + "]";
        }
        // Enums from the game's assembly are excluded here so they fall through to ToString below
        // and print by name.
        if (value != null && value.GetType().Assembly == typeof(GameConfig).Assembly && !value.GetType().IsEnum) {
            // The game's own data (PrefData, ActorItem...): its public fields.
            List<string> fields = new List<string>();
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                fields.Add(field.Name + "=" + Text(field.GetValue(value)));
            }
            return "{" + string.Join(", ", fields) + "}";
        }
        // Anything else prints through invariant-culture conversion, so floats use a dot.
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
