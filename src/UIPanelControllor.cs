/*
 * Keeps a static list of enabled instances that have a UIPanel. On enable, an instance sets its
 * panel depth to one above the highest depth among the others, so the most recently shown panel
 * draws on top.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面深度控制：UIMgr.CreateUI 给界面加上，界面显示时把它的 UIPanel 放到最上层；
/// GetTopDepth 取当前显示界面的最大深度，切场景时 Clear。
/// </summary>
public class UIPanelControllor : MonoBehaviour
{
    private static List<UIPanelControllor> m_shows = new List<UIPanelControllor>();
    private UIPanel m_panel;

    public static int GetTopDepth()
    {
        int top = 0;
        foreach (UIPanelControllor controllor in m_shows)
        {
            if (controllor != null && controllor.m_panel != null && controllor.m_panel.depth > top)
            {
                top = controllor.m_panel.depth;
            }
        }
        return top;
    }

    public static void Clear()
    {
        m_shows.Clear();
    }

    void OnEnable()
    {
        m_panel = GetComponent<UIPanel>();
        if (m_panel == null)
        {
            return;
        }
        // Removing first keeps this panel's old depth out of the maximum and keeps the list free
        // of duplicates; for example, others at 3 and 7 give this panel depth 8.
        m_shows.Remove(this);
        m_panel.depth = GetTopDepth() + 1;
        m_shows.Add(this);
    }

    void OnDisable()
    {
        m_shows.Remove(this);
    }
}
