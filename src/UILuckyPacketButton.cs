/*
 * Runs the lucky-packet button in the hall. A click logs an analytics event and broadcasts a
 * message asking for the packet view to open. A red New mark tracks whether a packet is waiting.
 */
using FrameWork;
using UnityEngine;

public class UILuckyPacketButton : MonoBehaviour {
    //================ 组件定义
    Transform m_label;
    protected Transform m_tansform;
    protected Transform m_newMark;
    bool m_isMainView;
    protected Player player = Singleton<GameMgr>.Instance().Self;
    #region UNITY FUNCTION
    /// <summary>
    /// init
    /// </summary>
    void Awake() {
        m_isMainView = true;
        m_tansform = transform;
        m_newMark = m_tansform.Find("New");
        OnListener();
    }

    void OnListener() {
        Utils.OnClick(m_tansform, OnOpenView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_RefLuckyPacketRound, this, OnTip);
    }

    void OnEnable() {
        // Each time the button is enabled and ButtonToggle is on, the packet list is requested
        // again, and the mark follows HasPacket once the reply arrives.
        if (Singleton<LuckyPaketMgr>.Instance().ButtonToggle) {
            Singleton<LuckyPaketMgr>.Instance().RequirPacketsList((args) => {
                m_newMark.gameObject.SetActive( Singleton<LuckyPaketMgr>.Instance().HasPacket);
            });
        }
    }
    /// <summary>
    /// 显示或隐藏红点
    /// </summary>
    /// <param name="obj"></param>
    void OnTip(object obj) {
        if (!gameObject.activeInHierarchy) {
            return;
        }
        // The payload must be a boxed bool. It is forwarded to the free-icon button before the
        // local mark is updated.
        Utils.Notify(UIGameMsgType.UINotify_Refresh_FreeIconButton, (bool)obj);
        m_newMark.gameObject.SetActive((bool)obj);
    }


    void OnOpenView(GameObject bt) {
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerLuckyPacketEvents("大厅之【每轮红包】", 0);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_LuckyPacketView_Toggle, true);
    }

    #endregion
}
