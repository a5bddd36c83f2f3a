/*
 * Runs a daily gift purchase panel with three price tiers, picked by toggle buttons, each showing
 * a first row and a second row of reward items. Awake binds the fields, wires the buttons and
 * subscribes RefreshUI to the refresh message. InitView then fills the date and price labels and
 * picks a starting tier from the player's VIP level. SelectLevel and m_listGoodInfo are shared by
 * every method, and a tier whose times count reaches 2 is treated as sold out. Buy passes the
 * selected tier to DaySupergiftMgr.
 */
using System;
using UnityEngine;

public class UIDaySuperGift : UIActionBase
{
	private FrameWork.Player player = Singleton<GameMgr>.Instance().Self;
	/// <summary>
	/// Each index here is the slot that NguiBuf.DeSerilize in Awake assigns to this field, so Awake
	/// must run before any other member uses these fields.
	/// </summary>
	[NguiBufField(new int[]
	{
		0
	})]
	private Transform m_tfClose;
	[NguiBufField(new int[]
	{
		1
	})]
	private UIGrid m_gridFristMission;
	[NguiBufField(new int[]
	{
		2
	})]
	private Transform m_dayGiftItem;
	[NguiBufField(new int[]
	{
		3
	})]
	private Transform m_btBuy;
	[NguiBufField(new int[]
	{
		4
	})]
	private Transform m_bt6Buy;
	[NguiBufField(new int[]
	{
		5
	})]
	private Transform m_bt88Buy;
	[NguiBufField(new int[]
	{
		6
	})]
	private Transform m_bt888Buy;
	[NguiBufField(new int[]
	{
		7
	})]
	private UILabel m_labDate;
	/// <summary>
	/// InitView reads GoodsList at each index of this array and of m_btUnUiLabels, so GoodsList
	/// needs at least as many entries as this array has.
	/// </summary>
	public UILabel[] m_btUiLabels;
	public UILabel[] m_btUnUiLabels;
	[NguiBufField(new int[]
	{
		8
	})]
	private UIGrid m_gridScendeMission;
	[NguiBufField(new int[]
	{
		9
	})]
	private Transform m_tfFinishFir;
	[NguiBufField(new int[]
	{
		10
	})]
	private Transform m_tfFinishSec;
	[NguiBufField(new int[]
	{
		11
	})]
	private Transform m_btMengPi;
	/// <summary>
	/// Index into GoodsList, set to 0, 1 or 2 by the tier buttons.
	/// </summary>
	private int SelectLevel;
	private bool m_isState;
	private DailyGiftInfo m_listGoodInfo;
	/// <summary>
	/// Both pools clone the same template; this one fills the first grid and the other fills the
	/// second.
	/// </summary>
	private Utils.SimplePool<UIDayGiftItem> m_dayItemPoolFristItem;
	private Utils.SimplePool<UIDayGiftItem> m_dayItemPoolSecongItem;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.SetActive(this.m_btMengPi, false);
		Utils.OnClick(this.m_btBuy, new UIEventListener.VoidDelegate(this.Buy), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_bt6Buy, delegate(GameObject go)
		{
			this.ShowItem(0);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_bt88Buy, delegate(GameObject go)
		{
			this.ShowItem(1);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_bt888Buy, delegate(GameObject go)
		{
			this.ShowItem(2);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		this.m_dayItemPoolFristItem = new Utils.SimplePool<UIDayGiftItem>(this.m_dayGiftItem);
		this.m_dayItemPoolSecongItem = new Utils.SimplePool<UIDayGiftItem>(this.m_dayGiftItem);
		this.m_gridFristMission.sorting = UIGrid.Sorting.Horizontal;
		this.m_gridScendeMission.sorting = UIGrid.Sorting.Horizontal;
		// Placeholder until InitView or RefreshUI supplies real data.
		this.m_listGoodInfo = new DailyGiftInfo();
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_DailySuperGift, this, new NotifyCallBack(this.RefreshUI));
		Utils.OnClick(this.m_tfClose, new UIEventListener.VoidDelegate(this.OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	public void InitView(DailyGiftInfo dailyGift)
	{
		Utils.SetActive(this.m_tfFinishFir, false);
		Utils.SetActive(this.m_tfFinishSec, false);
		this.SelectLevel = 0;
		// With no goods, the finish markers stay hidden, SelectLevel is reset to 0 and the labels
		// and items are left unchanged.
		if (dailyGift == null || dailyGift.GoodsList == null || dailyGift.GoodsList.Count < 1)
		{
			return;
		}
		this.m_listGoodInfo = dailyGift;
		this.m_labDate.text = string.Format(Localization.Get("TEXT_DAYGIFT_LABEL_TIMECOUNT"), dailyGift.StartTime.ToString(), dailyGift.EndTime);
		for (int i = 0; i < this.m_btUiLabels.Length; i++)
		{
			this.m_btUiLabels[i].text = string.Format(Localization.Get("TEXT_DAYGIFT_BUTTON_YUAN"), dailyGift.GoodsList[i].Price);
			this.m_btUnUiLabels[i].text = string.Format(Localization.Get("TEXT_DAYGIFT_BUTTON_YUAN"), dailyGift.GoodsList[i].Price);
		}
		// ShowGear leads through ShowLevel and ShowItem to RefreshUI, which swaps m_listGoodInfo
		// for the manager's current data.
		this.ShowGear();
		this.CloseToRechearge();
	}

	public void InitViewList(DailyGiftGoodInfo dailyGiftGood)
	{
		// Clearing both pools first keeps a tier switch from stacking new items on the old ones.
		this.m_dayItemPoolFristItem.DestoryAll();
		this.m_dayItemPoolSecongItem.DestoryAll();
		for (int i = 0; i < dailyGiftGood.FirstItem.Count; i++)
		{
			UIDayGiftItem uidayGiftItem = this.m_dayItemPoolFristItem.Create(i.ToString(), this.m_gridFristMission.transform, UnityEngine.Vector3.zero, i.ToString());
			uidayGiftItem.InitItem(false, dailyGiftGood.FirstItem[i]);
		}
		// The second grid lists SecongItem and then ExtroItem. With 3 and 2 items, j runs 0 to 4,
		// and j = 3 and 4 take ExtroItem[0] and [1] with the flag true.
		for (int j = 0; j < dailyGiftGood.SecongItem.Count + dailyGiftGood.ExtroItem.Count; j++)
		{
			if (j < dailyGiftGood.SecongItem.Count)
			{
				UIDayGiftItem uidayGiftItem2 = this.m_dayItemPoolSecongItem.Create(j.ToString(), this.m_gridScendeMission.transform, UnityEngine.Vector3.zero, j.ToString());
				uidayGiftItem2.InitItem(false, dailyGiftGood.SecongItem[j]);
				uidayGiftItem2.IsShowMengPi(this.m_listGoodInfo.GoodsList[this.SelectLevel].times);
			}
			else
			{
				UIDayGiftItem uidayGiftItem3 = this.m_dayItemPoolSecongItem.Create(j.ToString(), this.m_gridScendeMission.transform, UnityEngine.Vector3.zero, j.ToString());
				uidayGiftItem3.InitItem(true, dailyGiftGood.ExtroItem[j - dailyGiftGood.SecongItem.Count]);
				uidayGiftItem3.IsShowMengPi(this.m_listGoodInfo.GoodsList[this.SelectLevel].times);
			}
		}
		// Reposition lays out the newly created children in horizontal order.
		this.m_gridFristMission.Reposition();
		this.m_gridScendeMission.Reposition();
	}

	private void CloseToRechearge()
	{
		// OnBackEvent later sends this value as the payload of the switch message.
		Singleton<DaySupergiftMgr>.Instance().CloseNum = 2;
	}

	protected override void OnBackEvent(object obj)
	{
		base.OnBackEvent(obj);
		object param = Singleton<DaySupergiftMgr>.Instance().CloseNum;
		Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_DailySuperGift, param);
	}

	private void RefreshUI(object obj = null)
	{
		this.m_listGoodInfo = Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo;
		// With times = 1, the first marker shows and the second does not. At 2 or more, both
		// markers and m_btMengPi show.
		Utils.SetActive(this.m_tfFinishFir, this.m_listGoodInfo.GoodsList[this.SelectLevel].times > 0);
		Utils.SetActive(this.m_tfFinishSec, this.m_listGoodInfo.GoodsList[this.SelectLevel].times > 1);
		this.InitViewList(this.m_listGoodInfo.GoodsList[this.SelectLevel]);
		Utils.SetActive(this.m_btMengPi, this.m_listGoodInfo.GoodsList[this.SelectLevel].times >= 2);
	}

	private void ShowItem(int toggle)
	{
		this.SelectLevel = toggle;
		this.RefreshUI(null);
		this.InitViewList(this.m_listGoodInfo.GoodsList[toggle]);
	}

	private void ShowGear()
	{
		// VIP 0 to 3 starts on tier 0, VIP 4 to 7 on tier 1, and VIP 8 or more on tier 2. For
		// example, VIP 5 calls CheckLevel(1).
		if (this.player.VIP < 4)
		{
			this.ShowLevel(this.CheckLevel(0));
		}
		else if (this.player.VIP >= 4 && this.player.VIP < 8)
		{
			this.ShowLevel(this.CheckLevel(1));
		}
		else if (this.player.VIP >= 8)
		{
			this.ShowLevel(this.CheckLevel(2));
		}
	}

	/// <summary>
	/// Keeps level unless it is sold out and the manager does not report buying as finished. In
	/// that case it returns the lowest tier with times below 2, so level 2 with times {2,1,2} gives
	/// 1. If all tiers are sold out, it returns level.
	/// </summary>
	public int CheckLevel(int level)
	{
		if (this.m_listGoodInfo.GoodsList[level].times < 2 || Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed())
		{
			return level;
		}
		if (this.m_listGoodInfo.GoodsList[0].times < 2)
		{
			return 0;
		}
		if (this.m_listGoodInfo.GoodsList[1].times < 2)
		{
			return 1;
		}
		if (this.m_listGoodInfo.GoodsList[2].times < 2)
		{
			return 2;
		}
		return level;
	}

	public void ShowLevel(int lev)
	{
		this.ShowItem(lev);
		// Syncs the toggle states so the highlighted button matches the tier shown.
		this.m_bt6Buy.GetComponent<UIToggle>().value = (lev == 0);
		this.m_bt88Buy.GetComponent<UIToggle>().value = (lev == 1);
		this.m_bt888Buy.GetComponent<UIToggle>().value = (lev == 2);
	}

	private void Buy(object obj)
	{
		// Stops with a popup when there is no network, before any purchase request is made.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_NET", Array.Empty<string>());
			return;
		}
		// A tier with times of 2 or more gets the finished popup instead of a purchase.
		if (this.m_listGoodInfo.GoodsList[this.SelectLevel].times >= 2)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DAYGIFT_BUYFINSH", Array.Empty<string>());
			return;
		}
		Singleton<DaySupergiftMgr>.Instance().BuyDayGift(this.SelectLevel);
	}
}
