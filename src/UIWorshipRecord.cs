/*
 * InitView rebuilds the list from scratch: it clears the pool, toggles the no-record hint, creates
 * one pooled row per record keyed by its index, and then repositions the grid and resets the
 * scroll view. The close button only sends a switch notification with null, and its listener does
 * the hiding.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

/// <summary>
/// 膜拜记录：谁膜拜了谁、得到的奖励
/// </summary>
public class UIWorshipRecord : UIPopView
{
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private Transform m_tfNoRecord;
    private Utils.SimplePool<Transform> m_pool;

    void Awake()
    {
        Utils.OnClick(transform.Find("CloseBtn"), go => Utils.Notify(UIGameMsgType.UINotify_Switch_WorshipRecord, null), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        m_grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        m_tfNoRecord = transform.Find("NoRecord");
        m_pool = new Utils.SimplePool<Transform>(transform.Find("RecordItem"));
        // The template is hidden so that only the pooled clones appear in the grid.
        Utils.SetActive(transform.Find("RecordItem"), false);
    }

    public void InitView(List<WorshipRecordInfo> records)
    {
        m_pool.DestoryAll();
        Utils.SetActive(m_tfNoRecord, records.Count == 0);
        for (int i = 0; i < records.Count; i++)
        {
            WorshipRecordInfo record = records[i];
            Transform item = m_pool.Create(i, m_grid.transform, Vector3.zero, i.ToString());
            item.Find("Time").GetComponent<UILabel>().text = record.DateTime;
            item.Find("Name").GetComponent<UILabel>().text = Singleton<GreatRankMgr>.Instance().GetGreatVipName(record.OtherUid, record.OtherName);
            Utils.SetActive(item.Find("Award"), record.Award != null);
            // Rows without an award keep the icon hidden and skip the count; an award with Num 5
            // shows x5.
            if (record.Award != null)
            {
                item.Find("Award").GetComponent<UISprite>().SetIcon(record.Award);
                item.Find("Award/Num").GetComponent<UILabel>().text = "x" + record.Award.Num;
            }
        }
        m_grid.Reposition();
        // Reset after Reposition so the scroll view starts at the beginning of the new row layout.
        m_scrollView.ResetPosition();
    }
}
