/*
 * Shows pending applications to the player's guild as a pooled list of cards and lets the player
 * accept or refuse all of them at once. Awake wires the buttons and subscribes UpdateView to the
 * agree-list update message. Every enable resets the static flag and reloads the list from
 * GuildMgr. After an accept-all has answered, the flag is set, and the next disable asks GuildMgr
 * for self info and then broadcasts a member-list update.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

/// <summary>
/// 联盟列表式的层
///
/// </summary>
public class UIGuildAgreeList : UIPopView 
{
    [NguiBufField(0)] Transform m_btnClose;
    [NguiBufField(1)] UIScrollView m_scrollview;
    [NguiBufField(2)] UIGrid m_grid;
    [NguiBufField(3)] Transform m_btnRefuseAll;
    [NguiBufField(4)] Transform m_btnAgreeAll;
    [NguiBufField(5)] Transform m_tfAgreeCard;
    Utils.SimplePool<UIGuildAgreeCard> m_pool;

    /// <summary>
    /// Static, so every instance shares it. It becomes true only in the callback of an accept-all
    /// batch.
    /// </summary>
    public static bool isNeedUpdateMemberList = false;
    List<GuildMember> m_list;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 给界面上按钮绑定对应的执行函数
        Utils.OnClick(m_btnClose, delegate { Utils.SetActive(transform, false); });
        Utils.OnClick(m_btnRefuseAll, delegate { HandelAll(false); });
        Utils.OnClick(m_btnAgreeAll, delegate { HandelAll(true); });

        m_pool = new Utils.SimplePool<UIGuildAgreeCard>(m_tfAgreeCard);

        // 监听全局消息，以刷新界面
        Utils.Register(UIGameMsgType.UINotify_Update_GuildAgreeList, this, UpdateView);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        isNeedUpdateMemberList = false;

        UpdateView();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (isNeedUpdateMemberList)
        {
            // Self info is requested first. The member-list update is broadcast only from its
            // callback, whatever res is.
            GuildMgr.Instance().GetSelfInfo(
               delegate (bool res) { Utils.Notify(UIGameMsgType.UINotify_Update_GuildMembers, false); });
        }
    }


    private void UpdateView(object obj = null)
    {
        // 刷新界面视图
        GuildMgr.Instance().GetAgreeList(delegate (List<GuildMember> list) {

            m_list = list;
            // Old cards are cleared before the empty check. An empty reply therefore leaves the
            // grid empty and also clears the new-apply marker.
            m_pool.DestoryAll();

            if (list.Count==0)
            {
                GuildMgr.Instance().HaveNewApply = false;
                return;
            }

            foreach (var item in list)
            {
                // Cards are keyed by GameID, so HandelAll can read the applicant IDs back from the
                // pool keys.
                m_pool.Create(item.GameID.ToString(), m_grid.transform, Vector3.zero, item.GameID.ToString()).InitView(item);
            }

            m_grid.Reposition();
            m_scrollview.ResetPosition();
        });
    }


    void HandelAll(bool result)
    {
        if (m_list.Count <= 0) return;

        UIPopsMgr.Instance().CreateAskPop(result ? "TIPS_GUILD_AGREEALL" : "TIPS_GUILD_REFUSEALL", delegate
        {
            int index = 0;
            var count = m_pool.Dic.Count;

            foreach (var id in m_pool.Dic.Keys)
            {
                index++;

                // Only the last key gets a callback, so the success popup, the reload and the flag
                // update run once per batch. With three pending cards, the first two requests pass
                // null and the third carries the callback.
                if (index == count)
                {
                    GuildMgr.Instance().ApplyHandle(Utils.TryParseInt(id.ToString()), result, 
                        delegate (GuildApplyHandle res) 
                            {
                                UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_OPERATE_SUCCESS");
                                UpdateView();
                                isNeedUpdateMemberList = result;
                            }
                       );
                    continue;
                }

                GuildMgr.Instance().ApplyHandle(Utils.TryParseInt(id.ToString()), result, null);
            }
        });
    }
}
