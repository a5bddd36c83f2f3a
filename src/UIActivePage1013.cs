/*
 * Shows one login-reward activity by id: it fetches its data, sets the head picture, rule and time
 * text, then rebuilds one pooled item per dictionary entry. Awake switches the grid to a custom
 * sort that orders children by their names parsed as integers, largest first. InitView names each
 * item after its key so that sort applies to it.
 */
using System;
using SimpleJson;
using UnityEngine;
using static Utils;

/// <summary>
/// VIP登陆奖励
/// </summary>
public class UIActivePage1013 : UIActiveBase
{
    #region Inspector

    [SerializeField] private UILabel m_labTime;
    [SerializeField] private Transform m_tfChargeItem;
    [SerializeField] private UIScrollView m_sc; //系统ScrollView
    [SerializeField] private UIGrid m_grid;

    [SerializeField] private UITexture m_texHeadIcon;//头像

    #endregion

    #region PrivateField

    private SimplePool<UIAcVipLoginItem> m_ChargeitemPool;
    private int m_activeId;

    #endregion

    #region PublicMethod

    private int SortName(Transform a, Transform b)
    {
        // Negating the comparison reverses the order: items named "1", "5" and "10" are placed 10,
        // 5, 1.
        return -Utils.TryParseInt(a.name).CompareTo(Utils.TryParseInt(b.name));
    }


    private void Awake()
    {
        m_ChargeitemPool = new SimplePool<UIAcVipLoginItem>(m_tfChargeItem);
        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = SortName;
    }

    #endregion

    /// <summary>
    /// 初始化活动
    /// </summary>
    /// <param name="activeId"></param>
    public override void InitView(int activeId)
    {
        m_activeId = activeId;
        Singleton<ActiveMgr>.Instance().GetActiveInfo(m_activeId, jo =>
        {
            if (jo != null)
            {
                ActiveInfo1013 info = ActiveInfo1013.CreateFromJsonObject(jo);
                LuaUtils.AddNetPic(m_texHeadIcon.transform, info.HeadTexPath);
                SetRule(info.ActiveRule);
                m_labTime.text = info.ActiveTime;
                // Removes the items left from an earlier call before they are recreated.
                m_ChargeitemPool.DestoryAll();
                info.Dic1013Info.ForEach((k, v) =>
                {
                    int key = Utils.TryParseInt(k);
                    // The key string passed as the name is what SortName reads back when the grid
                    // sorts.
                    UIAcVipLoginItem ie = m_ChargeitemPool.Create(key, m_grid.transform, Vector3.zero, key.ToString());
                    ie.InitView(info.Dic1013Info[key], m_activeId);
                });
                m_grid.Reposition();
                m_sc.ResetPosition();
            }
        });
    }
}
