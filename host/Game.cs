// The engine player's part: starts a fresh app run, runs frames at 60 a second and passes on the player's
// commands. Program reads them from standard input; tests call the same members.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public const float FrameTime = 1f / 60f;

    static bool s_quit;

    // True once `quit` ran or the game called Application.Quit.
    public static bool Over
    {
        get { return s_quit || Engine.QuitRequested; }
    }

    public static List<GameObject> Roots
    {
        get { return Engine.Roots; }
    }

    // The object at a scene path such as "UI/Menu/TC/bg" (inactive ones too), or null.
    public static GameObject Find(string path)
    {
        return Engine.FindPath(path);
    }

    // A fresh app run in this process: every static of the game and the stand-ins back at its start value,
    // the saved prefs read from prefsFile, the first scene loaded. Returns what was printed.
    public static string Start(string prefsFile)
    {
        return Capture(() =>
        {
            ResetStatics(typeof(UnityEngine.Object).Assembly, typeof(GameController).Assembly);
            s_quit = false;
            PlayerPrefs.path = prefsFile;
            Prefabs.Register();
            Scenes.Register();
            Engine.LoadScene(Scenes.First);
        });
    }

    // Runs one command line and returns what it printed (the game's own log lines included).
    public static string Run(string line)
    {
        return Capture(() => Execute(line.Trim()));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    public static void Wait(float seconds)
    {
        Frames(FramesFor(seconds));
    }

    static int FramesFor(float seconds)
    {
        return (int)Math.Round(seconds * 60f);
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter buffer = new StringWriter();
        Console.SetOut(buffer);
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e);
        }
        finally
        {
            Console.SetOut(console);
        }
        return buffer.ToString();
    }

    // Zero every static field, then run the type initializers again: the stand-ins first, as the game's read them.
    static void ResetStatics(params Assembly[] assemblies)
    {
        List<Type> types = new List<Type>();
        foreach (Assembly assembly in assemblies)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    continue;
                }
                types.Add(type);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
            }
        }
        // A second pass settles the initializers that read another type's statics (mousePosition reads Screen).
        for (int pass = 0; pass < 2; pass++)
        {
            foreach (Type type in types)
            {
                if (type.TypeInitializer != null)
                {
                    RerunInitializer(type.TypeInitializer);
                }
            }
        }
    }

    // TypeInitializer.Invoke(null, null) no longer runs a static constructor that already ran, so it is called from
    // a small emitted method instead.
    static void RerunInitializer(ConstructorInfo initializer)
    {
        DynamicMethod method = new DynamicMethod("rerun", null, Type.EmptyTypes, initializer.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, initializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }

    static void Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "wait":
                Wait(Number(argument, "seconds", 0f));
                break;
            case "tap":
                Tap(argument);
                Frames(1);
                break;
            case "hold":
                Hold(Number(argument, "seconds", 0f));
                break;
            case "drag":
                Drag(Number(argument, "pixels", float.NegativeInfinity));
                break;
            case "back":
                Engine.KeyUp(KeyCode.Escape);
                Frames(1);
                break;
            case "pause":
            case "resume":
                Engine.ApplicationPause(words[0] == "pause");
                Frames(1);
                break;
            case "answer":
                Answer(argument);
                break;
            case "net":
                Application.internetReachability = argument == "off"
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                s_quit = true;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // The command's number, at least min: a number of seconds is never negative, a drag's pixels may be.
    static float Number(string text, string unit, float min)
    {
        float number;
        if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < min)
        {
            throw new ArgumentException("not a number of " + unit + ": " + text);
        }
        return number;
    }

    // Presses the screen for the given time, then lets go and runs one more frame.
    static void Hold(float seconds)
    {
        Engine.mouseHeld = true;
        Frames(FramesFor(seconds));
        Engine.mouseHeld = false;
        Frames(1);
    }

    // Presses the screen, moves the pointer the given pixels along x over ten frames, lets go, and runs the three
    // seconds a scrolled list needs to settle.
    static void Drag(float pixels)
    {
        Engine.mouseHeld = true;
        Frames(1);
        for (int i = 0; i < 10; i++)
        {
            Engine.mousePosition += new Vector3(pixels / 10f, 0f, 0f);
            Frames(1);
        }
        Engine.mouseHeld = false;
        Wait(3f);
    }

    // An EZ GUI control gets its invoke event through OnInput; a UI button runs its onClick.
    static void Tap(string path)
    {
        GameObject go = Engine.FindPath(path);
        if (go == null)
        {
            Console.WriteLine("tap " + path + ": no such object");
            return;
        }
        if (!go.activeInHierarchy)
        {
            Console.WriteLine("tap " + path + ": hidden");
            return;
        }
        UIButton control = go.GetComponent<UIButton>();
        Button button = go.GetComponent<Button>();
        if (control != null && UIManager.instance != null && UIManager.instance.blockInput)
        {
            Console.WriteLine("tap " + path + ": input is blocked");
        }
        else if (control != null)
        {
            POINTER_INFO pointer = new POINTER_INFO();
            pointer.evt = control.whenToInvoke;
            control.OnInput(ref pointer);
        }
        else if (button != null)
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine("tap " + path + ": not a control");
        }
    }

    static void Answer(string answer)
    {
        AndroidDialog dialog = AndroidDialog.Current;
        if (dialog == null)
        {
            Console.WriteLine("answer: no dialog is open");
            return;
        }
        dialog.Answer(answer == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
    }

    // The state, balance and score, the visible screens, texts and controls, and any open popup or dialog.
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("state: " + Globals.eGameState);
        text.AppendLine("coins: " + PlayerPrefs.GetInt("CoinBalance", 100));
        GameObject ui = Engine.FindPath("UI");
        GameController controller = ui != null ? ui.GetComponent<GameController>() : null;
        if (controller != null)
        {
            text.AppendLine("score: " + controller.CurrentScore);
            List<string> screens = new List<string>();
            foreach (Transform screen in ui.transform)
            {
                if (screen.gameObject.activeSelf)
                {
                    screens.Add(screen.name);
                }
            }
            text.AppendLine("screens: " + string.Join(", ", screens));
        }
        if (UIManager.instance != null && UIManager.instance.blockInput)
        {
            text.AppendLine("input: blocked");
        }
        List<string> controls = new List<string>();
        text.AppendLine("texts:");
        foreach (GameObject root in Engine.Roots)
        {
            foreach (SpriteText label in root.GetComponentsInChildren<SpriteText>(false))
            {
                text.AppendLine("  " + PathOf(label.transform) + ": \"" + label.Text + "\"");
            }
            foreach (UIButton control in root.GetComponentsInChildren<UIButton>(false))
            {
                controls.Add(PathOf(control.transform) + (control.controlIsEnabled ? "" : " (disabled)"));
            }
            foreach (Button button in root.GetComponentsInChildren<Button>(false))
            {
                controls.Add(PathOf(button.transform));
            }
        }
        text.AppendLine("controls: " + string.Join(", ", controls));
        GameObject popup = GenericPopup.m_gameObject;
        if (popup != null && popup.activeInHierarchy)
        {
            text.Append("popup: " + Label(popup, "CC/heading") + " | " + Label(popup, "CC/msg1") + " | " + Label(popup, "CC/msg2"));
            foreach (string name in new[] { "confirm_button", "yes_button", "no_button" })
            {
                Transform button = popup.transform.Find("CC/" + name);
                if (button != null && button.gameObject.activeSelf)
                {
                    text.Append(" [" + name + "]");
                }
            }
            text.AppendLine();
        }
        AndroidDialog dialog = AndroidDialog.Current;
        if (dialog != null)
        {
            text.AppendLine("dialog: " + dialog.title + " | " + dialog.message);
        }
        return text.ToString();
    }

    static string Label(GameObject parent, string path)
    {
        Transform found = parent.transform.Find(path);
        SpriteText label = found != null ? found.GetComponent<SpriteText>() : null;
        return label != null ? label.Text : string.Empty;
    }

    public static string PathOf(Transform transform)
    {
        string path = transform.name;
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            path = t.name + "/" + path;
        }
        return path;
    }
}
