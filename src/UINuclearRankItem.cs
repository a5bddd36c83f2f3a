/*
 * Renders one rank row for both the weekly and daily lists. Each InitView method first sets the
 * player name and score, then shows the crown marker matching template IDs 1 to 3, styles the rank
 * label, and shows the template's award icon and count. The label's original bitmap font is cached
 * on first use, so pooled rows that once showed a rank above 3 can switch back.
 */
using FrameWork;
using UnityEngine;

public class UINuclearRankItem : MonoBehaviour
{
    /// <summary>
    /// 第一名
    /// </summary>
    [NguiBufField, SerializeField]
    Transform m_tfDiadema;

    /// <summary>
    /// 排名文本
    /// </summary>
    [NguiBufField, SerializeField]
    UILabel m_labRank;

    /// <summary>
    /// 奖励图标
    /// </summary>
    [NguiBufField, SerializeField]
    UISprite m_awardIcon;

    /// <summary>
    /// 奖励数量
    /// </summary>
    [NguiBufField, SerializeField]
    UILabel m_labAwardNum;

    /// <summary>
    /// 玩家名字
    /// </summary>
    [NguiBufField, SerializeField]
    UILabel m_labName;

    /// <summary>
    /// 玩家分数
    /// </summary>
    [NguiBufField, SerializeField]
    UILabel m_labScore;

    /// <summary>
    /// 第二名
    /// </summary>
    [NguiBufField, SerializeField]
    Transform m_tfDiadema2;

    /// <summary>
    /// 第三名
    /// </summary>
    [NguiBufField, SerializeField]
    Transform m_tfDiadema3;

    /// <summary>
    /// Original bitmap font of m_labRank, captured on the first InitView call and restored for the
    /// top three ranks.
    /// </summary>
    UIFont m_rankFont;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitViewWeekRank(NuclearMatchWeeklyRankTemplate itWeekRank, MatchRankPlayerInfo playInfo)
    {
        InitViewPlayerInfo(playInfo);

        // Weekly rows null-check each crown, so layouts lacking some crowns still work;
        // InitViewDayRank sets them without checking.
        if (m_tfDiadema)
        {
            Utils.SetActive(m_tfDiadema, (itWeekRank.TemplateId == 1));
        }
        if (m_tfDiadema2)
        {
            Utils.SetActive(m_tfDiadema2, (itWeekRank.TemplateId == 2));
        }
        if (m_tfDiadema3)
        {
            Utils.SetActive(m_tfDiadema3, (itWeekRank.TemplateId == 3));
        }

        if (m_labRank != null)
        {
            if (!m_rankFont)
            {
                m_rankFont = m_labRank.bitmapFont;
            }

            // Ranks above 3 borrow the award-number font, centered at size 22 and formatted with
            // WEEKRANK_06, while the top three return to the cached font, left-aligned at size 32.
            // For example, a pooled row used for rank 5 and then rank 2 gets its cached font back.
            if (itWeekRank.TemplateId > 3)
            {
                m_labRank.bitmapFont = m_labAwardNum.bitmapFont;
                m_labRank.alignment = NGUIText.Alignment.Center;
                m_labRank.fontSize = 22;
                m_labRank.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_WEEKRANK_06"), itWeekRank.RankRage);
            }
            else
            {
                m_labRank.bitmapFont = m_rankFont;
                m_labRank.fontSize = 32;
                m_labRank.alignment = NGUIText.Alignment.Left;
                // Weekly top-three rows show RankRage as it is, while daily top-three rows format
                // it with WEEKRANK_05.
                m_labRank.text = itWeekRank.RankRage;
            }
        }
        Utils.SetIcon(m_awardIcon, itWeekRank.Awards);
        // MakePixelPerfect resizes the icon to the native size of the sprite that SetIcon
        // assigned.
        m_awardIcon.MakePixelPerfect();
        m_labAwardNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), itWeekRank.Awards.Num);
    }

    public void InitViewDayRank(NuclearMatchDailyRankTemplate itDayRank, MatchRankPlayerInfo playInfo)
    {
        InitViewPlayerInfo(playInfo);
        Utils.SetActive(m_tfDiadema, (itDayRank.TemplateId == 1));
        Utils.SetActive(m_tfDiadema2, (itDayRank.TemplateId == 2));
        Utils.SetActive(m_tfDiadema3, (itDayRank.TemplateId == 3));

        if (m_labRank != null)
        {
            if (!m_rankFont)
            {
                m_rankFont = m_labRank.bitmapFont;
            }

            if (itDayRank.TemplateId > 3)
            {
                m_labRank.bitmapFont = m_labAwardNum.bitmapFont;
                m_labRank.alignment = NGUIText.Alignment.Center;
                m_labRank.fontSize = 22;
                m_labRank.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_WEEKRANK_06"), itDayRank.RankRage);
            }
            else
            {
                m_labRank.bitmapFont = m_rankFont;
                m_labRank.fontSize = 32;
                m_labRank.alignment = NGUIText.Alignment.Left;
                m_labRank.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_WEEKRANK_05"), itDayRank.RankRage);
            }
        }
        Utils.SetIcon(m_awardIcon, itDayRank.Awards);
        m_awardIcon.MakePixelPerfect();
        m_labAwardNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), itDayRank.Awards.Num);
    }

    public void InitViewPlayerInfo(MatchRankPlayerInfo playInfo)
    {
        if (playInfo != null)
        {
            // When CheckTextVip is true, the real name is shown and a null name falls back to the
            // placeholder key; otherwise a localized nickname is built from the Uid.
            if (Utils.CheckTextVip())
            {
                m_labName.text = playInfo.Name != null ? playInfo.Name : "TEXT_NUCLEAR_LABLE_09";
            }
            else
            {
                m_labName.text = Localization.Get("TEXT_PLAYERNICKNAME", playInfo.Uid);
            }

            m_labScore.text = playInfo.Score.ToString();
        }
        else
        {
            // A null player marks an unfilled rank: the row shows the placeholder name and a blank
            // score.
            m_labName.text = "TEXT_NUCLEAR_LABLE_09";
            m_labScore.text = string.Empty;
        }
    }
}
