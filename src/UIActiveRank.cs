/*
 * Fills a ranking list. Init clears the pooled rows, optionally sorts the given list, and creates
 * one row per entry at increasing indexes. It then repositions the grid and resets the scroll view
 * found on the grid's parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Utils;

public class UIActiveRank : MonoBehaviour
{

    [SerializeField] private UIGrid m_gdParent;
    [SerializeField] private Transform m_trRankItem;

    private Utils.SimplePool<UIActiveRankItem> mPool;

    private void OnEnable()
    {
        if (m_gdParent != null)
        {
            m_gdParent.Reposition();
        }
    }


    public void Init(List<ActiveMgr.RankItem> rankList, bool needSort = true)
    {
        if (mPool == null)
        {
            mPool = new SimplePool<UIActiveRankItem>(m_trRankItem);
        }
        mPool.DestoryAll();
        int startIndex = 0;
        if (needSort)
        {
            // Sorts the caller's list in place, using the items' default comparison.
            rankList.Sort();
        }
        foreach (var rankItem in rankList)
        {
            UIActiveRankItem item = mPool.Create(startIndex++, m_gdParent.transform, Vector3.zero);
            item.Init(rankItem);
            Utils.SetActive(item, true);
        }
        m_gdParent.Reposition();
        m_gdParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

}
