/*
 * Each time the popup is shown, it asks MatchRoomMgr for the award list and, on success, builds
 * one pooled row per entry of MatchRoomAwardList. A row's gain button is shown only for finished
 * awards. Pressing it sends a request; on success the entry is marked gained locally, the rows are
 * rebuilt, the award popup appears and a notification goes out so entry points can refresh.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 核弹赛排行奖励: 日榜和周榜名次的奖励列表, 完成未领的可以领取
/// </summary>
public class UINuclearRaceAward : UIPopView
{
    [NguiBufField, SerializeField]
    UIGrid m_awardGrid;

    [NguiBufField, SerializeField]
    Transform m_tfAwardItem;

    [NguiBufField, SerializeField]
    Transform m_tfClose;

    Utils.SimplePool<Transform> m_awardPool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // The hidden template item is cloned for each row, and rows are keyed by AwardId.
        m_awardPool = new Utils.SimplePool<Transform>(m_tfAwardItem);

        Utils.OnClick(m_tfClose, delegate (GameObject go)
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // 请求奖励列表
        Singleton<MatchRoomMgr>.Instance().GetNuclearRankAwardList(delegate (bool res)
        {
            if (res)
            {
                InitAwardList();
            }
        });
    }

    void InitAwardList()
    {
        // Clearing the pool first means each rebuild starts from an empty grid, so calling it
        // again after a gain leaves only the current rows.
        m_awardPool.DestoryAll();

        foreach (MatchRoomAward award in Singleton<MatchRoomMgr>.Instance().MatchRoomAwardList)
        {
            Transform item = m_awardPool.Create(award.AwardId, m_awardGrid.transform, Vector3.zero, award.AwardId.ToString());
            // Copied into a local variable so each click handler captures its own award; older C#
            // compilers share one foreach variable across iterations.
            MatchRoomAward itemAward = award;

            Utils.SetActive(item.Find("Weekly"), award.RankType == MatchAwardType.Weekly);
            item.Find("Rank").GetComponent<UILabel>().text = award.Rank.ToString();
            item.Find("Date").GetComponent<UILabel>().text = award.Date;
            Utils.SetIcon(item.Find("AwardIcon").GetComponent<UISprite>(), award.Award);
            item.Find("AwardNum").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_XNUM_01"), award.Award.Num);
            Utils.SetActive(item.Find("Btn_Gain"), award.Status == MatchAwardStatus.Finish);
            Utils.SetActive(item.Find("Gained"), award.Status == MatchAwardStatus.Gained);
            Utils.OnClick(item.Find("Btn_Gain"), delegate (GameObject go)
            {
                OnGainAward(itemAward);
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        m_awardGrid.Reposition();
    }

    // 领取奖励: 标为已领, 弹出奖励, 通知入口刷新红点
    void OnGainAward(MatchRoomAward award)
    {
        Singleton<MatchRoomMgr>.Instance().GetNuclearRankAward(award.AwardId, delegate (bool res, Item item)
        {
            if (!res)
            {
                return;
            }
            // The status is changed on the list entry itself. The rebuild right after therefore
            // shows Gained and hides the button without asking the server for the list again.
            award.Status = MatchAwardStatus.Gained;
            InitAwardList();
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(item);
            Utils.Notify(UIGameMsgType.UINotify_Update_NuclearRaceAwardNew);
        });
    }
}
