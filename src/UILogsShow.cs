/*
 * Keeps a scrolling list of name and award rows built from a pool. AddLog places new rows above
 * the list and tweens every tracked row down by the new rows' height, so the list scrolls. Pool
 * slots are reused in a ring of 40 keys. ShowLog instead rebuilds the list statically in a grid,
 * and the Lua overload converts two Lua tables into lists for AddLog. Disabling the object resets
 * the ring and clears the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using static Utils;
using XLua;
public class UILogsShow : MonoBehaviour
{
    [SerializeField]
    private Transform m_trLogItem;
    [SerializeField]
    private Transform m_trLogParent;
    private SimplePool<Transform> mPool;
    private int currentIndex;
    private List<Transform> trLogs = new List<Transform>();
    /// <summary>
    /// Size of the ring of pool keys. Keys wrap from 39 back to 0, so the 41st row reuses the item
    /// for key 0.
    /// </summary>
    private int length = 40;
    void Awake()
    {
        mPool = new SimplePool<Transform>(m_trLogItem);
    }

    void OnEnable()
    {

    }


    public void AddLog(List<string> names, List<string> awards)
    {
        // Trims the caller's lists in place, each to its last 20 entries. Names and awards are
        // paired by index, so both lists need the same length.
        if (names.Count >= 20)
        {
            names.RemoveRange(0, names.Count - 20);
        }
        if (awards.Count >= 20)
        {
            awards.RemoveRange(0, awards.Count - 20);
        }
        if (trLogs.Count > length)
        {
            trLogs.RemoveRange(0, trLogs.Count - length);
        }
        for (int i = 0; i < names.Count; i++)
        {
            // Row i starts 34*(i+1) above the parent. With 3 new rows they start at 34, 68 and
            // 102, and the move below shifts every row down 102, so they end at -68, -34 and 0.
            Transform item = mPool.Create(currentIndex, m_trLogParent, new Vector3(0, 34, 0) * (i + 1), currentIndex.ToString());
            item.Find("name").GetComponent<UILabel>().text = names[i];
            item.Find("award").GetComponent<UILabel>().text = awards[i];
            // The background is shown on even keys, which gives alternating stripes.
            Utils.SetActive(item.Find("bg"), (currentIndex & 1) == 0 ? true : false);
            Utils.SetActive(item, true);
            // A reused key returns an item that is already tracked, so it is not added a second
            // time.
            if (!trLogs.Contains(item))
            {
                trLogs.Add(item);
            }
            currentIndex++;
            if (currentIndex > length - 1)
            {
                currentIndex = 0;
            }
        }
        foreach (Transform item in trLogs)
        {
            Move(item, names.Count * 34);
        }
    }

    public void AddLog(LuaTable namesTable, LuaTable awardsTable)
    {
        List<string> names = new List<string>();
        namesTable.ForEach<int, string>((index, content) =>
        {
            names.Add(content);
        });
        List<string> awards = new List<string>();
        awardsTable.ForEach<int, string>((index, content) =>
        {
            awards.Add(content);
        });
        AddLog(names, awards);
    }

    public void ShowLog(List<string> names, List<string> awards)
    {
        mPool.DestoryAll();
        for (int i = 0; i < names.Count; i++)
        {
            Transform item = mPool.Create(i, m_trLogParent, Vector3.zero, null);
            item.Find("name").GetComponent<UILabel>().text = names[i];
            item.Find("award").GetComponent<UILabel>().text = awards[i];
            // Stripes here follow the row index, because ShowLog starts its keys at 0.
            Utils.SetActive(item.Find("bg"), (i & 1) == 0 ? true : false);
            Utils.SetActive(item, true);
        }
        m_trLogParent.GetComponent<UIGrid>().Reposition();
    }


    private void Move(Transform tr, float offset)
    {
        TweenPosition tp = tr.GetComponent<TweenPosition>();
        tp.from = tr.localPosition;
        // The tween takes 0.02 s per unit of movement, so a shift of 102 takes 2.04 s. It starts
        // from the row's current position, so a running tween restarts from wherever the row is.
        tp.duration = 0.02f*offset;
        tp.to = tr.localPosition + new Vector3(0, -offset, 0);
        tp.Replay();
    }

    void OnDisable()
    {
        // Resetting the key means the next AddLog starts again at key 0 on an empty pool.
        currentIndex = 0;
        mPool.DestoryAll();
    }
}
