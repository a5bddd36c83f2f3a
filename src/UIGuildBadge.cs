/*
 * Popup that lets the player pick a guild badge from the badge templates and hands the chosen ID
 * to a caller's callback. InitView stores the current ID and the callback, builds the badge grid
 * on first use and turns on the toggle of the current badge. Confirm calls the callback and then
 * closes, while close only hides the popup.
 */
using System;
using FrameWork;
using UnityEngine;

/// <summary>
/// 徽章面板
/// </summary>
public class UIGuildBadge : UIPopView 
{
    [NguiBufField(0)] Transform m_tfClose;
    [NguiBufField(1)] UIScrollView m_scrollview;
    [NguiBufField(2)] UIGrid m_grid;
    [NguiBufField(3)] Transform m_tfConfirm;
    [NguiBufField(4)] Transform m_tfBadgeItem;
    Utils.SimplePool<Transform> m_pool;

    Action<int> m_action;
    int SelectedBadgeID;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 给界面上按钮绑定对应的执行函数
        Utils.OnClick(m_tfClose, OnClose);
        Utils.OnClick(m_tfConfirm, delegate 
        {
            if (m_action != null) m_action(SelectedBadgeID);
            OnClose(null);
        });

        m_pool = new Utils.SimplePool<Transform>(m_tfBadgeItem);

    }

    public void InitView(int originalId = 1, Action<int> action=null)
    {
        // 初始化界面，清空所有选择内容
        SelectedBadgeID = originalId;
        m_action = action;

        // Items are created only while the grid is empty, so later opens reuse them and their
        // click handlers.
        if (m_grid.transform.childCount <= 0)
        {
            foreach (var item in TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>.Dic.GetTotalDic)
            {
                var tf = m_pool.Create(item.ID.ToString(), m_grid.transform, Vector3.zero, item.ID.ToString());
                tf.Find("Icon").GetComponent<UISprite>().spriteName = item.SpriteName;

                Utils.OnClick(tf, delegate (GameObject go) {
                    // The clicked object's name is parsed as the badge ID, with 1 used when
                    // parsing fails.
                    SelectedBadgeID = Utils.TryParseIntDefault(go.name, 1);
                });
            }

            m_grid.Reposition();
        }

        // 刷新的时候，要把之前所选指定一下
        foreach (var item in m_pool.Dic)
        {
            // Keys and the ID are compared as strings, and the matching badge's toggle is switched
            // on.
            if (item.Key.ToString().Equals(SelectedBadgeID.ToString()))
            {
                item.Value.GetComponent<UIToggle>().value = true;
            }
        }
    }

    private void OnClose(GameObject go)
    {
        Utils.SetActive(transform, false);
    }
}
