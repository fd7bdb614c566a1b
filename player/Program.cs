// The start: registers the scene builders, loads "title", runs frames in real time and takes one
// command a line, from standard input or from the file named as the first argument.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own besides the culture below, so Run, Swipe, Call and Show can also be
/// called directly, not only from the command loop in Main.
/// </summary>
public static class Player
{
    /// <summary>
    /// Commands are parsed with the invariant culture, so "0.5" reads as one half whatever the
    /// machine's locale; F and the argument conversion in Call both use it.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        // Engine.Scenes must hold the builders, keyed by scene name, before the first load names
        // one.
        Scenes.Register();
        SceneManager.LoadScene("title");
        // The reader thread adds lines and the main thread takes them, so the frame loop never
        // blocks on input.
        var lines = new BlockingCollection<string>();
        // A background thread does not keep the process alive, so "quit" can return from Main
        // while this thread still waits in ReadLine on the console.
        new Thread(() =>
        {
            using TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            for (string line; (line = reader.ReadLine()) != null;) lines.Add(line);
            // Marking the end of input lets IsCompleted turn true once the last queued line is
            // taken, which ends the loop in Main.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!lines.IsCompleted)
        {
            // TryTake without a timeout returns at once, so while no line is waiting a frame runs
            // each pass and the game keeps moving in real time between commands.
            if (!lines.TryTake(out string line)) { Engine.Frame(); continue; }
            // Blank lines and lines starting with "#" are dropped without an echo and without
            // running a frame.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line.Trim() == "quit") return;
            // Splitting with RemoveEmptyEntries keeps repeated spaces from making empty words. An
            // exception from Call's m.Invoke arrives wrapped, so the inner exception's message is
            // printed. A failed command only prints an error and the loop goes on.
            try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    /// <summary>
    /// A word that is not a number throws FormatException, and a missing word throws
    /// IndexOutOfRangeException in Run; Main reports either as an error.
    /// </summary>
    static float F(string s) => float.Parse(s, inv);

    /// <summary>One command; each runs at least one frame.</summary>
    public static void Run(string[] w)
    {
        // Main never passes an empty array here, since blank lines are skipped before Run.
        switch (w[0])
        {
            case "wait": Engine.Run(F(w[1])); break;
            case "tap":
                // Press and release each get a frame of their own, so the pressed state lasts one
                // full frame before the release is seen.
                Engine.Press(F(w[1]), F(w[2]));
                Engine.Frame();
                Engine.Release();
                Engine.Frame();
                break;
            case "swipe":
                // Without a sixth word the swipe takes 0.5 seconds.
                Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.5f);
                break;
            // The words after the target go to Call as its arguments; the frame afterwards lets
            // the call's effects run.
            case "call": Call(w[1], w.Skip(2).ToArray()); Engine.Frame(); break;
            // The name must match a DeviceOrientation member exactly, or Enum.Parse throws and
            // Main prints the error.
            case "orient": Input.deviceOrientation = Enum.Parse<DeviceOrientation>(w[1]); Engine.Frame(); break;
            // The frame runs before printing, so the listing shows the state after the previous
            // command has taken effect.
            case "show": Engine.Frame(); Show(); break;
            case "files":
                Engine.Frame();
                // Sorting by path keeps the listing order stable from one run to the next.
                foreach (string f in Directory.GetFiles(Application.persistentDataPath).OrderBy(f => f))
                    Console.WriteLine("  " + Path.GetFileName(f) + "  " + new FileInfo(f).Length + " bytes");
                break;
            default: Engine.Frame(); Console.WriteLine("commands: wait S | tap X Y | swipe X1 Y1 X2 Y2 [S] | call Type[#N].Method [args] | orient NAME | show | files | quit"); break;
        }
    }

    /// <summary>
    /// t is the fraction of the requested time that has passed, read from a stopwatch after each
    /// frame, so the number of in-between points depends on how long frames take. With seconds 0.5,
    /// a frame ending 0.25 s in gives t = 0.5 and the pointer moves to the midpoint. With seconds
    /// 0, t becomes infinite after the first pass, so one move at the start point runs and then the
    /// jump to the end.
    /// </summary>
    public static void Swipe(float x1, float y1, float x2, float y2, float seconds)
    {
        Engine.Press(x1, y1);
        // The press gets a frame at the start point before any movement, so scripts see the press
        // where it began.
        Engine.Frame();
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (float t = 0; t < 1; t = (float)clock.Elapsed.TotalSeconds / seconds)
        {
            Engine.Move(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
            Engine.Frame();
        }
        // The loop stops once t reaches 1 without moving there, so the exact end point is set
        // here.
        Engine.Move(x2, y2);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    /// <summary>What a button or an event trigger does: Type[#N].Method on the N-th active component of that type.</summary>
    public static object Call(string target, params string[] args)
    {
        // "Type#2.Method" gives the type name "Type", the index 2 and the method name "Method". A
        // target without "." fails on parts[1] with IndexOutOfRangeException.
        string[] parts = target.Split('.');
        string[] typeIndex = parts[0].Split('#');
        // Without "#N" the first matching component is used; N counts from 0.
        int n = typeIndex.Length > 1 ? int.Parse(typeIndex[1]) : 0;
        // The assembly holding the app's scripts is searched before the engine's, and only the
        // simple type name is compared, so an app type wins over an engine type of the same name.
        Type type = new[] { typeof(Capture).Assembly, typeof(GameObject).Assembly }
            .Select(a => a.GetTypes().FirstOrDefault(t => t.Name == typeIndex[0])).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("no type " + typeIndex[0]);
        // Components are taken in Engine.Objects order from objects active in the hierarchy.
        // IsInstanceOfType also accepts subclasses of the type. An index past the last match gives
        // null from ElementAtOrDefault, which becomes the error.
        Component c = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>())
            .Where(type.IsInstanceOfType).ElementAtOrDefault(n) ?? throw new ArgumentException("no active " + parts[0]);
        // Overloads are told apart only by name and by the word count from Arity. GetMethods
        // returns public methods only. Where two match, the first one returned wins.
        MethodInfo m = type.GetMethods().FirstOrDefault(mi => mi.Name == parts[1] && Arity(mi) == args.Length)
            ?? throw new ArgumentException("no method " + parts[1] + " taking " + args.Length + " values");
        // i is captured by the lambda and advanced as each parameter takes its words; ToArray runs
        // the parameters in order, so words are used left to right. For Method(PointerEventData,
        // int) with "100 200 3", the event's position is (100, 200) and the int is 3.
        int i = 0;
        // The event is created with a null event system; only its position is set.
        object[] values = m.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData)
            ? new PointerEventData(null) { position = new Vector2(F(args[i++]), F(args[i++])) }
            : Convert.ChangeType(args[i++], p.ParameterType, inv)).ToArray();
        object result = m.Invoke(c, values);
        // Only non-void methods print a result.
        if (m.ReturnType != typeof(void)) Console.WriteLine("  = " + result);
        return result;
    }

    /// <summary>
    /// A PointerEventData parameter takes two words, x and y; every other parameter takes one.
    /// </summary>
    static int Arity(MethodInfo m) => m.GetParameters().Sum(p => p.ParameterType == typeof(PointerEventData) ? 2 : 1);

    /// <summary>The loaded scenes, active Texts, the named panels that are active, buttons and image sizes.</summary>
    public static void Show()
    {
        Console.WriteLine("scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
        // activeInHierarchy is false when an object or any of its parents is inactive, so children
        // of a hidden panel are left out too.
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            if (Scenes.Panels.Contains(g)) Console.WriteLine("  [" + g.name + "]");
            // Text components with no text are skipped, and line breaks become spaces so each
            // entry stays on one output line.
            if (g.GetComponent<Text>() is Text t && t.text.Length > 0) Console.WriteLine("  " + g.name + ": " + t.text.Replace("\n", " "));
            // A button that is not interactable is listed with a note that it cannot be pressed.
            if (g.GetComponent<Button>() is Button b) Console.WriteLine("  (" + g.name + (b.interactable ? ")" : ": 押せません)"));
            // A RawImage is listed only once it has a texture, with that texture's size.
            if (g.GetComponent<RawImage>() is RawImage r && r.texture != null) Console.WriteLine("  " + g.name + ": " + r.texture.width + "x" + r.texture.height);
        }
    }
}
