// Stand-in for NGUI (the Unity UI plug-in): controls (button, toggle, input, progress bar, slider, scroll bar) that hold their state and raise their onChange/onSubmit lists.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state;

    public bool isEnabled
    {
        get { return enabled && state != State.Disabled; }
        set { state = value ? State.Normal : State.Disabled; }
    }
}

public class UIToggle : MonoBehaviour
{
    // The toggle whose onChange is running.
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    // Toggles of one group (not 0) are tabs: turning one on turns the others off, and the one on stays on.
    public int group;
    // The value before Start (as the prefab holds it).
    public bool startsActive;

    private bool mIsActive;
    private bool mStarted;

    // Before Start the value is only held; from Start on, each change runs onChange (Start runs it once for the first value).
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (mIsActive != value && (group == 0 || value)) Set(value);
        }
    }

    private void Set(bool state)
    {
        if (state && group != 0)
            foreach (UIToggle other in Object.FindObjectsOfType<UIToggle>())
                if (other != this && other.group == group && other.mIsActive) other.Set(false);
        mIsActive = state;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }

    private void Start()
    {
        if (mStarted) return;
        mStarted = true;
        Set(startsActive);
    }

    // A click flips the toggle.
    private void OnClick()
    {
        if (enabled) value = !value;
    }
}

// Shows the objects of "activate" while the toggle on the same object is on.
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    private void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    private void Toggle()
    {
        bool val = UIToggle.current.value;
        foreach (GameObject go in activate)
            if (go != null) go.SetActive(val);
    }
}

public class UIInput : MonoBehaviour
{
    private string mValue = "";

    public string defaultText = "";
    public GameObject selectOnTab;
    public bool isSelected;
    public UILabel label;   // shows what is typed
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}
