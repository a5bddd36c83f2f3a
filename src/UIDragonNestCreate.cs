/*
 * Lets a player summon a dragon nest and then shows it: a creation view with a public/private
 * toggle, and a success view with the room code, remaining time, and copy, invite and join
 * buttons. Each time the popup is enabled it resets the toggle to public and asks DragonNestMgr
 * whether the player already owns a nest; if so it goes straight to the success view. Creating a
 * private nest first checks the diamond balance. Both paths set m_code, m_leftTime and
 * m_isClocking, which FixedUpdate then uses to count the remaining time down one second at a time.
 */
using UnityEngine;

public class UIDragonNestCreate : UIPopView
{
    /// <summary>
    /// 创建UI
    /// </summary>
    [NguiBufField(0)]
    Transform m_tfCreatView;
    /// <summary>
    /// 创建成功UI
    /// </summary>
    [NguiBufField(1)]
    Transform m_tfSucView;

    /// <summary>
    /// 取消按钮
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfCancel;
    /// <summary>
    /// 确认按钮
    /// </summary>
    [NguiBufField(3)]
    Transform m_tfEnsure;

    /// <summary>
    /// 公开龙穴
    /// </summary>
    [NguiBufField(4)]
    UIToggle m_tgPublicNest;

    /// <summary>
    /// 房间号Obj
    /// </summary>
    [NguiBufField(5)]
    Transform m_tfRoomCode;
    /// <summary>
    /// 效验码
    /// </summary>
    [NguiBufField(6)]
    UILabel m_labCode;
    /// <summary>
    /// 复制效验码Btn
    /// </summary>
    [NguiBufField(7)]
    Transform m_btnCopyRoomNo;
    /// <summary>
    /// 剩余时间
    /// </summary>
    [NguiBufField(8)]
    UILabel m_labLeftTime;
    /// <summary>
    /// 发送邀请Btn
    /// </summary>
    [NguiBufField(9)]
    Transform m_btnSendInviteMsg;
    /// <summary>
    /// 进入
    /// </summary>
    [NguiBufField(10)]
    Transform m_btnJoin;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    [NguiBufField(11)]
    Transform m_btnClose;

    /// <summary>
    /// Room code that is shown, copied and sent with invites; set by InitView or by the creation
    /// callback.
    /// </summary>
    string m_code;
    int m_leftTime;                 // 剩余时间
    bool m_isClocking;              // 是否计时
    float m_intervalTime;           // 间隔时间
    int m_guildTableType;           // 牌桌类型
    DragonNestType m_tableType;     // 牌桌类型
    /// <summary>
    /// Diamond cost, checked only for private nests.
    /// </summary>
    int m_useDiamod = 2000;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        Utils.OnClick(m_tfCancel, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnClose, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfEnsure, OnCreateNest, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnCopyRoomNo, CopyToClipboard, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The invite uses m_code and m_guildTableType as last set by InitView or OnCreateNest.
        Utils.OnClick(m_btnSendInviteMsg, 
                      go => { 
                          Singleton<GuildMgr>.Instance().SendInviteMessage(m_code, 1, m_guildTableType); 
                      }, EN_MUSIC_TYPE.MUSIC_001_BUTTON
        );
        Utils.OnClick(m_btnJoin, go => {
            // 提请进入牌桌
            Singleton<DragonNestMgr>.Instance().OnRequestJoinRoom(m_code,m_tableType,CheckRoomMeth.JoinRoom);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON
        );

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The toggle is reset to public on every open, before InitView decides which view to show.
        m_tgPublicNest.value = true;
        InitView();

    }

    public void OnClose(UnityEngine.Object obj = null)
    {
        m_tgPublicNest.value = true;
        // Close also stops the DRAGONNEST clock and only deactivates this object, so the next open
        // runs OnEnable again.
        Clock.StopClock(EN_CLOCK_TYPE.DRAGONNEST);
        Utils.SetActive(this.transform, false);
    }
    public void InitView()
    {
        Singleton<DragonNestMgr>.Instance().GetSelfCreateNest((isExit,selfNestInfo) => 
        {
            Utils.SetActive(this.m_tfCreatView, !isExit);
            Utils.SetActive(this.m_tfSucView, isExit);

            // Reset before the branch so a player with no nest gets no countdown.
            m_isClocking = false;
            m_intervalTime = 1;
            if (isExit)
            {
                m_code = selfNestInfo.Code.ToString();
                m_leftTime = selfNestInfo.leftSecond;
                m_labLeftTime.text = Utils.FomatTimeType4(m_leftTime);
                m_guildTableType = 1 - (int)selfNestInfo.nestType;
                // The code row appears only for a private nest.
                InitCreateSucView(selfNestInfo.nestType == DragonNestType.Private);
                
                m_isClocking = true;
                m_tableType = selfNestInfo.nestType;

            }
            
        });
        
    }
    /// <summary>
    /// 创建Obj
    /// </summary>
    /// <param name="obj"></param>
    public void OnCreateNest(UnityEngine.Object obj)
    {
        // Toggle off means private; only then is the 2000-diamond balance checked, and a shortfall
        // shows a popup and sends no request.
        if (!m_tgPublicNest.value)
        {
            var selfInfo = Singleton<GameMgr>.Instance().Self;
            if (selfInfo.Diamond< (ulong)m_useDiamod)
            {
                // 元宝不足显示的信息
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NEST_POP_8");
                return;
            }
        }
        
        m_tableType = m_tgPublicNest.value?DragonNestType.Public:DragonNestType.Private;
        // Public maps to 0 and private to 1 for later invites.
        m_guildTableType = m_tgPublicNest.value ? 0 : 1;
        Singleton<DragonNestMgr>.Instance().OnRequestCreateRoom(m_tableType,(code,leftTime) =>
        {
          
            var isPrivate = true;
            m_code = code;
            m_leftTime = leftTime;
            m_labLeftTime.text = Utils.FomatTimeType4(m_leftTime);
            Utils.SetActive(this.m_tfCreatView, false);
            Utils.SetActive(this.m_tfSucView, true);

            // Because isPrivate is fixed to true, the argument is true only when the toggle is
            // off: toggle on (public) gives true != true = false, which hides the code row.
            InitCreateSucView(m_tgPublicNest.value != isPrivate);
            // Starts the FixedUpdate countdown from the leftTime just received.
            m_isClocking = true;

        });
    }

    /// <summary>
    /// 初始化成功UI
    /// </summary>
    public void InitCreateSucView(bool isPrivate)
    {
        Utils.SetActive(m_tfRoomCode, isPrivate);
        if (isPrivate)
        {
            m_labCode.text = m_code;
        }
    }

    /// <summary>
    /// 复制效验码到剪切板
    /// </summary>
    /// <param name="go"></param>
    void CopyToClipboard(GameObject go)
    {
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(m_code);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NEST_POP_7");
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime reports the fixed step, so one decrement of m_leftTime
    /// needs about a second of fixed steps; e.g. at 0.02 s per step, 50 calls lower it by one.
    /// Counting stops when m_leftTime reaches zero.
    /// </summary>
    void FixedUpdate()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (m_isClocking && m_leftTime > 0)
        {
            m_intervalTime -= Time.deltaTime;
            if (m_intervalTime <= 0)
            {
                m_labLeftTime.text = Utils.FomatTimeType4(--m_leftTime);
                // Reset to a full second; any overshoot below zero is dropped.
                m_intervalTime = 1;
            }
        }
    }
}
