/*
 * Drives a collapsible lottery progress bar in the game UI. Clicking either label toggles the bar:
 * opening plays the width and alpha tweens forward, enables the button collider and starts a
 * 5-second timer that closes it again. The "can get" notification refreshes the progress text and
 * auto-opens the bar, and the guide notification opens it. SetInfomation sets isShow from
 * LotteryMgr.CanGet. While the bar is open, isShow controls the tutorial effect; while it is
 * closed, it controls the shine.
 */
using FrameWork;
using System;
using System.Collections;
using UnityEngine;

public class UILotteryBar : MonoBehaviour
{
    private BoxCollider m_button;
    private Transform m_openButton;
    private Transform m_openButton2;
    private UILabel m_informationLabel;
    private UILabel m_silderLabel;
    private UISlider m_uiSlider;
    private TweenWidth m_buttonTween;
    private TweenAlpha m_InfoTween;
    private Transform m_ButtonShine;
    private Transform m_lotteryPromotion;
    private Transform mLottery;
    private Transform mVouch;
    private UISprite m_icon;
    private bool m_havePromoted;
    /// <summary>
    /// Tracks whether the tweens are at their forward (expanded) state, so each open/close path
    /// checks it before playing tweens.
    /// </summary>
    private bool IsBarOpen;
    //拉拉霸新手教程
    [SerializeField]
    private Transform m_trEfect;
    private bool isShow;

    /// <summary>
    /// Reads Self once, when the component is constructed, rather than on each use.
    /// </summary>
    private Player m_player = GameMgr.Instance().Self;

    private void Awake()
    {
        this.m_button = this.transform.Find("Button").GetComponent<BoxCollider>();
        this.m_openButton = this.transform.Find("Label");
        this.m_openButton2 = this.transform.Find("Label2");
        this.m_buttonTween = this.m_button.GetComponent<TweenWidth>();
        this.m_InfoTween = this.transform.Find("Button/InFormation").GetComponent<TweenAlpha>();
        this.m_informationLabel = this.transform.Find("Button/InFormation/Label").GetComponent<UILabel>();
        this.m_uiSlider = this.transform.Find("Button/InFormation/Slider").GetComponent<UISlider>();
        this.m_silderLabel = this.transform.Find("Button/InFormation/Slider/Label").GetComponent<UILabel>();
        this.m_ButtonShine = this.transform.Find("Button/ButtonShine");
        this.m_lotteryPromotion = this.transform.Find("Button/InFormation/Tip");
        this.mLottery = this.transform.Find("Label2");
        this.mVouch = this.transform.Find("Label");
        this.m_havePromoted = false;
        // The collider stays off while the bar is collapsed, so ClickLotteryBar can fire only
        // after OpenOrClose has expanded it.
        this.m_button.enabled = false;
        UIEventListener.Get(this.m_openButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OpenOrClose);
        UIEventListener.Get(this.m_openButton2.gameObject).onClick = new UIEventListener.VoidDelegate(this.OpenOrClose);
        UIEventListener.Get(this.m_button.gameObject).onClickNoChangeScare = new UIEventListener.VoidDelegate(this.ClickLotteryBar);
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Lottery_CanGet, this, new NotifyCallBack(this.ResetInfo));
        Utils.Register(UIGameMsgType.UINotify_Open_BombSelect, this, new NotifyCallBack(this.OnGuide));
        // Only one of the two labels is visible, depending on the voucher flag, and both route to
        // OpenOrClose.
        Utils.SetActive(this.mLottery, !Singleton<VersionSwitch>.Instance().ShowVoucherLottery);
        Utils.SetActive(this.mVouch, Singleton<VersionSwitch>.Instance().ShowVoucherLottery);
        IsBarOpen = false;
        Utils.Register(UIGameMsgType.UINotify_RegularRoomPopReturn, this, new NotifyCallBack(Close));
    }
    private void OnGuide(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Guards the unboxing cast below, which would throw on null.
        if (obj == null) { return; }
        // Unlike OpenOrClose, this neither enables the collider nor starts the auto-close timer,
        // so the bar stays open until Close, a label click or OnDisable.
        if ((int)obj == (int)CommonGuideType.CommonGuideAreaLottery && !IsBarOpen)
        {
            IsBarOpen = true;
            this.m_buttonTween.PlayForward();
            this.m_InfoTween.PlayForward();
            Utils.SetActive(this.m_ButtonShine, false);
            Utils.SetActive(m_trEfect, isShow);
        }
    }

    /// <summary>
    /// The optional parameter lets this method double as a NotifyCallBack.
    /// </summary>
    private void Close(System.Object obj = null)
    {
        if (IsBarOpen)
        {
            StopCoroutine("CloseLotteryBar");
            CloseBar();
        }
    }

    private void OpenOrClose(GameObject go)
    {
        // A null sender means ResetInfo opened the bar, so the promotion tip is left as ResetInfo
        // set it; a real click hides it.
        if (go != null)
        {
            Utils.SetActive(this.m_lotteryPromotion, false);
        }
        if (!this.IsBarOpen)
        {
            this.IsBarOpen = true;
            this.m_button.enabled = true;
            this.m_buttonTween.PlayForward();
            this.m_InfoTween.PlayForward();
            Utils.SetActive(this.m_ButtonShine, false);
            //拉拉霸新手教程
            Utils.SetActive(m_trEfect, isShow);
            // Stopping first keeps repeated opens from stacking timers; both calls go by name,
            // matching how the coroutine is started.
            base.StopCoroutine("CloseLotteryBar");
            base.StartCoroutine("CloseLotteryBar");
        }
        else
        {
            StopCoroutine("CloseLotteryBar");
            CloseBar();
        }
    }

    private void ResetInfo(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The tip appears once, for players at level 7 or below while a reward can be collected.
        // Because this branch requires m_havePromoted to be false, the flip always sets it to
        // true. Later notifications then take the branch that hides the tip.
        if (Singleton<LotteryMgr>.Instance().CanGet && !m_havePromoted && GameMgr.Instance().Self.Level <= 7)
        {
            Utils.SetActive(this.m_lotteryPromotion, true);
            m_havePromoted = !m_havePromoted;
        }
        else if (m_havePromoted)
        {
            Utils.SetActive(this.m_lotteryPromotion, false);
        }
        SetInfomation();
        // A closed bar is opened with its 5-second timer. An open bar only has its shine and
        // effect refreshed, and its timer is not restarted.
        if (!IsBarOpen)
        {
            OpenOrClose(null);
        }
        else
        {
            Utils.SetActive(this.m_ButtonShine, false);
            //拉拉霸新手教程
            Utils.SetActive(m_trEfect, isShow);
        }

    }

    private void OnEnable()
    {
        SetInfomation();
        mVouch.GetComponent<UISprite>().spriteName = Utils.CheckHFVip() ? "1yuanhuafei" : "duobao";
        // The whole bar is hidden while in room 1070.
        Utils.SetActive(this.transform, GameMgr.Instance().RoomId != 1070);
    }

    private void SetInfomation()
    {
        m_ButtonShine.gameObject.SetActive(Singleton<LotteryMgr>.Instance().CanGet);
        isShow = Singleton<LotteryMgr>.Instance().CanGet;
        if ((int)Singleton<LotteryMgr>.Instance().m_State == (int)LotteryState.NONE)
        {
            m_uiSlider.value = 0;
            m_silderLabel.text = "0/1";
            m_informationLabel.text = "TEXT_UILOTTERBAR_01";
        }
        else
        {
            int MaxLevel = Singleton<LotteryMgr>.Instance().GetMaxCanGetLevelOfLottery();

            // Progress is points over the cost of the highest reachable level, clamped to 0..1.
            // For example, 30 points against a cost of 100 gives 0.3, and 250 points gives 1.
            m_uiSlider.value = Mathf.Clamp((float)m_player.ExchangePoint / (float)TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[MaxLevel].CostItem.Num, 0, 1);
            // Compares against the entry at key Count-1. When points exceed that entry's cost, the
            // label shows that cost in place of the points. For example, if the last cost is 500
            // and there are 620 points, the label shows 500.
            if (m_player.ExchangePoint > TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic.Count - 1].CostItem.Num)
            {
                m_silderLabel.text = string.Format(Localization.Get("TEXT_UILOTTERBAR_02"), TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic.Count - 1].CostItem.Num, TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[MaxLevel].CostItem.Num);
            }
            else
            {
                m_silderLabel.text = string.Format(Localization.Get("TEXT_UILOTTERBAR_03"), m_player.ExchangePoint, TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[MaxLevel].CostItem.Num);
            }
            m_informationLabel.text = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[MaxLevel].Name;
        }
    }

    private void ClickLotteryBar(GameObject go)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILOTTERY);
    }

    private IEnumerator CloseLotteryBar()
    {
        // Fires only if neither Close, a second click nor OnDisable stops it first.
        yield return new WaitForSeconds(5.0f);
        this.CloseBar();
    }

    private void CloseBar()
    {
        IsBarOpen = false;
        this.m_button.enabled = false;
        this.m_buttonTween.PlayReverse();
        this.m_InfoTween.PlayReverse();
        Utils.SetActive(m_trEfect, false);
        // A collapsed bar shines only when a reward can be collected.
        Utils.SetActive(this.m_ButtonShine, isShow);
    }

    private void OnDisable()
    {
        // Runs unconditionally, so the bar is always collapsed and its timer cleared when
        // re-enabled.
        base.StopCoroutine("CloseLotteryBar");
        CloseBar();
    }
}
