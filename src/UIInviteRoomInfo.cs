/*
 * Runs the in-room info panel. It shows the room number, fish score and award total, opens the
 * rule and ranking popups, and slides itself with a TweenPosition when fish-king notifications
 * arrive. Score labels refresh on UINotify_Refresh_FishScore while the panel is active, and
 * InitView forces one refresh.
 */
using FrameWork;
using UnityEngine;

/// <summary> 
/// 界面类 生成UIInviteRoomInfo.cs 
/// </summary>
public class UIInviteRoomInfo : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labRoomNo;

    [NguiBufField(1)]
    private UILabel m_labCurrentScore;

    [NguiBufField(2)]
    private UILabel m_labAwardAmount;

    [NguiBufField(3)]
    private Transform m_tfRuleDesc;

    [NguiBufField(4)]
    private Transform m_tfRanking;

    //是否显示鱼王面板
    private TweenPosition m_tp;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_tfRuleDesc, (GameObject go) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIINVITEROOMRULE);
        });

        Utils.OnClick(m_tfRanking, (GameObject go) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIINVITEROOMRANKING).GetComponent<UIInviteRoomRanking>().InitView();
        });

        Utils.Register(UIGameMsgType.UINotify_Refresh_FishScore, this, OnRefreshFishScore);
        Utils.Register(UIGameMsgType.UINotify_Close_FishKingInfo, this, FishKingInfoClose);

        // Expects a TweenPosition on the same object; every fish-king handler uses it.
        m_tp = transform.GetComponent<TweenPosition>();
    }

    private void FishKingInfoClose(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The payload must be a bool; true plays the tween forward, false plays it in reverse.
        bool isShow = (bool)obj;
        if (isShow)
        {
            // Plays forward only while y is below 30, and PopFishKingInfo opens the fish-king
            // popup one second later. Reverse plays only while y is above 100. Positions in
            // between trigger neither.
            if (m_tp.transform.localPosition.y < 30.0f)
            {
                m_tp.PlayForward();
                // Invoked by method name, so renaming PopFishKingInfo breaks this call.
                Invoke("PopFishKingInfo", 1.0f);
            }
        }
        else
        {
            if (m_tp.transform.localPosition.y > 100.0f)
            {
                m_tp.PlayReverse();
            }
        }
    }

    private void PopFishKingInfo()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHKINGROOMINFO).GetComponent<UIFishKingRoomInfo>().PopInfo();
    }

    public void InitView()
    {
        m_labRoomNo.text = string.Format(Localization.Get("TEXT_INVITEROOM_TITLE_01"), Singleton<InviteRoomMgr>.Instance().InviteCode);

        // Fills the score labels straight away; the handler ignores its argument, so null is fine.
        OnRefreshFishScore(null);
    }

    private void OnRefreshFishScore(object o)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        
        // The format's first argument is the total fish score and the second is the current
        // level's score, both cast to ulong for formatting.
        m_labCurrentScore.text = string.Format(Localization.Get("TEXT_INVITEROOM_SCORE_VALUE"), Utils.FormartGoldNum((ulong)Singleton<InviteRoomMgr>.Instance().TotalFishScore),
            Utils.FormartGoldNum((ulong)Singleton<InviteRoomMgr>.Instance().CurrentLevelScore));
        // A zero award total shows "--" instead of a formatted amount.
        m_labAwardAmount.text = 
            Singleton<InviteRoomMgr>.Instance().TotalAwardAmount == 0 ? "--" : 
                string.Format(Localization.Get("TEXT_INVITEROOM_AWARD_VALUE"), Utils.FormartGoldNum((ulong)Singleton<InviteRoomMgr>.Instance().TotalAwardAmount));
    }
}
