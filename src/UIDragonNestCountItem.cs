/*
 * Renders one player's row in the dragon nest results grid: a rank medal or number, achievement
 * icon, portrait, name, score, and two pooled item grids for awards and bullets. UIDragonNestCount
 * creates rows from its pool and calls InitData once per row. Each row starts fully transparent
 * and fades in after a delay that grows with rank, so the rows appear one after another.
 */
using UnityEngine;

public class UIDragonNestCountItem : MonoBehaviour
{
    /// <summary>
    /// 效验项
    /// </summary>
    [NguiBufField(0)]
    Transform m_tfSelf;
    /// <summary>
    /// 排名1
    /// </summary>
    [NguiBufField(1)]
    Transform m_tfRankTop1;
    /// <summary>
    /// 排名2
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfRankTop2;
    /// <summary>
    /// 排名3
    /// </summary>
    [NguiBufField(3)]
    Transform m_tfRankTop3;

    /// <summary>
    /// 玩家头像
    /// </summary>
    [NguiBufField(4)]
    UISprite m_spPlayerIcon;
    /// <summary>
    /// Vip
    /// </summary>
    [NguiBufField(6)]
    UISprite m_spVipIcon;

    /// <summary>
    /// 排名
    /// </summary>
    [NguiBufField(7)]
    UILabel m_labRank;
    /// <summary>
    /// 玩家名字
    /// </summary>
    [NguiBufField(8)]
    UILabel m_labPayerName;
    /// <summary>
    /// 战绩
    /// </summary>
    [NguiBufField(9)]
    UILabel m_labBreaking;
    /// <summary>
    /// 玩家奖励
    /// </summary>
    [NguiBufField(10)]
    UIGrid m_gridAward;
    /// <summary>
    /// 奖励空
    /// </summary>
    [NguiBufField(11)]
    Transform m_tfAwardNone;
    /// <summary>
    /// 子弹空
    /// </summary>
    [NguiBufField(12)]
    Transform m_tfBulletNone;
    /// <summary>
    /// 子弹
    /// </summary>
    [NguiBufField(13)]
    UIGrid m_gridBullet;
    /// <summary>
    /// 子弹物品对象
    /// </summary>
    [NguiBufField(14)]
    Transform m_tfBulletItem;

    /// <summary>
    /// Both pools clone m_tfBulletItem, so awards and bullets share one item template.
    /// </summary>
    Utils.SimplePool<UIItemInfo> m_bulletAwardPool;
    Utils.SimplePool<UIItemInfo> m_awardPool;

    /// <summary>
    /// Fade tween on m_tfSelf; replaying it makes the row visible after InitData has zeroed its
    /// alpha.
    /// </summary>
    TweenAlpha twa;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        this.m_bulletAwardPool = new Utils.SimplePool<UIItemInfo>(this.m_tfBulletItem);
        this.m_awardPool = new Utils.SimplePool<UIItemInfo>(this.m_tfBulletItem);
        // m_tfSelf must carry a TweenAlpha, since SetAlpha replays it without a check.
        this.twa = this.m_tfSelf.gameObject.GetComponent<TweenAlpha>();
    }

    private void SetAlpha()
    {
        this.twa.Replay();
    }

    public void InitData(DragonNestCountInfo info)
    {
        // Hidden first so the row stays invisible until its delayed fade.
        this.m_tfSelf.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
        // The delay grows 0.4 s per rank from 0.5 s: rank 1 fades in at 0.5 s, rank 2 at 0.9 s,
        // rank 4 at 1.7 s. Invoke finds SetAlpha by name.
        Invoke("SetAlpha", (info.Rank - 1) * 0.4f + 0.5f);
        Utils.SetActive(m_tfRankTop1, info.Rank == 1);
        Utils.SetActive(m_tfRankTop2, info.Rank == 2);
        Utils.SetActive(m_tfRankTop3, info.Rank == 3);

        m_labRank.text = info.Rank.ToString();
        // The number is shown only past third place, where there is no medal.
        Utils.SetActive(m_labRank, info.Rank > 3);
        var achieveTempate = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[info.Title];
        if (achieveTempate != null)
        {
            m_spVipIcon.spriteName = achieveTempate.FaceIcon;
        }
        else
        {
            Utils.SetActive(m_spVipIcon, false);
        }
        // Unlike the self panel, this portrait uses the entry's own Icon.
        m_spPlayerIcon.spriteName = Utils.GetFaceId(info.Icon);
        m_labPayerName.text = info.Name;

        m_labBreaking.text = info.Score.ToString();

        Utils.SetActive(m_tfAwardNone, info.Award.Count <= 0);
        // The grid and the placeholder are toggled on opposite conditions, so exactly one of them
        // is visible.
        Utils.SetActive(m_gridAward, info.Award.Count > 0);
       

        if (info.Award.Count > 0)
        {
            for (int i = 0; i < info.Award.Count; ++i)
            {
                var itemInfo = m_awardPool.Create(i.ToString(), m_gridAward.transform, Vector3.zero, i.ToString());
                itemInfo.InitData(info.Award[i]);
            }

            m_gridAward.Reposition();
        }


        // Same opposite toggling for bullets as for awards above.
        Utils.SetActive(m_gridBullet, info.Bullet.Count > 0);
        Utils.SetActive(m_tfBulletNone, info.Bullet.Count <= 0);
        if (info.Bullet.Count > 0)
        {
            for (int i = 0; i < info.Bullet.Count; ++i)
            {
                var itemInfo = m_bulletAwardPool.Create(i.ToString(), m_gridBullet.transform, Vector3.zero, i.ToString());
                itemInfo.InitData(info.Bullet[i]);
            }
            m_gridBullet.Reposition();
        }
    }
}
