/*
 * Rank panel. It fills the player's own row from GameMgr's Self player and the given rank entry,
 * then rebuilds the pooled rows. Rows 1 to 10 always exist, each with the award of the matching
 * rank template. Extra rows from 11 up to the list's count get no award. The close button and the
 * back stack both hide the panel.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;
using Object = UnityEngine.Object;
using System;

public class UINineTowerRank : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })] private Transform m_tfClose;
    [NguiBufField(new int[] { 1 })] private UINineRankItem m_tfSelf;
    [NguiBufField(new int[] { 2 })] private UIScrollView m_svRankList;
    [NguiBufField(new int[] { 3 })] private UIGrid m_gridRank;
    [NguiBufField(new int[] { 4 })] private Transform m_tfRankItem;

    Utils.SimplePool<UINineRankItem> m_RankPool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 面板关闭
        Utils.OnClick(m_tfClose, delegate(GameObject go){
            Utils.SetActive(transform, false);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_RankPool = new Utils.SimplePool<UINineRankItem>(m_tfRankItem);
    }

    void OnEnable()
    {
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, delegate(object go) {
            Utils.SetActive(transform, false);
        });
    }

    public void InitView(Dictionary<int, NineTowerRankItem> rankList, NineTowerRankItem rankSelf)
    {
        Player player = Singleton<GameMgr>.Instance().Self;

        // These writes change the caller's rankSelf object itself.
        rankSelf.FaceID = player.Icon;
        rankSelf.Name = player.NickName;
        rankSelf.Vip = player.VIP;
        rankSelf.Title = player.Title;

        // A rank of -1 is shown as rank 0 with zeroed counts.
        if (rankSelf.Rank == -1) { 
            rankSelf.Rank = 0;
            rankSelf.FallBulNum = 0;
            rankSelf.GameOverTimes = 0;
        }

        // An award is shown only when the self rank has a rank-award template; otherwise null is
        // passed.
        if (TemplateMgr<NineTwRankAwardTemplateMgr, NineTwRankAwardTemplate>.Dic.CheckID(rankSelf.Rank)) {
            m_tfSelf.InitView(rankSelf.Rank, rankSelf, TemplateMgr<NineTwRankAwardTemplateMgr, NineTwRankAwardTemplate>.Dic[rankSelf.Rank].Award);
        } else {
            m_tfSelf.InitView(rankSelf.Rank, rankSelf, null);
        }

        m_RankPool.DestoryAll();
        // Ranks missing from the list, or a null list, give rows with null data. Award templates 1
        // to 10 must exist.
        for (int i = 1; i < 11; i++) {
            UINineRankItem item = m_RankPool.Create(i, m_gridRank.transform, Vector3.zero, i.ToString());
            item.InitView(i, rankList != null && rankList.ContainsKey(i) ? rankList[i] : null, TemplateMgr<NineTwRankAwardTemplateMgr, NineTwRankAwardTemplate>.Dic[i].Award);
        }

        if (rankList != null && rankList.Count > 10) {
            // Keys are assumed to run from 1 to Count: a count of 15 adds rows 11 to 15, and any
            // missing key gives a null row.
            for (int i = 11; i < rankList.Count + 1; i++) {
                UINineRankItem item = m_RankPool.Create(i, m_gridRank.transform, Vector3.zero, i.ToString());
                item.InitView(i, rankList.ContainsKey(i) ? rankList[i] : null, null);
            }
        }

        m_gridRank.Reposition();
        m_svRankList.ResetPosition();
    }
}
