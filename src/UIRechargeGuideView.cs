/*
 * A recharge guide popup that offers one goods item for sale. Until the player's FirstAcitivity
 * flag is set, it shows fixed first-charge rewards; after that, it shows the rewards of the VIP
 * level above the current one. Both init paths fill the same labels and award grid and set
 * m_BuyGoodsId, which the charge button reads. The view re-runs Init on recharge success. On
 * enable it also sends a message that its own OnSwitchMeiRenYu handler receives, which slides in
 * the transform found at "Mermaid".
 */
using System;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class UIRechargeGuideView : UIActionBase
{
	private Transform m_exitButton;
	
	private Transform m_chargeButton;
	
	private Transform m_otherChargeButton;
	
	private Transform m_firstChargeTitle;
	
	private Transform m_otherTitle;
	
	private UILabel m_awardLabel;
	
	private UILabel m_promotionLabel;
	
	private UILabel m_rmbLabelOfCharegeButton;
	
	private UILabel m_goldLabelOfChargeButton;
	
	private Transform m_mry;
	
	/// <summary>
	/// Holds the local position saved when the slide-in starts, and restores it when the view
	/// receives false.
	/// </summary>
	private Vector3 m_mryPos;
	
	private UIGrid m_grid;
	
	private int m_BuyGoodsId;

	/// <summary>
	/// Public so it can be assigned before Awake, which builds the icon pool from it.
	/// </summary>
	public Transform m_AwardItem;

	private Utils.SimplePool<UIItemIcon> m_awardPool;
	
	private GameMgr _gameMgr;

	private void Awake()
	{
		_gameMgr = Singleton<GameMgr>.Instance();
		m_exitButton = transform.Find("BgFrame/ExitButton");
		m_chargeButton = transform.Find("ChargeFrame/ChargeButton");
		m_otherChargeButton = transform.Find("ChargeFrame/OtherChargeButton");
		
		m_firstChargeTitle = transform.Find("TopTitle/FirstCharge");
		m_otherTitle = transform.Find("TopTitle/Other");
		m_awardLabel = transform.Find("ExtraInfo/Content/AwardLabel").GetComponent<UILabel>();
		m_promotionLabel = transform.Find("ChargeFrame/Promotion/Label").GetComponent<UILabel>();
		
		m_rmbLabelOfCharegeButton = m_chargeButton.Find("RMBLabel").GetComponent<UILabel>();
		m_goldLabelOfChargeButton = m_chargeButton.Find("GoldLabel").GetComponent<UILabel>();
		
		m_mry = transform.Find("Mermaid");
		
		m_grid = transform.Find("AwardList/Grid").GetComponent<UIGrid>();

		// Must come after m_grid is found; the pool's icons are later parented under that grid.
		m_awardPool = new Utils.SimplePool<UIItemIcon> (m_AwardItem);
		
		UIListener();
		
		_gameMgr.Register(FrameWork.UIGameMsgType.UINotify_Recharge_Sucess, this, new NotifyCallBack(Init));
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// Init runs before the notify, so the labels are filled when the animation starts.
		Init();
		_gameMgr.Notify(FrameWork.UIGameMsgType.UINotify_On_AnimationMRY, true);
	}
	
	private void Init(object obj=null)
	{
		// If FirstAcitivity is false, the view uses the fixed goods ID; otherwise the VIP path
		// sets m_BuyGoodsId from the next VIP level.
		if(!_gameMgr.Self.FirstAcitivity)
		{
			m_BuyGoodsId = 30015;
			InitViewFromTemplate();

		}
		else
		{
			InitViewFromVipTemplate();
		}

	}
	
	private void UIListener()
	{
		Utils.OnClick(m_exitButton, CloseChargeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_chargeButton, OnChargeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_otherChargeButton, OnSlelectChargeiew, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		_gameMgr.Register(FrameWork.UIGameMsgType.UINotify_On_AnimationMRY, this, new NotifyCallBack(OnSwitchMeiRenYu));
	}

	private void OnChargeView(UnityEngine.GameObject obj)
	{
		MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(FrameWork.TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[m_BuyGoodsId]);
	}

	private void OnSlelectChargeiew(UnityEngine.GameObject obj)
	{
		Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_RechargeView,FrameWork.CHARGE_TYPE.Gold);
		// Hands off to the recharge view on the gold tab and hides this popup.
		gameObject.SetActive(false);
	}
	
	private void CloseChargeView(UnityEngine.GameObject obj)
	{
		OnBackEvent(obj);
	}
	
	
	private void OnSwitchMeiRenYu(object obj)
	{
		// A null argument is ignored, and any other value goes through Convert.ToBoolean.
		if(obj==null)
		{
			return ;
		}
		
		bool val = Convert.ToBoolean(obj);
		
		// False restores the saved position and hides the transform. True saves the position
		// before ResetToBeginning moves it, then replays the tween from its start.
		if(!val)
		{
			m_mry.localPosition = m_mryPos;
		}
		else
		{
			m_mryPos = m_mry.localPosition;
			TweenPosition tp = m_mry.gameObject.GetComponent<TweenPosition>();
			tp.ResetToBeginning();
			tp.PlayForward();	
		}
		m_mry.gameObject.SetActive(val);
	}

	
	private void InitViewFromTemplate()
	{
		// The rewards and award count come from template 88888, and the price and gold come from
		// the goods being bought. The gold label shows BaseNum doubled, so 300 becomes 600.
		GoodsTemplate first = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[88888];
		
		GoodsTemplate charge = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[m_BuyGoodsId];
		
		m_firstChargeTitle.gameObject.SetActive(true);
		
		m_otherTitle.gameObject.SetActive(false);
		
		m_awardLabel.text = string.Format(Localization.Get("TEXT_CHARGEGUIDE_03"), first.RealNums);
		
		m_promotionLabel.text = string.Format(Localization.Get("TEXT_CHARGEGUIDE_05"), charge.Price);
		// Clearing the pool first stops repeated Init calls from piling up icons, and the grid is
		// repositioned after the new icons are added.
		m_awardPool.DestoryAll();
		foreach(Item _item in first.AwardList)
		{
			MyInstantiate(_item);
		}
		m_grid.GetComponent<UIGrid>().Reposition();
		
		
		m_rmbLabelOfCharegeButton.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), charge.Price); 
		
		m_goldLabelOfChargeButton.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_06"), Utils.FormartGoldNum(charge.BaseNum * 2));
	}

	private void MyInstantiate(Item item)
	{

		// Each pooled icon is keyed by its item template ID as a string and scaled to 1.3 times
		// its size.
		UIItemIcon itemPrefab = m_awardPool.Create (item.ItemTemplateId.ToString(),m_grid.gameObject.transform, Vector3.zero);
		itemPrefab.Set (item,true);
		itemPrefab.transform.localScale = Vector3.one * 1.3f;

	}
	
	private void InitViewFromVipTemplate()
	{
		List<VipTemplate> all = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.GetTotalDic;
		
		// The list is indexed by the current VIP plus one; VIP 2 reads element 3.
		VipTemplate vip = all[_gameMgr.Self.VIP + 1];

		m_firstChargeTitle.gameObject.SetActive(false);
		
		m_otherTitle.gameObject.SetActive(true);
		
		m_awardLabel.text = string.Format(Localization.Get("TEXT_CHARGEGUIDE_04"), _gameMgr.Self.VIP + 1);
		
		// This is the amount still needed for the next level. For example, a VipRmb of 500 and a
		// VipExp of 320 show 180.
		int _diff = vip.VipRmb - _gameMgr.Self.VipExp;
		
		m_promotionLabel.text = string.Format(Localization.Get("TEXT_CHARGEGUIDE_06"), _diff, _gameMgr.Self.VIP + 1);
		
		m_awardPool.DestoryAll();
		foreach(Item _item in vip.AwardList)
		{
			MyInstantiate(_item);
		}
		m_grid.GetComponent<UIGrid>().Reposition();
		
		m_BuyGoodsId = vip.Next;
		
		GoodsTemplate charge = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[m_BuyGoodsId];
		// If no goods template matches vip.Next, the popup hides itself instead of filling the
		// button.
		if(charge == null)
		{
		
			gameObject.SetActive(false);
		
		}
		else
		{
		
		int extra = 0;
		
		// The button gold is BaseNum doubled when the first-charge double applies, so 300 becomes
		// 600. Otherwise it is RealNums.
		if(!MonoSingleton<RechargeCommonApi>.Instance().GoodsJson.ContainsKey(m_BuyGoodsId.ToString())&& charge.IsDoubleInFirstCharge)
		{

			extra = charge.BaseNum * 2;
		
		}
		else
		{
			extra = charge.RealNums;
		}
		
		m_rmbLabelOfCharegeButton.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), charge.Price); 

		m_goldLabelOfChargeButton.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_06"), Utils.FormartGoldNum(extra));
		}
	}
	
}
