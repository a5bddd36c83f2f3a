/*
 * Shows the count of item 8201 on a button, opens the recharge view on click, and plays a timed
 * pop-up tip when that item changes. NguiBuf fills the child references in Awake from the indices
 * on each field. Notifications animate the button and restart PlayActions, which after 1.5 seconds
 * shows the tip, may fetch exchange goods to pick its icon, and collapses the tip 4 seconds later.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;

public class UIVoucherHallButton : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    Transform mButton; // CashLab
    [NguiBufField(new int[] { 1 })]
    UILabel mLabel;
    [NguiBufField(new int[] { 2 })]
    TweenScale mLabelTS;
    [NguiBufField(new int[] { 3 })]
    TweenRotation mButtonTR;

    [NguiBufField(new int[] { 4 })]
    Transform m_guide;

    [NguiBufField(new int[] { 6 })]
    Transform m_tfPaoTip;
    [NguiBufField(new int[] { 7 })]
    UILabel m_labHuafeiQuan;
    [NguiBufField(new int[] { 9 })]
    UISprite m_spHuafeiIcon;

    public TweenWidth m_twwidth;
    public TweenAlpha m_twalpha;

    [SerializeField]
    Transform m_trEffect;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_twwidth = transform.GetComponent<TweenWidth>();
        m_twalpha = m_tfPaoTip.GetComponent<TweenAlpha>();

        Utils.OnClick(mButton, OnOpenExchangeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_Item_Voucher, this, OnFreshInfo);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_New_Item, this, ShowNew);

        // Visible only when the version switch allows a voucher count and the room kind is not
        // Nuclear_War.
        Utils.SetActive(transform, Singleton<VersionSwitch>.Instance().ShowVoucherCount && Singleton<GameMgr>.Instance().RoomKindId != FrameWork.GameType.Nuclear_War);
    }

    void OnOpenExchangeView(object obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW).GetComponent<UIRechargeView>().OpenRechagre(6, null);
    }

    void ShowPopTip(bool open)
    {
        if (open)
        {
            m_twwidth.PlayForward();
            Utils.SetActive(m_trEffect, true);
            m_twalpha.PlayForward();
        }
        else
        {
            m_twwidth.PlayReverse();
            Utils.SetActive(m_trEffect, false);
            m_twalpha.PlayReverse();
        }
    }

    void OnEnable()
    {
        int voucherHave = 0;
        // With CheckHFVip true the label shows the count and that count times VOUCHEREXCHRATE;
        // otherwise it shows only the count. A missing item gives 0.
        mButton.GetComponent<UISprite>().spriteName = Utils.CheckHFVip() ? "chouhuafei" : "huafeiquan";
        if (Singleton<Bag>.Instance().Check(8201))
        {
            voucherHave = Singleton<Bag>.Instance().GetItemNum(8201);
        }
        if (Utils.CheckHFVip())
        {
            mLabel.text = string.Format(Localization.Get("TEXT_VOUCHEROWNED_NUM"), voucherHave, voucherHave * FrameWork.Define.VOUCHEREXCHRATE);
        }
        else
        {
            mLabel.text = voucherHave.ToString();
        }

        Utils.SetActive(m_guide, false);
        // Collapses the tip and its effect, so each enable starts with the tip closed.
        m_twwidth.PlayReverse();
        Utils.SetActive(m_trEffect, false);
    }

    void ShowNew(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The payload is unboxed as an int, so only item id 8201 that is also present in the bag
        // starts the animation.
        if (obj != null && (int)obj == 8201 && Singleton<Bag>.Instance().Check(8201))
        {
            int voucherHave = Singleton<Bag>.Instance().GetItemNum(8201);
            mButtonTR.PlayForward();
            mLabelTS.PlayForward();
            mLabel.text = string.Format(Localization.Get("TEXT_VOUCHEROWNED_NUM"), voucherHave, voucherHave * FrameWork.Define.VOUCHEREXCHRATE);

            // Stopping first restarts the sequence on every update, so a burst of changes gives
            // one tip that closes 5.5 seconds after the last change.
            StopAllCoroutines();
            StartCoroutine(PlayActions());
        }
    }

    void OnFreshInfo(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Unlike ShowNew, this ignores the payload and animates whenever item 8201 is in the bag.
        if (Singleton<Bag>.Instance().Check(8201))
        {
            int voucherHave = Singleton<Bag>.Instance().GetItemNum(8201);
            mButtonTR.PlayForward();
            mLabelTS.PlayForward();
            mLabel.text = string.Format(Localization.Get("TEXT_VOUCHEROWNED_NUM"), voucherHave, voucherHave * FrameWork.Define.VOUCHEREXCHRATE);

            StopAllCoroutines();
            StartCoroutine(PlayActions());
        }
    }

    #region Tips
    IEnumerator PlayActions()
    {
        yield return new WaitForSeconds(1.5f);
        mLabelTS.PlayReverse();
        mButtonTR.PlayReverse();
        Utils.SetActive(m_tfPaoTip, false);
        Utils.SetActive(m_guide, true);

        bool HasThird = false;

        // The request is sent and the tip opens at once; the icon and text are set later, when the
        // response arrives.
        if (Singleton<VersionSwitch>.Instance().ShowHuafeiPao)
        {
            MonoSingleton<Net>.Instance().Request(RequestPro.getExchangeGoods, new JsonObject(), (msg) =>
            {
                GetExchangeGoodsListResp resp = new GetExchangeGoodsListResp(msg);
                int result = System.Convert.ToInt32(msg["result"]);
                // A nonzero result skips PlayThirtOrFif and leaves the previous tip text and icon.
                if (result == 0)
                {
                    JsonObject data = Utils.GetJson(msg, "data");

                    // HasThird becomes true only when template 31010 exists, the data holds key
                    // "31010" and ServerLimit is positive; in every other case the other icon is
                    // used.
                    if ((FrameWork.TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.CheckID(31010)))
                    {
                        MallTemplate mallTemp = FrameWork.TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[31010];
                        if (data.ContainsKey("31010") && mallTemp.ServerLimit > 0)
                        {
                            HasThird = true;

                            PlayThirtOrFif(HasThird);
                        }
                        else
                        {
                            PlayThirtOrFif(HasThird);
                        }
                    }
                    else
                    {
                        PlayThirtOrFif(HasThird);
                    }
                }

            });

            Utils.SetActive(m_tfPaoTip, Singleton<VersionSwitch>.Instance().ShowHuafeiPao);
            ShowPopTip(true);
        }
        else
        {
            // In this branch the switch is false, so the tip stays hidden and the width tween
            // reverses.
            Utils.SetActive(m_tfPaoTip, Singleton<VersionSwitch>.Instance().ShowHuafeiPao);
            ShowPopTip(false);
        }

        yield return new WaitForSeconds(4);
        m_twwidth.PlayReverse();
        Utils.SetActive(m_trEffect, false);
        Utils.SetActive(m_guide, false);
    }

    /// <summary>
    /// Writes the current 8201 count into the tip text and picks the icon sprite by HasThird.
    /// </summary>
    private void PlayThirtOrFif(bool HasThird)
    {
        int CardNum = Singleton<Bag>.Instance().GetItemNum(8201);
        m_labHuafeiQuan.text = string.Format(Localization.Get("TEXT_VOUCHER_Tip"), CardNum);
        if (HasThird)
        {
            m_spHuafeiIcon.spriteName = "text_qp_02";
        }
        else
        {
            m_spHuafeiIcon.spriteName = "text_qp_01";
        }
    }

    #endregion
}
