/*
 * Popup showing the dragon-nest ranking. Each OnEnable requests the data for the player's own uid.
 * The InitView callback takes no arguments and reads the result from
 * DragonNestMgr.DragonNestRankData. It fills in the player's rank and score, rebuilds one pooled
 * row per entry, and repositions the grid.
 */
using UnityEngine;

/// <summary>
/// 龙穴排行: 前列玩家的名次, 名字, 积分; 自己的名次和积分
/// </summary>
public class UIDragonNestRank : UIPopView
{
    [NguiBufField(0)]
    Transform m_tfClose;

    [NguiBufField(1)]
    UIGrid m_gridRank;

    /// <summary>
    /// 排行模板
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfRankItem;

    [NguiBufField(3)]
    UILabel m_labSelfRank;

    [NguiBufField(4)]
    UILabel m_labSelfScore;

    Utils.SimplePool<Transform> m_rankPool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_rankPool = new Utils.SimplePool<Transform>(m_tfRankItem);
        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Singleton<DragonNestMgr>.Instance().RequestDragonNestRankData(Singleton<GameMgr>.Instance().Self.Uid, InitView);
    }

    void InitView()
    {
        DragonNest.DragonNestRankData data = Singleton<DragonNestMgr>.Instance().DragonNestRankData;
        // Any rank of 0 or below shows the not-ranked text instead of a number.
        m_labSelfRank.text = data.rank > 0 ? data.rank.ToString() : "未上榜";
        m_labSelfScore.text = data.score.ToString();
        m_rankPool.DestoryAll();
        foreach (DragonNest.DragonNestRankItemData one in data.RankList)
        {
            // Rows are pooled under their rank, and the rank is also used as the object name.
            Transform item = m_rankPool.Create(one.rank, m_gridRank.transform, Vector3.zero, one.rank.ToString());
            item.Find("Rank").GetComponent<UILabel>().text = one.rank.ToString();
            item.Find("Name").GetComponent<UILabel>().text = one.nickName;
            item.Find("Score").GetComponent<UILabel>().text = one.score.ToString();
        }
        m_gridRank.Reposition();
    }
}
