/*
 * Shows the private-room ranking list. InitView requests ranking data and, in its callback, builds
 * one pooled row per user id in RankingDataDic. Each row is named with that id, so the grid's
 * custom sort can look up the score and order rows from highest to lowest score.
 */
using UnityEngine;

/// <summary>
/// 邀请房间排名
/// </summary>
public class UIInviteRoomRanking : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnClose;

    [NguiBufField(1)]
    private UIScrollView m_svRankingList;

    [NguiBufField(2)]
    private UIGrid m_gridRanking;

    [NguiBufField(3)]
    private Transform m_tfRankingItem;

    private Utils.SimplePool<Transform> m_poolRanking;
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_poolRanking = new Utils.SimplePool<Transform>(m_tfRankingItem);

        // The custom sort depends on each row's name being a user id that exists in
        // RankingDataDic.
        m_gridRanking.sorting = UIGrid.Sorting.Custom;
		m_gridRanking.onCustomSort = OnSortyByScore;
		
        Utils.OnClick(m_btnClose, (GameObject o) =>
        {
            gameObject.SetActive(false);
        });
    }

    private int OnSortyByScore(Transform a, Transform b)
    {
        ulong aValue = Singleton<InviteRoomMgr>.Instance().RankingDataDic[Utils.TryParseInt(a.name)].score;
        ulong bValue = Singleton<InviteRoomMgr>.Instance().RankingDataDic[Utils.TryParseInt(b.name)].score;

        // Reversed comparison gives descending order. For example, a=500 and b=800 give
        // 800.CompareTo(500)=1, so a is placed after b.
        return bValue.CompareTo(aValue);
    }

    public void InitView()
    {
        Singleton<InviteRoomMgr>.Instance().OnRequestRankData(()=>
        {
            m_gridRanking.GetChildList().Clear();
            // Rank numbers start at 1 and go up in the order the dictionary's keys are enumerated.
            int index = 1;
            foreach (int userId in Singleton<InviteRoomMgr>.Instance().RankingDataDic.Keys)
            {
                // The row name is the user id, which OnSortyByScore parses back into a key.
                var t = m_poolRanking.Create(userId.ToString(), m_gridRanking.transform, Vector3.zero, userId.ToString());
                t.Find("PlayerName").GetComponent<UILabel>().text = Singleton<InviteRoomMgr>.Instance().RankingDataDic[userId].nickName;
                t.Find("FishScore").GetComponent<UILabel>().text = Utils.FormartGoldNum(Singleton<InviteRoomMgr>.Instance().RankingDataDic[userId].score);

                float percentage = Singleton<InviteRoomMgr>.Instance().RankingDataDic[userId].percentage;
                t.Find("Index").GetComponent<UILabel>().text = index.ToString();
                // A row with a percentage shows IndexSp instead of Index; a zero percentage shows
                // the plain Index label.
                t.Find("Index").gameObject.SetActive(percentage == 0);
                t.Find("IndexSp").GetComponent<UILabel>().text = index.ToString();
                t.Find("IndexSp").gameObject.SetActive(percentage > 0);
                
                // For example, 12.5 shows "12.5%", and 0 shows "--".
                t.Find("Percentage").GetComponent<UILabel>().text = percentage > 0 ? string.Format("{0}%", percentage) : "--";

                ulong awardAmount = Singleton<InviteRoomMgr>.Instance().RankingDataDic[userId].awardAmount;
                t.Find("AwardAmount").GetComponent<UILabel>().text = awardAmount > 0 ? Utils.FormartGoldNum(awardAmount) : "--";

                // Marks the row whose user id matches the room owner's.
                t.Find("Owner").gameObject.SetActive(userId == Singleton<InviteRoomMgr>.Instance().OwnerUid);
                index ++;
            }
            // Reposition applies the custom score sort; ResetPosition then returns the scroll view
            // to its start.
            m_gridRanking.Reposition();
            m_svRankingList.ResetPosition();
        });

    }
}
