/*
 * Popup listing subscription cards. On Start it collects the shown goods of mall type 5 and
 * activates one preset child slot per card. Each slot is named with the goods ID, and its
 * MonthPayCardItem is initialised with type index+1. On recharge success it refreshes the labels
 * of every active slot. Each time it opens, it records a click event and asks the recharge API for
 * card purchase info.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using FrameWork;

public class UIMonthCard : UIPopView
{
	private UIPart self;
	private UIGrid mCardRoomAry;
	private Transform mWeekCard;
	private Transform mMonthCard;
	private Transform mGo;
	private Transform mBg;
	/// <summary>
	/// Appended to in InitGrid without clearing; InitGrid runs once, from Start.
	/// </summary>
	List<GoodsTemplate> mGoodsTemplateArry = new List<GoodsTemplate>();
	List<Vector3> vec3 = new List<Vector3>();

	void Awake()
	{
		self = GetComponent<UIPart>();
		mWeekCard = self.Get(1);
		mMonthCard = self.Get(2);
		mGo = self.Get(4);
		mBg = self.Get(5);
        Utils.Register(UIGameMsgType.UINotify_Recharge_Sucess, this, ChangeMonthItemView);
        Utils.OnClick(mBg, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("大厅之【月卡】");
        MonoSingleton<RechargeCommonApi>.Instance().BuyMonthCardInfor();
	}

	void Start()
	{
		InitGrid();
	}

	void InitGrid()
	{
		RestCardActive();
		var list = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic.GetTotalDic;
		if (list == null) return;

		foreach (GoodsTemplate template in list)
		{
			if (template.IsShow)
			{
				// Only shown goods of mall type 5 are listed, in table order.
				if (template.MallItemType == 5)
				{
					mGoodsTemplateArry.Add(template);
				}
			}
		}
		vec3.Clear();
		for (int i = 0; i < mGoodsTemplateArry.Count; i++)
		{
			// mGo needs at least as many children as there are matching goods, because GetChild
			// throws for an out-of-range index.
			Utils.SetActive(mGo.GetChild(i), true);
			// The name carries the goods ID, which MonthPayCardItem parses when claiming awards.
			mGo.GetChild(i).name = mGoodsTemplateArry[i].ID.ToString();
			vec3.Add(mGo.GetChild(i).localPosition);
			// The card type is the 1-based position, so the first card gets type 1, which matches
			// MonthCardType.WEEK. Only the first card is flagged as first.
			mGo.GetChild(i).GetComponent<MonthPayCardItem>().InitItem(mGoodsTemplateArry[i], i + 1, i == 0 ? true : false);
		}
	}

    private void ChangeMonthItemView(object o)
    {
        // Skipped while the popup is hidden.
        if (!gameObject.activeInHierarchy) return;

        for (int i = 0; i < mGo.childCount; i++)
        {
            Transform tm = mGo.GetChild(i);
            if (tm.gameObject.activeInHierarchy)
            {
                tm.GetComponent<MonthPayCardItem>().IntLocationText();
            }
        }
    }

	void RestCardActive()
	{
		// Both fixed card slots start hidden.
		Utils.SetActive(mWeekCard, false);
		Utils.SetActive(mMonthCard, false);
	}
}
