/*
 * Fills the post-round settlement popup from a MatchRoomSettleAccount: round score, VIP and repeat
 * bonuses as percentages, the day's top score and rank, and the award if there is one. A
 * room-status request switches the replay cost display between free and diamond. Replaying checks
 * that the room is open, the join cost and the room 1060 money limit before sitting down, while
 * continuing hides the popup and sends UINotify_On_NuclearRaceContinue.
 */
using FrameWork;
using UnityEngine;

public class UINuclearRaceSettle : UIPopView
{
    [NguiBufField, SerializeField]
    UISprite m_spAwardIcon;

    [NguiBufField, SerializeField]
    Transform m_tfContinueGame;

    [NguiBufField, SerializeField]
    Transform m_tfTwiceChallenge;

    [NguiBufField, SerializeField]
    UILabel m_labDiamodNum;

    [NguiBufField, SerializeField]
    UILabel m_labRoundScore;

    [NguiBufField, SerializeField]
    UILabel m_labVipAdd;

    [NguiBufField, SerializeField]
    UILabel m_labAwardNum;

    [NguiBufField, SerializeField]
    UILabel m_labRepeatAdd;

    [NguiBufField, SerializeField]
    UILabel m_labDayTopScore;

    [NguiBufField, SerializeField]
    UILabel m_labRank;

    [NguiBufField, SerializeField]
    Transform m_tfAward;

    //挑战消耗
    [NguiBufField, SerializeField]
    Transform m_tfFreecha;

    [NguiBufField, SerializeField]
    Transform m_tfDiamcha;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfContinueGame, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfTwiceChallenge, OnTwiceChallenge, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(MatchRoomSettleAccount _matchRoomSettleAccount)
    {
        // The free marker stays shown until GetRoomStatus answers, and remains so if that request
        // fails.
        Utils.SetActive(m_tfFreecha, true);
        Utils.SetActive(m_tfDiamcha, false);
        Singleton<MatchRoomMgr>.Instance().GetRoomStatus(delegate (bool res)
        {
            if (res)
            {
                // A JoinCost.Num of 0 shows the free marker; any other value shows the diamond
                // marker with that number.
                Utils.SetActive(m_tfFreecha, Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num == 0);
                Utils.SetActive(m_tfDiamcha, Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num != 0);
                m_labDiamodNum.text = Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num.ToString();
            }
        }
        );

        m_labRoundScore.text = string.Format(Localization.Get("TEXT_NUCLEAR_FORMAT_SETTLE_01"), _matchRoomSettleAccount.RoundScore.ToString());
        // The bonuses are fractions, so 0.25 is shown as "25%".
        m_labVipAdd.text = string.Format("{0}%", _matchRoomSettleAccount.VipAdd * 100f);
        m_labRepeatAdd.text = string.Format("{0}%", _matchRoomSettleAccount.TimesAdd * 100f);
        m_labDayTopScore.text = _matchRoomSettleAccount.DayTopScore.ToString();
        m_labRank.text = _matchRoomSettleAccount.DayRank.ToString();
        // The Tip group shows when there is no award, and the Award group when there is one.
        Utils.SetActive(m_tfAward.Find("Tip"), _matchRoomSettleAccount.Award == null);
        Utils.SetActive(m_tfAward.Find("Award"), _matchRoomSettleAccount.Award != null);
        if (_matchRoomSettleAccount.Award != null)
        {
            Utils.SetIcon(m_spAwardIcon, _matchRoomSettleAccount.Award);
            m_spAwardIcon.MakePixelPerfect();
            // MakePixelPerfect sets the sprite to its native size, so this scale, applied
            // afterwards, shrinks the icon to 40% of that size.
            m_spAwardIcon.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
            m_labAwardNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), _matchRoomSettleAccount.Award.Num);
        }

    }

    void OnTwiceChallenge(UnityEngine.Object obj)
    {
        if (Singleton<MatchRoomMgr>.Instance().RoomInfo.Status != MatchRoomStatus.OPEN)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NUCLEAR_BUTTON_RACECLOSE");
            return;
        }
        // When CheckCostItem fails, the method returns and the popup stays open.
        if (!Utils.CheckCostItem(Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.ItemTemplateId, Singleton<MatchRoomMgr>.Instance().RoomInfo.JoinCost.Num))
        {
            return;
        }
        RoomTemplate mRoomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1060];
        if (mRoomTemplate.Limit.ContainsKey("1004") && Singleton<GameMgr>.Instance().Self.Money < Utils.GetULong(mRoomTemplate.Limit, "1004", 0))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("UNLOCK_MONEY_MIN", Utils.GetULong(mRoomTemplate.Limit, "1004", 0).ToString());
            return;
        }
        // Sits down directly in room template 1060 and then hides the popup.
        MonoSingleton<NetMgr>.Instance().RequestSitdown(1060);
        Utils.SetActive(transform, false);
    }

    protected override void OnBackEvent(object obj)
    {
        // Does not call base.OnBackEvent; it hides the view and tells listeners that the player
        // continues.
        Utils.SetActive(transform, false);
        Utils.Notify(UIGameMsgType.UINotify_On_NuclearRaceContinue, null);
    }
}
