/*
 * Builds the guild message feed in a scroll view and slides it in and out with a position tween.
 * On enable it wipes the list and replays every message in GuildMgr's MessageQueue. Later messages
 * arrive through the guild-message notification. Each message may first get a time header, then a
 * widget chosen by its category, and widgets are stacked downward by their accumulated height.
 * When the queue holds fewer messages than the list shows, the oldest entry and its header are
 * removed. A red dot follows GuildMgr's HaveNewMessage flag, which tapping the toggle clears.
 */
using FrameWork;
using System;
using UnityEngine;

/// <summary>
/// UI推送消息
/// </summary>
public class UIGuildMessage : MonoBehaviour
{
    [NguiBufField(0)]
    Transform m_btnShow;
    [NguiBufField(1)]
    TweenPosition m_tween;
    [NguiBufField(2)]
    Transform m_btnHide;
    [NguiBufField(3)]
    UIScrollView m_scrollview;
    [NguiBufField(4)]
    Transform m_new;
    [NguiBufField(5)]
    Transform m_tfSystemTime;
    [NguiBufField(6)]
    Transform m_tfInviteMessage;
    [NguiBufField(7)]
    Transform m_tfSystemMessage;
    [NguiBufField(8)]
    Transform m_tfExchangeMessage;
    /// <summary>
    /// Visible height of the panel, read on each reset; m_heightTotal is the summed height of every
    /// widget added since then and serves as the next widget's offset.
    /// </summary>
    float m_heightScrollView;
    float m_heightTotal;

    /// <summary>
    /// Counts message widgets only, not time headers; compared with the queue length to decide when
    /// to trim the oldest entry.
    /// </summary>
    int m_count;
    /// <summary>
    /// Time of the previous message shown; MinValue means none yet, which forces a header before
    /// the first message.
    /// </summary>
    DateTime m_lastMessageTime;

    void Awake()
    {
        // 获取式绑定
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 监听消息
        m_btnShow.OnClick(SwitchMessage, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_btnHide.OnClick(SwitchMessage, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Update_GuildMessageNew, this, OnUpdateMessageNew);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildMessage, this, OnNewMessage);
    }

    void OnEnable()
    {
        InitViewAndParams();

        if (m_tween.transform.localPosition == m_tween.to)
        {
            m_tween.PlayReverse();
        }

       // 显示所有消息
        foreach (var item in Singleton<GuildMgr>.Instance().MessageQueue.ToArray())
        {
            AddMessageItem(item);
        }
    }

    /// <summary>
    /// 展示初始化
    /// </summary>
    void InitViewAndParams()
    {
        m_count = 0;
        m_heightTotal = 0f;

        Utils.DestoryAllChild(m_scrollview.transform);
        m_lastMessageTime = DateTime.MinValue;
      
        m_heightScrollView = m_scrollview.GetComponent<UIPanel>().GetViewSize().y;
        m_tween.transform.localPosition = m_tween.from;
        OnUpdateMessageNew();
    }

    /// <summary>
    /// 切换展示模式
    /// </summary>
    /// <param name="go"></param>
    void SwitchMessage(GameObject go)
    {
        m_new.SetActive(false);
        Singleton<GuildMgr>.Instance().HaveNewMessage = false;

        // Toggles only when the tween rests at one of its ends, so a tap during the animation
        // changes nothing but the red dot.
        if (m_tween.transform.localPosition == m_tween.from)
        {
            m_tween.PlayForward();
        }
        else if (m_tween.transform.localPosition == m_tween.to)
        {
            m_tween.PlayReverse();
        }     
    }

    /// <summary>
    /// 更新消息红点
    /// </summary>
    void OnUpdateMessageNew(object obj = null)
    {
        m_new.SetActive(Singleton<GuildMgr>.Instance().HaveNewMessage);
    }

    /// <summary>
    /// 收到新的信息
    /// </summary>
    /// <param name="obj"></param>
    void OnNewMessage(object obj)
    {
        // 收起状态
        if (m_tween.transform.localPosition == m_tween.to)
        {
            Singleton<GuildMgr>.Instance().HaveNewMessage = false;
        }

        AddMessageItem((GuildMessage)obj);
    }

    /// <summary>
    /// 生成消息
    /// </summary>
    /// <param name="msg"></param>
    void AddMessageItem(GuildMessage msg)
    {
        // 添加时间
        AddSystemTime(msg);

        // A category outside these three adds at most the time header and leaves m_count
        // unchanged.
        switch (msg.Category)
        {
            case GuildMessage.Categorys.InviteRoom:
                AddInivteMessage(msg);
                break;
            case GuildMessage.Categorys.SystemMsg:
                AddSystemMessage(msg);
                break;
            case GuildMessage.Categorys.Exchange:
                AddExchangeMessage(msg);
                break;
        }

        // E.g. if the queue holds 20 while 21 messages are shown, the first child is destroyed and
        // m_count becomes 20. A leading SystemTime header is destroyed together with the message
        // after it, since headers are not counted.
        if (Singleton<GuildMgr>.Instance().MessageQueue.Count < m_count)
        {
            m_count = Singleton<GuildMgr>.Instance().MessageQueue.Count;
            GameObject item = m_scrollview.transform.GetChild(0).gameObject;

            if (item.name.Equals("SystemTime"))
            {
                GameObject item2 = m_scrollview.transform.GetChild(1).gameObject;
                //  消息时间也算一个Item
                GameObject.Destroy(item);
                GameObject.Destroy(item2);
            }
            else
            {
                GameObject.Destroy(item);
            }
        }
    }

    /// <summary>
    /// 添加 系统时间
    /// </summary>
    /// <param name="msg"></param>
    void AddSystemTime(GuildMessage msg)
    {
        // A header is added for the first message after a reset, or when Utils.DataDiff between
        // the previous message and this one exceeds 900. Because m_lastMessageTime is updated for
        // every message, the gap is measured between neighbouring messages, not from the last
        // header.
        if (m_lastMessageTime == DateTime.MinValue || (Utils.DataDiff(m_lastMessageTime, msg.SystemTime) > 900))
        {
            Transform item = Utils.Clone(m_tfSystemTime, m_scrollview.transform);
            item.name = "SystemTime";
            item.Find("Content").GetComponent<UILabel>().text = Utils.FormatSystemTime(msg.SystemTime);

            ResetMessagePosition(item);
        }

        m_lastMessageTime = msg.SystemTime;
    }
  

    /// <summary>
    /// 添加 系统消息
    /// </summary>
    /// <param name="msg"></param>
    void AddSystemMessage(GuildMessage msg)
    {
        Transform item = Utils.Clone(m_tfSystemMessage, m_scrollview.transform);

       //根据运营需求把玩家昵称处更改为玩家ID
        if (msg.Kind == GuildMessage.Kinds.MemberJoin || msg.Kind == GuildMessage.Kinds.MemberQuit)
        {
            if (Singleton<ServerSwitch>.Instance().ShowPresidentName == false)
            {
                // The nickname is the text between the first 【 and the last 】, e.g. 'X【ABC】Y'
                // gives 'ABC'. Every occurrence of it in Content is replaced by the localized
                // player-ID text built from Userid, and msg.NickName on the queued message object
                // is overwritten.
                int tpos = msg.Content.LastIndexOf('】');
                int tpos2 = msg.Content.IndexOf('【');
                msg.NickName = msg.Content.Substring(tpos2 + 1, tpos - tpos2 - 1);
                item.Find("Content").GetComponent<UILabel>().text = msg.Content.Replace(msg.NickName, string.Format(Localization.Get("TEXT_PLAYERNICKNAME"), msg.Userid));
            }
            else
            {
                item.Find("Content").GetComponent<UILabel>().text = msg.Content;
            }
        }
        else
        {
            item.Find("Content").GetComponent<UILabel>().text = msg.Content;
        }

       
        ResetMessagePosition(item);

        m_count++;
    }
    
	/// <summary>
    /// 添加 邀请消息
    /// </summary>
    /// <param name="msg"></param>
	void AddInivteMessage(GuildMessage msg)
    {
		Transform item = Utils.Clone(m_tfInviteMessage, m_scrollview.transform);
		item.GetComponent<UIGuildInviteMessage>().InitView(msg);
		ResetMessagePosition(item);
		
		m_count++;
	}

    /// <summary>
    /// 添加 兑换礼品消息
    /// </summary>
    /// <param name="msg"></param>
    void AddExchangeMessage(GuildMessage msg)
    {
        Transform item = Utils.Clone(m_tfExchangeMessage, m_scrollview.transform);
        item.GetComponent<UIGuildExchangeMessage>().InitView(msg);
        ResetMessagePosition(item);

        m_count++;
    }

    /// <summary>
    /// 控制滚动位置
    /// </summary>
    void ResetMessagePosition(Transform item)
    {
        int height = item.GetComponent<UIWidget>().height;

        // Stacks widgets downward from the top of the view. E.g. with a view 400 high, a first
        // widget 60 high sits at 200-30=170; a next one 40 high sits at 200-(20+60)=120.
        item.localPosition = new Vector3(0, m_heightScrollView * 0.5f - (height * 0.5f + m_heightTotal), 0);
        m_heightTotal += height;

        // Only after the content grows taller than the view is the scroll view reset; shorter
        // lists keep their computed layout untouched.
        if (m_heightTotal > m_heightScrollView)
        {
            m_scrollview.ResetPosition();
        }
    }
   
}
