/*
 * Guild entry button that is visible only when GuildMgr's show condition holds. Its "New" child is
 * shown when there is a new message, a new application or a claimable award. Clicking fetches self
 * info, then broadcasts a switch to the guild hall if that succeeds or to the guild entry screen
 * otherwise.
 */
using FrameWork;
using UnityEngine;

public class UIGuildButton : MonoBehaviour 
{
    private void Awake()
    {
        Utils.OnClick(transform, delegate
        {
            GuildMgr.Instance().GetSelfInfo(delegate (bool res)
            {
                if (res)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_GuildHall, true);
                }
                else
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_GuildEntry, true);
                }
            });
        });

        // Visibility is set once at start and again on every level or VIP change.
        OnChangeState();

        Utils.Register(UIGameMsgType.UINotify_Change_level, this, OnChangeState);
        Utils.Register(UIGameMsgType.UINotify_ChangeVipLevel, this, OnChangeState);

        Utils.Register(UIGameMsgType.UINotify_Update_GuildMessageNew, this, OnNewMessage);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildApplyNew, this, OnNewMessage);

        // Self info updates also recheck the "New" marker, and so does every enable.
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, OnNewMessage);

    }

    void OnEnable()
    {
        OnNewMessage();
    }
    private void OnChangeState(object obj = null)
    {
        // After the button is shown or hidden, a grid refresh is broadcast with 1, as it also is
        // after the marker changes.
        Utils.SetActive(transform, GuildMgr.Instance().CheckShowCondition());
        // 更新排序
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
    }

    /// <summary>
    /// 有新的消息、申请或者可领取的奖励时，监听触发
    /// </summary>
    private void OnNewMessage(object obj = null)
    {
        Utils.SetActive(transform.Find("New"), GuildMgr.Instance().HaveNewMessage 
            || GuildMgr.Instance().HaveNewApply || GuildMgr.Instance().CheckHasAward());

        // 更新排序
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
    }
}
