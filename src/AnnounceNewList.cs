/*
 * LookMsg stores the current number of GM-channel chat messages in PlayerPrefs under a key built
 * from the player's Uid.
 */
using UnityEngine;

/// <summary>
/// 客服消息：查看后记下已读条数（KeFu{uid}，与 UIUserFeedback 相同）
/// </summary>
public class AnnounceNewList
{
    public static void LookMsg()
    {
        int count = Singleton<ChatMgr>.Instance().GetChatMsgDatas(ChatChanel.GM).Count;
        PlayerPrefs.SetInt(string.Format("KeFu{0}", Singleton<GameMgr>.Instance().Self.Uid), count);
    }
}
