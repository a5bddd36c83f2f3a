/*
 * Sets up the recharge button from the player's VIP state. OnShowChargeBtn maps the VIP level and
 * the FirstAcitivity flag to a CHARGEBTN_TYPE. SelectBtnType then shows that type through the
 * FirstBuy child or the label text. It runs on Awake, on every OnEnable and on each
 * VIP-level-change message. A click opens the gold recharge selection, except in Cptest builds.
 */
using UnityEngine;
using FrameWork;

public class UIChargeButton : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_FirstBuy;
    private Transform m_newMark;
    private UILabel m_lab;
    private CHARGEBTN_TYPE m_type;
    private int curSize;
    /// <summary>
    /// Cached once in Awake, so every later check reads the same Player object.
    /// </summary>
    private Player player;
    void Awake()
    {
        m_transform = transform;
        m_newMark = m_transform.Find("New");
        m_lab = m_transform.Find("Name").GetComponent<UILabel>();
        m_FirstBuy = m_transform.Find("FirstBuy");
        player = Singleton<GameMgr>.Instance().Self;

        OnListener();
        OnShowChargeBtn(true);
    }

    void OnListener()
    {
        Utils.OnClick(m_transform, OnActivityCharge, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_ChangeVipLevel, this, OnShowChargeBtn);
    }

    public void SelectBtnType(CHARGEBTN_TYPE type)
    {
        m_type = type;

        // When a FirstBuy child exists, it alone shows the state: visible only for QuickCharge.
        // The label is then never touched.
        if (m_FirstBuy != null)
        {
            Utils.SetActive(m_FirstBuy, m_type == CHARGEBTN_TYPE.QuickCharge);
            return;
        }

        // Finds the label again if the cached reference is missing.
        if (!m_lab)
        {
            m_lab = transform.Find("Name").GetComponent<UILabel>();
        }

        switch (type)
        {
            case CHARGEBTN_TYPE.QuickCharge:
                SetSelectBtn("FFYD_icon01", Localization.Get("TEXT_FISRTCHARGE"));
                break;
            default:
                SetSelectBtn("FFYD_icon05", Localization.Get("TEXT_CHARGE"));
                break;
        }
    }

    void SetSelectBtn(string spriteName, string labelName)
    {
        m_lab.text = labelName;
    }

    void OnActivityCharge(GameObject bt)
    {
        if (Define.VERSION_TYPE == VersionType.Cptest)
        {
            return;
        }
        MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
    }

    void OnEnable()
    {
        OnShowChargeBtn();
    }

    void OnShowChargeBtn(object obj=null)
    {
        CHARGEBTN_TYPE type = CHARGEBTN_TYPE.Default;
        // VIP 0, or FirstAcitivity false at any VIP level, gives QuickCharge. VIP 1 gives
        // OnlyBattery, VIP 2 gives Crit, and anything higher gives Default.
        if (player.VIP == 0 || !player.FirstAcitivity)
        {
            type = CHARGEBTN_TYPE.QuickCharge;
        }
        else if (player.VIP == 1)
        {
            type = CHARGEBTN_TYPE.OnlyBattery;
        }
        else if (player.VIP == 2)
        {
            type = CHARGEBTN_TYPE.Crit;
        }
        else
        {
            type = CHARGEBTN_TYPE.Default;
        }
        gameObject.GetComponent<UIChargeButton>().SelectBtnType(type);
    }
}
