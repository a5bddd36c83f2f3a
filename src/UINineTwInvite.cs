/*
 * Popup that passes the code typed into m_cdkey to NineTowerMgr.InviteOther. Cancel and a valid
 * confirm both send the switch-invite message. Empty input shows a popup and keeps the view open.
 * OnDisable clears the input, so the popup always opens empty.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class UINineTwInvite : UIPopView {

    [NguiBufField(new int[] { 0 })] private Transform m_tfCancel;

    [NguiBufField(new int[] { 1 })] private Transform m_tfEnsure;

    [NguiBufField(new int[] { 2 })] private UIInput m_cdkey;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_tfCancel, delegate(GameObject go){
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NineTwInvite, null);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfEnsure, InviteOther, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void InviteOther(object obj) {
        string innerCode = m_cdkey.value;
        if (innerCode == string.Empty) {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("输入内容无效");
            return;
        }

        Singleton<NineTowerMgr>.Instance().InviteOther(innerCode);

        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NineTwInvite, null);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_cdkey.value = string.Empty;
    }
}
