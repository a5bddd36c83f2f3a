/*
 * Shows one login activity by id. It fetches the activity's data, then sets the head picture,
 * rule, start-stop time range and a day count, and rebuilds one pooled item per entry in the
 * activity's dictionary. The pool is created in Awake, so it exists before any reply arrives.
 */
using SimpleJson;
using UnityEngine;
using static Utils;

/// <summary>
/// 登录活动
/// </summary>
public class UIActivePage1021 : UIActiveBase
{
    #region Inspector

    [SerializeField] private UILabel m_labTime;
    [SerializeField] private UILabel m_labDay;
    [SerializeField] private Transform m_tfChargeItem;
    [SerializeField] private UIScrollView m_sc; //系统ScrollView
    [SerializeField] private UIGrid m_grid;

    //头像
    [SerializeField] private UITexture m_texHeadIcon;

    #endregion

    #region PrivateField

    private SimplePool<UIAcLoginItem> m_ChargeitemPool;
    private int m_activeId;

    #endregion

    #region PublicMethod

    private void Awake()
    {
        m_ChargeitemPool = new SimplePool<UIAcLoginItem>(m_tfChargeItem);
    }

    #endregion

    /// <summary>
    /// 初始化活动
    /// </summary>
    /// <param name="activeId"></param>
    public override void InitView(int activeId)
    {
        m_activeId = activeId;
        // The view is filled only inside this reply; a null reply leaves the page as it was.
        Singleton<ActiveMgr>.Instance().GetActiveInfo(m_activeId, jo =>
        {
            if (jo != null)
            {
                ActiveInfo1021 info = ActiveInfo1021.CreateFromJsonObject(jo);
                //头像
                LuaUtils.AddNetPic(m_texHeadIcon.transform, info.HeadTexPath);

                SetRule(info.ActiveRule);
                m_labTime.text = $"{info.StartTime}-{info.StopTime}";
                m_labDay.text = $"{info.LoginDay}天";
                // Clearing first stops repeated calls from stacking items. Each item is named
                // after its integer key and given that key's entry.
                m_ChargeitemPool.DestoryAll();
                info.Dic1021Info.ForEach((k, v) =>
                {
                    int key = Utils.TryParseInt(k);
                    UIAcLoginItem ie = m_ChargeitemPool.Create(key, m_grid.transform, Vector3.zero, key.ToString());
                    ie.InitView(info.Dic1021Info[key], m_activeId);
                });
                m_grid.Reposition();
                m_sc.ResetPosition();
            }
        });
    }
}
