/*
 * A shop card that shows either an exchange item (MallTemplate) or a purchasable goods item
 * (GoodsTemplate). Each Set overload stores its template and nulls the other, so at most one is
 * set and ResertInitGoldMessage and OnClickButton know which mode they are in. Awake wires the buy
 * button and subscribes ResertInitGoldMessage to recharge-success and exchange-update
 * notifications, so the card redraws its counts and tips after those events. Until a Set call
 * runs, both templates are null and a click does nothing past the network check.
 */
using System;
using UnityEngine;


public class UINewSingleShopGoodsCard : MonoBehaviour
{
	/// <summary>
	/// The attributed fields below are not assigned anywhere else in this class; Awake hands the
	/// object to NguiBuf.Instance.DeSerilize before anything reads them.
	/// </summary>
	[NguiBufField(new int[] { 0 })]
	private Transform m_tfTip;
	[NguiBufField(new int[] { 1 })]
	private UILabel m_labTip;
	[NguiBufField(new int[] { 2 })]
	private UISprite m_spItemIcon;
	[NguiBufField(new int[] { 3 })]
	private UILabel m_labItemNum;
	[NguiBufField(new int[] { 4 })]
	private UILabel m_labDes;
	[NguiBufField(new int[] { 5 })]
	private UILabel m_labCostMoney;
	[NguiBufField(new int[] { 6 })]
	private UILabel m_labCostNum;
	[NguiBufField(new int[] { 7 })]
	private UISprite m_spCostIcon;
	[NguiBufField(new int[] { 8 })]
	private Transform m_tfBuybtn;
	[NguiBufField(new int[] { 9 })]
	private Transform mHot;
	private MallTemplate mMt;
	private GoodsTemplate mGt;
	private static NotifyCallBack bmg;
	
	/// <summary>
	/// Evaluated once when the component is constructed, so this keeps whatever object GameMgr's
	/// Self referred to at that moment.
	/// </summary>
	private FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

	
	private void Awake()
	{
		// Must run before Utils.OnClick, which needs m_tfBuybtn.
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(this.m_tfBuybtn, new UIEventListener.VoidDelegate(this.OnClickButton), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		
		// Both messages go to the same redraw method, which ignores its argument.
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Recharge_Sucess, this, new NotifyCallBack(this.ResertInitGoldMessage));	
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Update_ExchangeItem, this, new NotifyCallBack(this.ResertInitGoldMessage));
		

	}

	
	private void OnClickButton(GameObject button)
	{
		// The offline popup is skipped when SDKManager reports IsTest.
		if (Application.internetReachability == NetworkReachability.NotReachable && !MonoSingleton<SDKManager>.Instance().IsTest)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_NET", new string[0]);
			return;
		}
		
		if(mGt != null)
		{
		
		// Type 0 is priced in Diamond and checked locally. For example, with 50 diamonds and a
		// price of 60, the player gets a two-button popup whose callback opens the recharge view
		// on the diamond tab, and no purchase starts.
		if (mGt.MallItemType == 0)
		{
			if (player.Diamond >= (ulong)(long)mGt.Price)
			{
				MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(mGt);
			}
			else
			{
				PopObj popObj;
				popObj = new PopObj();
				popObj.Type = FrameWork.PopType.Button2PopView;
				popObj.TextKey = "TEXT_NOENOUGHT_GEM";
				popObj.CallBack = new NotifyCallBack(delegate(object o)
				{
					Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_RechargeView, FrameWork.CHARGE_TYPE.Diamod);
				});
				
				Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
				
				
			}
		}
		else
		{
			// Other item types go straight to the purchase flow without a balance check.
			MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(mGt);
		}
		}
		// This is a separate if rather than an else, but Set clears the other template, so only
		// one of the two branches runs.
		if(mMt != null)
		{
			Singleton<ExchangeShop>.Instance().StartExchange(mMt,null);
		}
	}
	
	/// <summary>
	/// Exchange mode: hides the money label and shows the cost as an item icon plus a count. It
	/// then redraws the limits and tips through ResertInitGoldMessage.
	/// </summary>
	public void Set(MallTemplate template, bool showBg = false)
	{
		this.mMt = template;
		this.mGt = null;
		Utils.SetActive<UILabel>(m_labCostMoney, false);
		Utils.SetIcon(this.m_spCostIcon, this.mMt.CostItemId, 1, 40, false);
		this.m_labCostNum.text = this.mMt.CostItemNums.ToString();
		Utils.SetActive<UILabel>(m_labCostNum, true);
		string text = string.Empty;
		// When Type is 1, the amount is shown as "x" plus the number; any other Type uses a
		// localized format.
		if (this.mMt.Type != 1)
		{
			text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_11"), Utils.SwitchMoneyNumbers(this.mMt.GoodsItemNums, 10000));
		}
		else
		{
			text = "x" + Utils.SwitchMoneyNumbers(this.mMt.GoodsItemNums, 10000);
		}
		Utils.SetIcon(this.m_spItemIcon, new Item(this.mMt.GoodsItemId, this.mMt.GoodsItemNums), -1);
		this.m_spItemIcon.MakePixelPerfect();
		this.m_labItemNum.text = text;
		ResertInitGoldMessage(null);
	}

	/// <summary>
	/// Purchase mode: shows the price as text, and the format key depends on whether MallItemType
	/// is 0.
	/// </summary>
	public void Set(GoodsTemplate template)
	{
		mGt = template;
		mMt = null;
		Utils.SetActive<UILabel>(m_labCostMoney, true);
		Utils.SetActive<UILabel>(m_labCostNum, false);
		if(mGt.MallItemType == 0)
		{
		m_labCostMoney.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_09"), mGt.Price);
		}
		else
		{
		m_labCostMoney.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), mGt.Price.ToString());
		}
		ResertInitGoldMessage(null);
	}
	
	/// <summary>
	/// Hides the hot marker and tip first, so each refresh starts from a blank state. Only TabId 1
	/// exchange items and goods items with GoodsJson loaded draw anything further.
	/// </summary>
	private void ResertInitGoldMessage(object o = null)
	{

		Utils.SetActive<Transform>(mHot, false);
		Utils.SetActive<Transform>(m_tfTip, false);
		
		if(mMt != null)
		{
		
		
		if (mMt.TabId == 1)
		{
			Utils.SetActive<Transform>(mHot, false);

			String des = string.Empty;
		
		// The description checks a closed exchange first, then a non-positive Limit, then
		// remaining counts. For example, LeftLimit 3 and Limit 5 fill the format with 3 and 5.
		if(!mMt.OpenExchange)
		{
			des = Localization.Get("EXCHANGECOUNT_003");
		}
		else
		if (mMt.Limit <= 0)
		{
			des = Localization.Get("EXCHANGECOUNT_002");	
		}
		else
			des = string.Format(Localization.Get("EXCHANGECOUNT_001"), mMt.LeftLimit, mMt.Limit);

		m_labDes.text = des;
		
		// The server-wide tip appears only when MaxServerLimit is positive. A used-up ServerLimit
		// gets fixed text; otherwise GoodsLeftCheck builds the text.
		if(!mMt.OpenExchange)
		{
			des = Localization.Get("EXCHANGECOUNT_005");
		}
	 	else if (mMt.MaxServerLimit <= 0)
			des = Localization.Get("EXCHANGECOUNT_007");
		else if(mMt.ServerLimit <= 0 && mMt.MaxServerLimit > 0)
		{
			Utils.SetActive<Transform>(m_tfTip, true);
			m_labTip.text = "不足";
		}
		else
		{
		  	Utils.SetActive<Transform>(m_tfTip, true);
			m_labTip.text = Utils.GoodsLeftCheck(this.mMt.ServerLimit, this.mMt.MaxServerLimit);

		}
		}
		
		}
		

		if(mGt !=null && MonoSingleton<RechargeCommonApi>.Instance().GoodsJson !=null)
		{
			// The double first-charge display applies when the goods ID, as a string, is not yet a
			// key in GoodsJson and the template allows doubling.
			if(!MonoSingleton<RechargeCommonApi>.Instance().GoodsJson.ContainsKey(mGt.ID.ToString())&& mGt.IsDoubleInFirstCharge)
			{
				Utils.SetActive<Transform>(m_tfTip, true);
				m_labTip.text = "双倍";
				m_labDes.text = string.Format("首充赠送{0}", Utils.SwitchMoneyNumbers(mGt.BaseNum, 10000));
				Utils.SetIcon(this.m_spItemIcon, new Item(mGt.ItemId, mGt.BaseNum), -1);
				

				m_labItemNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), Utils.SwitchMoneyNumbers(mGt.BaseNum, 10000));
			
			}
			else
			{
				Utils.SetIcon(this.m_spItemIcon, new Item(mGt.ItemId, mGt.BaseNum), -1);

				m_labItemNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), Utils.SwitchMoneyNumbers(mGt.BaseNum, 10000));


				// The bonus is RealNums minus BaseNum. For example, 120 and 100 show a bonus of
				// 20; zero or less hides the description label instead.
				if(mGt.RealNums - mGt.BaseNum > 0)
				{
					m_labDes.text = string.Format("赠送{0}", Utils.SwitchMoneyNumbers(mGt.RealNums -mGt.BaseNum, 10000));
				}
				else
				{
	
					Utils.SetActive<UILabel>(m_labDes, false);
				}
				
				// The hot marker shows only for a positive PromotationType.
				if(mGt.PromotationType <=0)
				{
					Utils.SetActive<Transform>(mHot, false);
				}
				else
				{
					Utils.SetActive<Transform>(mHot, true);
				}
				
			}	
			
			m_spItemIcon.MakePixelPerfect();
		

		}
		else
		{
			Utils.SetActive<Transform>(mHot, false);
		}
	}
	
}
