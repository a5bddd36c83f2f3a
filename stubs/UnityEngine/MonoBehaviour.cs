// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour (life cycle, coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; if (this is MonoBehaviour mb) mb.Sync(); }
        }
        public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;

        // Brings the life cycle in line with the object's state: Awake once it is live, OnEnable/OnDisable as it starts/stops running.
        internal void Sync()
        {
            if (destroyed || go == null) return;
            if (go.live && !awoken)
            {
                awoken = true;
                Engine.Track(this);
                Engine.Call(this, "Awake");
            }
            bool run = go.live && awoken && enabledFlag && !destroyed;
            if (run && !running) { running = true; Engine.Call(this, "OnEnable"); }
            else if (!run && running) { running = false; Engine.Call(this, "OnDisable"); }
            if (!destroyed && !go.activeInHierarchy) Engine.StopCoroutines(this, null);
        }
        internal void Disable()
        {
            if (running) { running = false; Engine.Call(this, "OnDisable"); }
        }
        internal void Finish()
        {
            Engine.StopCoroutines(this, null);
            Engine.CancelInvokes(this, null);
            if (awoken) { awoken = false; Engine.Call(this, "OnDestroy"); }
            destroyed = true;
            Engine.Untrack(this);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (go == null || !go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Engine.Invoke(this, methodName, value, true) as IEnumerator;
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (go == null || !go.activeInHierarchy || destroyed) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Engine.StopCoroutines(this, c => c.root == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        /// <summary>
        /// This stub passes any repeat rate on unchecked, whereas Unity throws a UnityException for
        /// a rate at or below 0.00001 other than 0.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A yield that keeps the coroutine waiting while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    // A running coroutine: a stack of nested enumerators and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitOn;   // null = next frame; WaitForEndOfFrame/WaitForFixedUpdate; Coroutine; AsyncOperation
        internal float waitTime;  // resume at Time.time >= waitTime
        internal int waitFrame;   // resume no earlier than this frame
        internal Coroutine() { }
    }
}
