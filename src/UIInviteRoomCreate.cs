/*
 * Runs the private-room popup, which has two pages: create or join, and the already-created room.
 * On each enable it runs the limit check for room template 1050 and keeps the result in
 * m_isOverLimit and m_popstrng; the create and join buttons read these fields. InitView picks the
 * page and shows the stored invite code. A time notification registered in Awake updates the
 * countdown label from the INVITEROOM clock, and closing the popup stops that clock.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

/// <summary> 
/// 界面类 生成UIInviteRoomCreate.cs 
/// </summary>
public class UIInviteRoomCreate : UIPopView
{
    /// <summary>
    /// Each value shows exactly one of the two page objects in InitView.
    /// </summary>
    public enum PageType
    {
        CREATE_OR_JOIN,
        ALREADY_CREATED,
    }

    [NguiBufField(0)]
    private Transform m_btnClose;

    [NguiBufField(1)]
    private Transform m_pageCreateOrJoin;

    [NguiBufField(2)]
    private Transform m_pageAlreadyCreated;

    [NguiBufField(3)]
    private Transform m_btnCreateRoom;

    [NguiBufField(4)]
    private Transform m_btnJoinRoom;

    [NguiBufField(5)]
    private UILabel m_labRoomNo;

    [NguiBufField(6)]
    private UILabel m_labLeftTime;

    [NguiBufField(7)]
    private Transform m_btnJoinSelf;

    [NguiBufField(8)]
    private Transform m_btnJoinOther;

    [NguiBufField(9)]
    private Transform m_btnCopyRoomNo;

    [NguiBufField(10)]
    private Transform m_tfInviteMessage;

    [NguiBufField(11)]
    private Transform m_btnSendInviteMsg;
    
    private PageType m_pageType;
    /// <summary>
    /// The create and join buttons go ahead only when this is true; when it is false they show
    /// m_popstrng instead.
    /// </summary>
    private bool m_isOverLimit;

    /// <summary>
    /// Message shown when an action is refused. The limit callback sets it only when isOverLimit is
    /// false.
    /// </summary>
    private string m_popstrng;

    /// <summary>
    /// Awake runs before the first OnEnable, so Awake's defaults are already in place before this
    /// limit check updates them.
    /// </summary>
    protected override void OnEnable()
    {
        
        base.OnEnable();
        RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr,RoomTemplate>.Dic[1050];
        if (roomTemplate == null)
        {
            return;
        }
        // The callback writes both fields. If the template is missing, they keep their values from
        // the last enable, or Awake's defaults.
        Utils.CheckLimitWithBool(roomTemplate.Limit, (isOverLimit, popstring) =>
        {
            m_isOverLimit = isOverLimit;
            if (!isOverLimit)
            {
                m_popstrng = popstring;
            }
        }, false);
    }

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_isOverLimit = false;
        m_popstrng = string.Empty;
        Utils.OnClick(m_btnClose, (GameObject o) =>
         {
             gameObject.SetActive(false);
             // Stops the room countdown so it does not run on after the popup is dismissed.
             Clock.StopClock(EN_CLOCK_TYPE.INVITEROOM);
         } );

        Utils.OnClick(m_btnCreateRoom,(GameObject o) => 
        {
            if (m_isOverLimit)
            {
                Singleton<InviteRoomMgr>.Instance().CheckRoomVoucher();
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(m_popstrng);
            }
        } );

        Utils.OnClick(m_btnJoinRoom,(GameObject o) =>
        {
            if (m_isOverLimit)
            {
                // Sends the switch notification, then opens the input popup with an empty code, so
                // its InitView clears every digit slot.
                Utils.Notify(UIGameMsgType.UINotify_Switch_InviteRoomCreate);
                MonoSingleton<UIMgr>.Instance().OpenInviteRoomInputNo(string.Empty);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(m_popstrng);
            }
        } );

        Utils.OnClick(m_btnJoinSelf,(GameObject o) =>
        {
            Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom();
        } );

        Utils.OnClick(m_btnJoinOther,(GameObject o) =>
        {
            // Asks for the table data for room 1050 first; the selection tab opens only when that
            // data arrives.
            Singleton<RoomMgr>.Instance().GetSelectRoomData(1050,(Dictionary<int, SelectRoomTableInfo> tableDic) =>
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_InviteRoomCreate);
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView(1050, tableDic, false);
            });

        });

        Utils.OnClick(m_btnCopyRoomNo, CopyToClipboard);

        Utils.OnClick(m_btnSendInviteMsg,(GameObject go) => 
        {
            Singleton<GuildMgr>.Instance().SendInviteMessage(m_labRoomNo.text,0,0);
        } );
      
        // Every UINotify_Fresh_Time broadcast reaches OnRefreshTime, which filters by active state
        // and clock key.
        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);
    }

    /// <summary>
    /// 参数
    /// 0 代表是未创建房间
    /// 1 代表是已经创建状态
    /// 其他暂时不处理逻辑
    /// </summary>
    /// <param name="pageType"></param>
    public void InitView(PageType pageType)
    {
        // Only the ALREADY_CREATED page shows the room number. The invite-message area is shown on
        // either page if GuildMgr's check passes.
        m_pageType = pageType;
        Utils.SetActive(m_pageCreateOrJoin, m_pageType == PageType.CREATE_OR_JOIN);
        Utils.SetActive(m_pageAlreadyCreated, m_pageType == PageType.ALREADY_CREATED);

        if (m_pageType == PageType.ALREADY_CREATED)
        {
            m_labRoomNo.text = Singleton<InviteRoomMgr>.Instance().InviteCode;
        }
        Utils.SetActive(m_tfInviteMessage, Singleton<GuildMgr>.Instance().CheckShowCondition());  // 判断是否可以发送邀请
    }

    /// <summary>
    /// 更新时间倒计时
    /// </summary>
    /// <param name="obj"></param>
    private void OnRefreshTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The notification payload must be a Clock, or this cast throws.
        Clock clock = (Clock)obj;
        if (clock.Key != EN_CLOCK_TYPE.INVITEROOM)
        {
            return;
        }

        // Only positive values are written, so when the clock reaches zero the label keeps its
        // last text.
        if (clock.leftSecond > 0)
        {
            m_labLeftTime.text = Utils.FomatTime(clock.leftSecond, false);
        }
    }

    private void CopyToClipboard(GameObject go)
    {
        // Copies the number currently displayed, which is whatever InitView last put there.
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(m_labRoomNo.text);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_INVITEROOM_MESSAGE_07");
    }
}
