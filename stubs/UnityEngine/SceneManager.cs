// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, Scene, AsyncOperation; loading a scene unloads what is not kept and raises sceneLoaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneCheck;
        bool doneFlag;
        public bool isDone { get => doneCheck?.Invoke() ?? doneFlag; internal set => doneFlag = value; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => Array.FindAll(Engine.SceneObjects(), go => go.transform.parent == null);
    }

    public static class SceneManager
    {
        static string active = "";
        static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };
        // As in Unity, the scene changes at the start of the next frame.
        public static void LoadScene(string sceneName) => pending.Add((sceneName, null));
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            pending.Add((sceneName, op));
            return op;
        }

        // Called at the start of every frame: async loads reach 0.9 over a few frames, then wait for allowSceneActivation.
        internal static void Poll()
        {
            foreach (var p in pending.ToArray())
            {
                if (p.op != null && (p.op.progress < 0.9f || !p.op.allowSceneActivation))
                {
                    p.op.progress = Math.Min(0.9f, p.op.progress + 0.3f);
                    continue;
                }
                pending.Remove(p);
                foreach (GameObject go in Engine.SceneObjects())
                    if (go && go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
                active = p.name;
                if (p.op != null) { p.op.progress = 1; p.op.isDone = true; }
                try { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        internal static void Reset() { active = ""; pending.Clear(); sceneLoaded = null; }
    }
}
