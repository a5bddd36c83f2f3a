// Stand-in for NGUI (the Unity UI plug-in): events - UIEventListener callbacks, EventDelegate lists, and UICamera, which delivers events by message (Notify) and reports the mouse and touches that UnityEngine.Input holds.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    // This copy's click callback that leaves the button's scale alone.
    public VoidDelegate onClickNoChangeScare;
    public BoolDelegate onPress;

    private void OnClick()
    {
        if (onClick != null) onClick(gameObject);
        if (onClickNoChangeScare != null) onClickNoChangeScare(gameObject);
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;
    private readonly MonoBehaviour mTarget;
    private readonly string mMethodName;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // Calls target.methodName() (a method without parameters, public or not).
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
        else if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            MethodInfo method = null;
            for (System.Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
                method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (method != null) method.Invoke(mTarget, null);
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return;
        list.Clear();
        list.Add(new EventDelegate(callback));
    }
}

public class UICamera : MonoBehaviour
{
    // The state of one mouse button or one touch.
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public static List<UICamera> list = new List<UICamera>();

    // The object the last delivered click went to (nothing is drawn, so nothing is hit by a ray).
    public static GameObject hoveredObject;
    public static Vector3 lastWorldPosition = Vector3.zero;

    private static int mNotifying;

    private void Awake() { list.Add(this); }
    private void OnDestroy() { list.Remove(this); }

    // The camera of the first UICamera (the UI camera of the scene's UI Root).
    public static Camera mainCamera
    {
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; }
    }

    public static Camera currentCamera
    {
        get { return mainCamera; }
    }

    public static MouseOrTouch GetMouse(int button)
    {
        return new MouseOrTouch { pos = Input.mousePosition };
    }

    public static MouseOrTouch GetTouch(int id)
    {
        return new MouseOrTouch { pos = Input.touchCount > id ? Input.GetTouch(id).position : (Vector2)Input.mousePosition };
    }

    // Sends funcName(obj) to the scripts of an active object, as NGUI delivers its events: "OnClick" reaches the
    // UIEventListener callbacks and the OnClick methods of the object's scripts.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (mNotifying > 10 || go == null || !go.activeInHierarchy) return;
        ++mNotifying;
        if (funcName == "OnClick" || funcName == "OnPress") hoveredObject = go;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        --mNotifying;
    }
}
