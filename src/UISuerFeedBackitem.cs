/*
 * Fills one feedback chat row from a ChatMsgData. The time label is written only for GM-channel
 * messages and otherwise keeps its prefab text.
 */
using UnityEngine;
using SimpleJson; using FrameWork;

public class UISuerFeedBackitem : MonoBehaviour
{
    [NguiBufField(0)]
    UILabel m_labMsg;
    [NguiBufField(1)]
    UISprite m_spIcon;
    [NguiBufField(2)]
    UILabel m_labName;

    [NguiBufField(3)]
    UILabel m_labTime;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitItem(ChatMsgData data)
    {
        m_labMsg.text = data.Msg;
        if (data.Chanel == ChatChanel.GM)
        {
        m_labTime.text = data.Time;

        }

        m_labName.text = data.Name; 
        // Messages from others get the TouXiang_kf sprite. Your own messages get the template icon
        // only when the icon id exists; otherwise the sprite is left unchanged.
        if(!data.IsSelf)
            m_spIcon.spriteName = "TouXiang_kf";
        if (data.IsSelf && TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic.CheckID(data.Icon))
        {
            m_spIcon.spriteName = TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic[data.Icon].Icon;
        }
    }
}
