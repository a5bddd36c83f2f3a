// The short example that does the engine's part: it puts each scene's root script on a new object when
// that scene loads, loads the boot scene and runs frames; between frames it reads typed commands from
// standard input (show, click <path>, type <path> <text>, tap <x> <y>, frames <n>, quit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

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

    // What the engine does when the program starts: each scene gets its root script, then the boot scene loads.
    public static void Boot()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (!SceneRoots.TryGetValue(scene.name, out var root)) return;
            // What each scene holds: NGUI's root with its camera, and the scene's root script on a blank
            // object from the scene (a placeholder, so the children the script finds are there).
            var uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            var camera = new GameObject("Camera");
            camera.transform.SetParent(uiRoot.transform);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            var view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(root.Name), uiRoot.transform);
            view.name = root.Name;
            // The fishing scenes also hold the world camera that looks at the fish.
            if (scene.name == "FishGame") new GameObject("MainCamera").AddComponent<Camera>();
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

        int wait = 0;
        while (true)
        {
            Engine.RunFrame();
            if (Application.quitRequested) return;
            Thread.Sleep((int)(Time.fixedDeltaTime * 1000));
            if (wait > 0) { wait--; continue; }
            if (!commands.TryTake(out var command)) continue;
            var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var rest = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "show": Show(); break;
                    case "click": UICamera.Notify(Find(rest), "OnClick", null); break;
                    case "type": Type(rest); break;
                    case "tap": Input.SetMouse(new Vector3(float.Parse(rest.Split(' ')[0]), float.Parse(rest.Split(' ')[1]), 0), true); break;
                    case "frames": wait = int.Parse(rest); break;
                    case "quit": return;
                    default: Console.WriteLine("? show | click <path> | type <path> <text> | tap <x> <y> | frames <n> | quit"); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(command + ": " + e.Message);
            }
        }
    }

    static GameObject Find(string path)
    {
        var go = GameObject.Find(path);
        if (go == null) throw new ArgumentException("no active object at " + path);
        return go;
    }

    // Paths may hold spaces ("UI Root/..."): the path is the longest start of the line that names an object.
    static void Type(string rest)
    {
        for (int i = rest.Length; i > 0; i = rest.LastIndexOf(' ', i - 1))
        {
            var go = GameObject.Find(rest.Substring(0, i));
            if (go == null) continue;
            go.GetComponent<UIInput>().value = i < rest.Length ? rest.Substring(i + 1) : "";
            return;
        }
        throw new ArgumentException("no active object at the start of " + rest);
    }

    static void Show()
    {
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Show(root, root.name);
    }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        var parts = new List<string>();
        // GetComponents reads what the object holds; GetComponent on a placeholder would add it.
        foreach (var c in t.GetComponents<Component>())
        {
            if (c is UILabel label) parts.Add("label \"" + label.text + "\"");
            else if (c is UISprite sprite) parts.Add("sprite " + sprite.spriteName);
            else if (c is UIInput input) parts.Add("input \"" + input.value + "\"");
        }
        Console.WriteLine(path + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
