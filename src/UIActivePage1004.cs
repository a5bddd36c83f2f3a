/*
 * Shows one recharge activity. It fetches the activity's data by id, then fills the time range,
 * amount, head picture and rule, and rebuilds one pooled item per entry in the activity's item
 * dictionary inside the grid. InitView stores the id so that the recharge-success notification
 * hooked up in Awake can rebuild the page with the same id.
 */
using SimpleJson;
using UnityEngine;
using static Utils;

/// <summary>
/// 充值豪礼
/// </summary>
public class UIActivePage1004 : UIActiveBase
{
	#region Inspector

	[SerializeField] private UILabel m_labTime;
	[SerializeField] private UILabel m_labMoney;
	[SerializeField] private Transform m_tfChargeItem;
	[SerializeField] private UIScrollView m_sc; //系统ScrollView
	[SerializeField] private UIGrid m_grid;

	//头像
	[SerializeField] private UITexture m_texHeadIcon;
	
	#endregion

	#region PrivateField

	private SimplePool<UIAcChargeItem> m_ChargeitemPool;
	private int m_activeId;
	
	#endregion

	#region SystemMethod

	private void Awake()
	{
		m_ChargeitemPool = new SimplePool<UIAcChargeItem>(m_tfChargeItem);
		// FreshInitView reuses m_activeId, which stays 0 until InitView has run once.
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Recharge_Sucess,this, FreshInitView);
	}

	private void FreshInitView(object obj)
	{
		InitView(m_activeId);
	}

	#endregion
	#region PublicMethod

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
				ActiveInfo1004 info = ActiveInfo1004.CreateFromJsonObject(jo);
				//头像
				LuaUtils.AddNetPic(m_texHeadIcon.transform, info.HeadTexPath);

				SetRule(info.ActiveRule);
				m_labTime.text = string.Format("{0}-{1}", info.StartTime, info.StopTime);
				m_labMoney.text = string.Format("{0}元", info.ChargeMoney);
				// Clears the items from any earlier call so a refresh does not stack duplicates.
				// Each new item is named after its integer key.
				m_ChargeitemPool.DestoryAll();
				info.Dic1004Info.ForEach((k, v) =>
				{
					int key = Utils.TryParseInt(k);
					UIAcChargeItem ie = m_ChargeitemPool.Create(key, m_grid.transform, Vector3.zero, key.ToString());
					ie.InitView(info.Dic1004Info[key], m_activeId);
				});
				m_grid.Reposition();
				m_sc.ResetPosition();
			}
		});
	}
	#endregion
}
