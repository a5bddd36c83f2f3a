/*
 * Opens the recharge view with payload 6 on click. On enable it labels itself with the localized
 * "Shop" key when CheckHFVip is true, else "Shop_Vip".
 */
using FrameWork;
using UnityEngine;
public class UIMallButtun : MonoBehaviour
{
    public UILabel m_name;

    void Awake()
    {
        Utils.OnClick(transform, Click, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void Click(object obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, 6);
    }

    void OnEnable()
    {
        string name = Utils.CheckHFVip() ? "Shop" : "Shop_Vip";
        m_name.text = Localization.Get(name);
    }
}
