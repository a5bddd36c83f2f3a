/*
 * Makes this transform a click target that opens the VIP view and then asks RechargeCommonApi to
 * check VIP status.
 */
using UnityEngine;

public class UIVipButton : MonoBehaviour {

    Transform m_transform = null;
    Transform m_label = null;
    bool m_isMainView = false;

	// Use this for initialization
	void Awake () {
        m_transform = this.transform;
        // OnListener reads m_transform, so it must be assigned first.
        OnListener();
        m_isMainView = true;
	}

    void OnListener()
    {
        Utils.OnClick(m_transform, OnOpenVipView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnOpenVipView(GameObject obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIVIPSHOWVIEW);
        MonoSingleton<RechargeCommonApi>.Instance().CheckVip();
    }

}
