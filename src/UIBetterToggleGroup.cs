/*
 * Keeps a list of the UIBetterToggle components on its direct children that are active when Awake
 * or RefreshToggle runs. Selecting goes through the toggle's state setter, which calls back into
 * UnSelectOthers. UnSelectAll and UnSelectOthers use SetState, so they never trigger the group
 * again. Children created or shown later are left out until RefreshToggle is called again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 页签组：toggleList 为子节点上显示中的 UIBetterToggle（动态创建后调用 RefreshToggle），同时只有一个选中。
/// </summary>
public class UIBetterToggleGroup : MonoBehaviour
{
    public List<UIBetterToggle> toggleList = new List<UIBetterToggle>();

    void Awake()
    {
        RefreshToggle();
    }

    public void RefreshToggle()
    {
        toggleList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            UIBetterToggle toggle = child.GetComponent<UIBetterToggle>();
            // activeSelf checks the child's own flag, so a child that is switched on but under an
            // inactive parent is still listed.
            if (toggle != null && child.gameObject.activeSelf)
            {
                toggleList.Add(toggle);
            }
        }
    }

    public void Select(UIBetterToggle toggle)
    {
        toggle.state = EN_BETTER_TOGGLE_STATE.SELECT;
    }

    public void UnSelectAll()
    {
        foreach (UIBetterToggle toggle in toggleList)
        {
            toggle.SetState(EN_BETTER_TOGGLE_STATE.UNSELECT);
        }
    }

    /// <summary>选中的序号，没有选中时为 toggleList.Count</summary>
    public int GetSelectIndex()
    {
        // Example: toggles [unselected, selected, unselected] return 1.
        int index = 0;
        while (index < toggleList.Count && toggleList[index].state != EN_BETTER_TOGGLE_STATE.SELECT)
        {
            index++;
        }
        return index;
    }

    internal void UnSelectOthers(UIBetterToggle selected)
    {
        foreach (UIBetterToggle toggle in toggleList)
        {
            if (toggle != selected)
            {
                toggle.SetState(EN_BETTER_TOGGLE_STATE.UNSELECT);
            }
        }
    }
}
