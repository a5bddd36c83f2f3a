// The short example that does the engine's part: it puts each scene's root script on a new object when
// that scene loads, registers the generated Lua wrappers, loads the boot scene and runs frames; between frames
// it reads typed commands from standard input (show, click/press/release/over <path>, type <path> <text>,
// tap <x> <y>, key <KeyCode>, lua <Type> <member> [args...], frames <n>, quit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

public static class Program
{
    static readonly Dictionary<string, Type> SceneRoots = new Dictionary<string, Type>
    {
        { "Boot", typeof(UIInitView) },
        { "Loading", typeof(UILoadingView) },
        { "Login", typeof(UILoginView) },
        { "MainMenu", typeof(UIMainScene) },
        { "FishGame", typeof(UIFishScene) },
        { "MajorGame", typeof(UIMajorScene) },
        { "PopGame", typeof(UIPopScene) },
    };

    // The Lua state of xLua's environment, in which the generated wrappers are registered.
    static readonly IntPtr L = new IntPtr(1);
    static int wait;
    static GameObject pressed;

    // What the engine does when the program starts: each scene gets its root script, xLua's environment registers
    // every generated wrapper (XLua.CSObjectWrap.*Wrap), then the boot scene loads.
    public static void Boot()
    {
        foreach (var wrap in typeof(UIInitView).Assembly.GetTypes().Where(t => t.Namespace == "XLua.CSObjectWrap" && t.GetMethod("__Register") != null))
            wrap.GetMethod("__Register").Invoke(null, new object[] { L });
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (!SceneRoots.TryGetValue(scene.name, out var root)) return;
            // What each scene holds: NGUI's root with its camera, and the scene's root script on a blank
            // object from the scene (a placeholder, so the children the script finds are there).
            var uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            var camera = new GameObject("Camera");
            camera.transform.SetParent(uiRoot.transform);
            // NGUI's camera shows the root's pixels (its root is not scaled here), centred on the screen
            var uiCamera = camera.AddComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = Screen.height / 2f;
            camera.AddComponent<UICamera>();
            var view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(root.Name), uiRoot.transform);
            view.name = root.Name;
            // Each scene also holds its main camera; in the fishing scenes it looks at the fish: orthographic, the
            // screen's height 7.2 world units (the fishing world Define starts with, 12.8 x 7.2 on a 16:9 screen).
            var world = new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
            world.orthographic = true;
            world.orthographicSize = 3.6f;
        };
        SceneManager.LoadScene("Boot");
    }

    public static void Main(string[] args)
    {
        Boot();

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
        }) { IsBackground = true }.Start();

        while (true)
        {
            Engine.RunFrame();
            if (Application.quitRequested) return;
            Thread.Sleep((int)(Time.fixedDeltaTime * 1000));
            if (wait > 0) { wait--; continue; }
            if (commands.TryTake(out var command) && !Command(command)) return;
        }
    }

    // Runs one typed command between frames; false for quit. What goes wrong is printed.
    public static bool Command(string command)
    {
        var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var rest = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "show": Show(Roots(), ""); break;
                case "click": UICamera.Notify(Pointed(rest), "OnClick", null); break;
                case "press": UICamera.Notify(pressed = Pointed(rest), "OnPress", true); break;
                case "over": UICamera.Notify(Pointed(rest), "OnDragOver", pressed); break;
                case "release": UICamera.Notify(Pointed(rest), "OnPress", false); pressed = null; break;
                case "type": Type(rest); break;
                case "tap": Input.SetMouse(new Vector3(float.Parse(rest.Split(' ')[0]), float.Parse(rest.Split(' ')[1]), 0), true); break;
                // held for one frame, then let go
                case "key": var key = Enum.Parse<KeyCode>(rest); Input.SetKey(key, true); Engine.RunFrame(); Input.SetKey(key, false); break;
                case "lua": Lua(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                case "frames": wait = int.Parse(rest); break;
                case "quit": return false;
                default: Console.WriteLine("? show | click/press/release/over <path> | type <path> <text> | tap <x> <y> | key <KeyCode> | lua <Type> <member> [args...] | frames <n> | quit"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(command + ": " + e.Message);
        }
        return true;
    }

    // The object a pointer command reaches: NGUI delivers nothing to an object whose own collider is disabled.
    static GameObject Pointed(string path)
    {
        var go = Find(path);
        if (go.GetComponents<Collider>().FirstOrDefault()?.enabled != false) return go;
        Console.WriteLine(path + ": its collider is disabled, nothing delivered");
        return null;
    }

    static GameObject Find(string path)
    {
        return TryFind(path) ?? throw new ArgumentException("no active object at " + path);
    }

    // A path step "name[n]" is the n-th (from 0) of the children so named, shown or not; a plain name the first of them.
    static GameObject TryFind(string path)
    {
        Transform t = null;
        var level = Roots();
        foreach (var step in path.Split('/'))
        {
            var m = Regex.Match(step, @"^(.*)\[(\d+)\]$");
            t = level.Where(c => c.name == (m.Success ? m.Groups[1].Value : step)).ElementAtOrDefault(m.Success ? int.Parse(m.Groups[2].Value) : 0);
            if (t == null) return null;
            level = Children(t);
        }
        return t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static List<Transform> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();
    }

    static List<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
    }

    // Paths may hold spaces ("UI Root/..."): the path is the longest start of the line that names an object.
    static void Type(string rest)
    {
        for (int i = rest.Length; i > 0; i = rest.LastIndexOf(' ', i - 1))
        {
            var go = TryFind(rest.Substring(0, i));
            if (go == null) continue;
            go.GetComponent<UIInput>().value = i < rest.Length ? rest.Substring(i + 1) : "";
            return;
        }
        throw new ArgumentException("no active object at the start of " + rest);
    }

    // The active objects of a level by path, and below them; a name that repeats among siblings is printed name[n].
    static void Show(List<Transform> level, string parent)
    {
        foreach (var t in level.Where(t => t.gameObject.activeSelf))
        {
            var same = level.Where(c => c.name == t.name).ToList();
            var path = parent + t.name + (same.Count > 1 ? "[" + same.IndexOf(t) + "]" : "");
            var parts = new List<string>();
            // GetComponents reads what the object holds; GetComponent on a placeholder would add it.
            foreach (var c in t.GetComponents<Component>())
            {
                if (c is UILabel label) parts.Add("label \"" + label.text + "\"");
                else if (c is UISprite sprite) parts.Add("sprite " + sprite.spriteName);
                else if (c is UIInput input) parts.Add("input \"" + input.value + "\"");
            }
            Console.WriteLine(path + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
            Show(Children(t), path + "/");
        }
    }

    // What the hot-fix Lua does with a wrapped type, through what its wrapper registered: reads a class field or calls a
    // class function, else calls the instance's method, reads its property (no argument) or sets it (one argument);
    // the instance is the type's singleton (a component: the one in the scene). Arguments are literals: nil, true,
    // false, numbers, else strings. The results are printed.
    static void Lua(string[] words)
    {
        var type = typeof(UIInitView).Assembly.GetType(words[0]) ?? typeof(UIRoot).Assembly.GetType(words[0]) ?? throw new ArgumentException("no type " + words[0]);
        var translator = ObjectTranslatorPool.Instance.Find(L);
        XLua.LuaDLL.Lua.lua_settop(L, 0);
        var found = XLua.Utils.GetRegistered(L, type, true, XLua.Utils.CLS_IDX, words[1]);
        if (found == null)
        {
            found = XLua.Utils.GetRegistered(L, type, false, XLua.Utils.METHOD_IDX, words[1])
                ?? XLua.Utils.GetRegistered(L, type, false, words.Length > 2 ? XLua.Utils.SETTER_IDX : XLua.Utils.GETTER_IDX, words[1])
                ?? throw new ArgumentException("nothing registered for " + words[0] + "." + words[1]);
            translator.Push(L, typeof(Component).IsAssignableFrom(type) ? UnityEngine.Object.FindObjectOfType(type)
                : typeof(Singleton<>).MakeGenericType(type).GetMethod("Instance").Invoke(null, null));
        }
        if (!(found is XLua.LuaDLL.lua_CSFunction function)) { Console.WriteLine(found); return; }
        foreach (var word in words.Skip(2))
            translator.Push(L, word == "nil" ? null : word == "true" || word == "false" ? bool.Parse(word)
                : long.TryParse(word, out long l) ? l : double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : word);
        for (int n = function(L), i = -n; i < 0; i++)
            Console.WriteLine(translator.FastGetCSObj(L, i) switch { null => "nil", bool b => b ? "true" : "false", var v => v });
    }
}
