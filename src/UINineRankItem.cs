/*
 * Fills one row of a ranking list: the rank number and badge, the player's face, title, name, VIP
 * level and two counts or dash placeholders, and an optional award icon. Awake fills the fields
 * through NguiBuf.DeSerilize, so InitView must be called after Awake.
 */
using UnityEngine;
using FrameWork;

public class UINineRankItem : MonoBehaviour
{
    [NguiBufField(0)]Transform m_tfPlayInfo;
    [NguiBufField(1)]UISprite m_spFaceIcon;
    [NguiBufField(2)]UISprite m_spAchieveIcon;
    [NguiBufField(3)]UILabel m_labName;
    [NguiBufField(4)]UILabel m_labVip;
    [NguiBufField(5)]UILabel m_labKillTime;
    [NguiBufField(6)]UILabel m_labFallNum;
    [NguiBufField(7)]UILabel m_labRank;
    [NguiBufField(8)]UISprite m_spRankBg1;
    [NguiBufField(9)]UISprite m_spRankBg2;    
    [NguiBufField(10)]Transform m_tfRankNull;
    [NguiBufField(11)]Transform m_tfPlayNull;
    [NguiBufField(12)]Transform m_tfAwardNull;
    [NguiBufField(13)]UIItemInfo m_scriptAward;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitView(int rank, NineTowerRankItem _info, Item award = null)
    {
        // Rank 0 means unranked: the number is hidden and the empty-rank marker shown. Ranks 1 to
        // 3 use a numbered sprite, e.g. rank 2 gives "PHB_Zi2", and rank 4 and up use the second
        // background.
        Utils.SetActive(m_labRank, rank != 0);
        m_labRank.text = rank.ToString();
        if(rank < 4 && rank > 0)
        {
            m_spRankBg1.spriteName = string.Format("PHB_Zi{0}", rank);
        }
        Utils.SetActive(m_spRankBg1, rank < 4 && rank > 0);
        Utils.SetActive(m_spRankBg2, rank > 0 && rank > 3);
        Utils.SetActive(m_tfRankNull, rank == 0);

        // A null player shows the empty-player marker, and a null award shows the empty-award
        // marker instead of the award icon.
        Utils.SetActive(m_tfPlayInfo, _info != null);
        Utils.SetActive(m_tfPlayNull, _info == null);
        Utils.SetActive(m_scriptAward.transform, award != null);
        if(null != award)
        {
            m_scriptAward.InitData(award);
        }
        Utils.SetActive(m_tfAwardNull, award == null);
        if (null != _info)
        {
            m_spFaceIcon.spriteName = Utils.GetFaceId(_info.FaceID);
            // Title is the key into the achievement table; when no template comes back, the
            // achievement icon is hidden.
            AchieveTemplate tmp = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[_info.Title];
            if(null != tmp)
            {
                m_spAchieveIcon.spriteName = tmp.FaceIcon;
            }
            else
            {
                Utils.SetActive(m_spAchieveIcon, false);
            }

            // The real name is shown only when CheckTextVip passes; otherwise a localized nickname
            // is built from Uid.
            m_labName.text = Utils.CheckTextVip() ? _info.Name : Localization.Get("TEXT_PLAYERNICKNAME", _info.Uid);
            Utils.SetActive(m_labVip, _info.Vip > 0);
            if(_info.Vip > 0)
            {
                m_labVip.text = string.Format("贵族{0}", _info.Vip);
            }
            m_labKillTime.text = _info.GameOverTimes.ToString();
            m_labFallNum.text = _info.FallBulNum.ToString();
        }
        else
        {
            // Rows without a player show dashes in both number columns.
            m_labKillTime.text = "---";
            m_labFallNum.text = "---";
        }        
    }
}
