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

    public static void Main(string[] args)
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (SceneRoots.TryGetValue(scene.name, out var root)) new GameObject(root.Name).AddComponent(root);
        };
        SceneManager.LoadScene("Boot");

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
            Thread.Sleep((int)(Time.fixedDeltaTime * 1000));
            if (wait > 0) { wait--; continue; }
            if (!commands.TryTake(out var command)) continue;
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    case "show": Show(); break;
                    case "click": UICamera.Notify(Find(words[1]), "OnClick", null); break;
                    case "type": Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : ""; break;
                    case "tap": Input.SetMouse(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), true); break;
                    case "frames": wait = int.Parse(words[1]); break;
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
