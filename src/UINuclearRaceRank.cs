/*
 * Shows the weekly nuclear race ranking popup. In Awake it fills the player's own week score and
 * rank, then builds one pooled row per weekly rank template, pairing the i-th template with the
 * i-th entry of MatchRoomMgr's week list, or null when the list is shorter. The close button only
 * hides the view, and the rows are built just once, in Awake.
 */
using FrameWork;
using UnityEngine;

public class UINuclearRaceRank : UIPopView
{
    [NguiBufField, SerializeField]
    UILabel m_weekTopScore;

    [NguiBufField, SerializeField]
    UILabel m_WeekRank;

    [NguiBufField, SerializeField]
    UIGrid m_rankGrid;

    [NguiBufField, SerializeField]
    Transform m_tfNuclearRankItem;

    [NguiBufField, SerializeField]
    Transform m_tfClose;

    Utils.SimplePool<UINuclearRankItem> m_NuclearRankPool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_NuclearRankPool = new Utils.SimplePool<UINuclearRankItem>(m_tfNuclearRankItem);

        m_rankGrid.sorting = UIGrid.Sorting.Custom;
        m_rankGrid.onCustomSort = SortGuildNuclearRank;
        Utils.OnClick(m_tfClose, delegate (GameObject go)
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Reads the week list as it stands when the popup is first created.
        InitNuclearRank(Singleton<MatchRoomMgr>.Instance().MatchRoomRankWeekList);
    }

    int SortGuildNuclearRank(Transform a, Transform b)
    {
        return a.name.CompareTo(b.name);
    }

    void InitNuclearRank(System.Collections.Generic.List<MatchRankPlayerInfo> _matchRankPlayerInfoList = null)
    {
        m_weekTopScore.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_WEEKRANK_01"), Singleton<MatchRoomMgr>.Instance().MatchRankSelfInfo.WeekScore);
        m_WeekRank.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_WEEKRANK_02"), Singleton<MatchRoomMgr>.Instance().MatchRankSelfInfo.WeekRank);
        m_NuclearRankPool.DestoryAll();

        // Iterates weekly template keys 1 through Count. For example, with 10 templates and 3
        // players, rows 4 to 10 get null and show the placeholder name with a blank score.
        for (int i = 1; i < TemplateMgr<NuclearMatchWeeklyRankTemplateMgr, NuclearMatchWeeklyRankTemplate>.Dic.GetTotalDic.Count + 1; i++)
        {
            UINuclearRankItem item = m_NuclearRankPool.Create(i.ToString(), m_rankGrid.transform, Vector3.zero, i.ToString());

            NuclearMatchWeeklyRankTemplate itWeekRank = TemplateMgr<NuclearMatchWeeklyRankTemplateMgr, NuclearMatchWeeklyRankTemplate>.Dic[i];
            // i < Count + 1 keeps i - 1 a valid index into the list.
            if (i < _matchRankPlayerInfoList.Count + 1)
            {
                item.InitViewWeekRank(itWeekRank, _matchRankPlayerInfoList[i - 1]);
            }
            else
            {
                item.InitViewWeekRank(itWeekRank, null);
            }
        }
        m_rankGrid.Reposition();
    }
}
