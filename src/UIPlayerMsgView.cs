using UnityEngine;
using FrameWork;

/// <summary>
/// 个人信息.
/// </summary>
public class UIPlayerMsgView : UIPopView
{
    private Transform m_cancel;
    private UIToggle m_togglePlayer;
    private UIToggle m_toggleBag;

    /// <summary>
    /// Awake this instance.初始化ui预设的对象  和 绑定的事件
    /// </summary>
    void Awake(){
        //注册UI请求退出界面消息
        m_cancel = transform.Find("Top/cancel");
        m_togglePlayer = transform.Find("Top/PlayerInfo").GetComponent<UIToggle>();
        m_toggleBag = transform.Find("Top/Bag").GetComponent<UIToggle>();

        // The close message and the cancel button both lead to OnBackEvent.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Close_PlayerInfo_View, this, OnBackEvent);
        //退出界面
        Utils.OnClick(m_cancel, OnBackEvent,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Ons the open.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void OnOpen(int id){
        // 0 selects the player tab and 1 the bag tab. Any other id clears both toggles.
        m_togglePlayer.value = 0 == id;
        m_toggleBag.value = 1 == id;
    }

}
