// Stand-in for NGUI (the Unity UI plug-in): layout - UIGrid orders and places its children, UIScrollView/UIDragScrollView/UICenterOnChild hold what the code sets.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public delegate void OnReposition();

    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

    // Asks for a Reposition in the next Update.
    public bool repositionNow
    {
        set
        {
            if (value) enabled = true;
        }
    }

    // The active children in the grid's order.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name)); break;
            case Sorting.Horizontal: Sort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x)); break;
            case Sorting.Vertical: Sort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y)); break;
            case Sorting.Custom: if (onCustomSort != null) Sort(list, onCustomSort); break;
        }
        return list;
    }

    // A stable sort, as the order of equal children must stay the sibling order.
    private static void Sort(List<Transform> list, System.Comparison<Transform> comparison)
    {
        List<Transform> sorted = new List<Transform>(list);
        list.Clear();
        foreach (Transform t in sorted)
        {
            int i = list.Count;
            while (i > 0 && comparison(list[i - 1], t) > 0) --i;
            list.Insert(i, t);
        }
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public int GetIndex(Transform trans)
    {
        return GetChildList().IndexOf(trans);
    }

    private void Start()
    {
        Reposition();
        enabled = false;
    }

    private void Update()
    {
        Reposition();
        enabled = false;
    }

    // Places the children row by row (maxPerLine a row, 0 = one row) in cells of cellWidth x cellHeight, then calls onReposition.
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(cellWidth * x, cellHeight * -y, list[i].localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}

public class UIScrollView : MonoBehaviour
{
    private Vector2 mDragAmount;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // Scrolls back to the start of the content.
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    // How far the content is scrolled (0..1 on each axis); nothing is laid out, so the amount is only held.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        mDragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
        if (onCenter != null) onCenter(centeredObject);
    }
}
