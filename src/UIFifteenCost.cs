/*
 * Fills a popup list with one item per fifteen-recharge template, each paired with its mission
 * progress. The items come from a pool that is emptied on every InitView, and the grid orders its
 * children by their names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIFifteenCost : UIPopView
{
    [NguiBufField] private Transform m_tfClose;
    [NguiBufField] private UIGrid m_missionGrid;
    [NguiBufField] private Transform m_tfFifteenItem;

    private Utils.SimplePool<UIFifteenCostItem> m_fifteenPool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfClose, (go) => { gameObject.SetActive(false); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_fifteenPool = new Utils.SimplePool<UIFifteenCostItem>(m_tfFifteenItem);
        m_missionGrid.sorting = UIGrid.Sorting.Custom;
        m_missionGrid.onCustomSort = SortFifMission;
    }

    public void InitView(Dictionary<int, FifteenHfMissionProgress> missionPro)
    {
        m_fifteenPool.DestoryAll();
        foreach (var fifItem in TemplateMgr<FifteenRechargeTemplateMgr, FifteenRechargeTemplate>.Dic.GetTotalDic)
        {
            var curItem = m_fifteenPool.Create(fifItem.TemplateId.ToString(),m_missionGrid.transform, Vector3.zero, fifItem.TemplateId.ToString());
            // missionPro must hold an entry for every template id, or the indexer throws.
            curItem.InitView(fifItem, missionPro[fifItem.TemplateId]);
        }
        m_missionGrid.Reposition();
    }
    private int SortFifMission(Transform a,Transform b)
    {
        // This is a plain string comparison, so ids sort as text: "10" comes before "2".
        return a.name.CompareTo(b.name);
    }
}
