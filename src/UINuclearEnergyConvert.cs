/*
 * Lets the player convert between item 4021 and nuclear energy in batches of 1 to 100. Awake wires
 * up the buttons and reads the energy unit for one batch from localization. OnChange picks which
 * side is the source and resets the batch to 1, and OnAddAmount clamps the batch to what that
 * source holds. OnConvert sends the request to NuclearWarMgr and refreshes the counts when its
 * callback reports success. m_curConvertBombAmount and m_EnergyUnit together drive the labels and
 * the energy cost, which is amount × unit × 10000.
 */
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 黑洞转换界面
/// </summary>
public class UINuclearEnergyConvert : UIPopView
{
	/// <summary>
	/// 关闭按钮
	/// </summary>
	[NguiBufField(0)]
	private Transform m_tfClose;

	/// <summary>
	/// 兑换按钮
	/// </summary>
	[NguiBufField(1)]
	private Transform m_tfConvert;

	/// <summary>
	/// 核弹炮弹
	/// </summary>
	[NguiBufField(2)]
	private Transform m_tfBullet;
	/// <summary>
	/// Filled in Awake from the arrow's child sprites and recoloured by LoopArrow; element 0 is
	/// never recoloured.
	/// </summary>
	private UISprite[] m_spArrow;

	/// <summary>
	/// 核弹能量
	/// </summary>
	[NguiBufField(3)]
	private Transform m_tfEnergy;

	/// <summary>
	/// 核弹炮弹按钮
	/// </summary>
	[NguiBufField(4)]
	private Transform m_tfBulletBtn;

	/// <summary>
	/// 提示测试关键字
	/// </summary>
	[NguiBufField(5)]
	private Transform m_tfOneTitle;

	/// <summary>
	/// 核弹能量按钮
	/// </summary>
	[NguiBufField(6)]
	private UIToggle m_tfEnergyBtn;

	/// <summary>
	/// 炮弹数量
	/// </summary>
	[NguiBufField(7)]
	private UILabel m_labBulletNum;

	/// <summary>
	/// 核弹能量
	/// </summary>
	[NguiBufField(8)]
	private UILabel m_labEnergyNum;

	/// <summary>
	/// 提示
	/// </summary>
	[NguiBufField(9)]
	private UILabel m_labTip;

	/// <summary>
	/// 绿色箭头
	/// </summary>
	[NguiBufField(10)]
	private Transform m_tfArrow;

	/// <summary>
	/// 提示测试关键字
	/// </summary>
	[NguiBufField(11)]
	private Transform m_tfTwoTitle;

	/// <summary>
	/// 核弹数量单位
	/// </summary>
	[NguiBufField(12)]
	private UILabel m_labEnergyUnit;

	/// <summary>
	/// 核弹数量按钮
	/// </summary>
	[NguiBufField(13)]
	private Transform m_amountBombBtn;

	/// <summary>
	/// 核弹数量单位
	/// </summary>
	[NguiBufField(14)]
	private UILabel m_labBombUnit;

	/// <summary>
	/// Energy for one converted unit, counted in units of 10000 to match the "万" suffix on the
	/// label. For example, a unit of 5 with an amount of 3 shows "15万" and costs 150000 energy.
	/// </summary>
	private long m_EnergyUnit;

	/// <summary>
	/// Current batch size; OnAddAmount keeps it between 1 and 100, and OnChange and OnBackEvent
	/// reset it to 1.
	/// </summary>
	private long m_curConvertBombAmount = 1;

	/// <summary>
	/// Set by OnChange; when true, OnAddAmount clamps against the item 4021 count, and when false,
	/// against nuclear energy.
	/// </summary>
	private bool isRight = true;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		// Must be read before the label below is formatted, since that label uses it.
		m_EnergyUnit = Utils.TryParseInt(Localization.Get("TEXT_NUCLEARWAR_CONVERT_LABEL2"));
		m_labEnergyUnit.text = string.Format("{0}万", m_curConvertBombAmount * m_EnergyUnit);
		Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClickNoScale(m_tfBulletBtn, delegate
		{
			OnChange(false);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClickNoScale(m_tfEnergyBtn.transform, delegate
		{
			OnChange(true);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_tfConvert.transform, OnConvert, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		m_spArrow = m_tfArrow.GetComponentsInChildren<UISprite>();
		// Only one of the two titles is shown, chosen by the same version switch that sets
		// OnConvert's direction.
		Utils.SetActive(m_tfOneTitle, !Singleton<VersionSwitch>.Instance().ShowNuclearWarBulletConvert);
		Utils.SetActive(m_tfTwoTitle, Singleton<VersionSwitch>.Instance().ShowNuclearWarBulletConvert);
		// Refreshes the energy label whenever the energy-change notification is sent.
		Utils.Register(UIGameMsgType.UINotify_Change_NuclearEnergy, this, OnChangeNuclearEnergy);
		Utils.OnClick(m_amountBombBtn.Find("BtnReduce10"), delegate
		{
			OnAddAmount(-10);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_amountBombBtn.Find("BtnReduce1"), delegate
		{
			OnAddAmount(-1);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_amountBombBtn.Find("BtnAdd10"), delegate
		{
			OnAddAmount(10);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_amountBombBtn.Find("BtnAdd1"), delegate
		{
			OnAddAmount(1);
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	protected override void OnBackEvent(object obj)
	{
		// Restores the default toggle and layout before closing, so the next opening starts on the
		// item-to-energy side.
		m_tfEnergyBtn.value = true;
		OnChange(true);
		base.OnBackEvent(obj);
		// When the guide is on this page, closing the view moves the guide on.
		if (Singleton<GuideMgr>.Instance().m_curGuidePage == GuidePage.NuclearWar_24)
		{
			Singleton<GuideMgr>.Instance().CheckQuery();
			Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
		}
		SetConvertCount(1L);
	}

	protected void OnAddAmount(int num)
	{
		// Clamps in order: first to what the source side holds, then to 100 with a notice, then up
		// to 1. For example, with energy 250000, unit 5 and isRight false, adding 10 to 1 gives
		// 11, whose cost of 550000 is too high, so the batch becomes 250000 / 50000 = 5.
		long num2 = m_curConvertBombAmount + num;
		if (num2 > Singleton<Bag>.Instance().GetItemNum(4021) && isRight)
		{
			num2 = Singleton<Bag>.Instance().GetItemNum(4021);
		}
		else if (num2 * m_EnergyUnit * 10000L > (long)Singleton<GameMgr>.Instance().Self.NuclearEnergy && !isRight)
		{
			num2 = (long)Singleton<GameMgr>.Instance().Self.NuclearEnergy / (m_EnergyUnit * 10000);
		}
		if (num2 > 100)
		{
			num2 = 100L;
			Singleton<UIPopsMgr>.Instance().CreateNormalPop(Localization.Get("TEXT_CONVERT_LIMIT"));
		}
		// The floor of 1 comes last, so an empty source still leaves a batch of 1, and OnConvert's
		// own check then shows the shortage popup.
		if (num2 < 1)
		{
			num2 = 1L;
		}
		SetConvertCount(num2);
	}

	protected void SetConvertCount(long nConvertCount)
	{
		// Every change of the batch goes through here, which keeps both labels in step with the
		// stored amount.
		m_curConvertBombAmount = nConvertCount;
		m_labBombUnit.text = m_curConvertBombAmount.ToString();
		m_labEnergyUnit.text = string.Format("{0}万", m_curConvertBombAmount * m_EnergyUnit);
	}

	public void OnChange(bool IsBulletLeft)
	{
		// The flag swaps the two panels between x = -197 and x = 197 and picks the tip key; the
		// batch goes back to 1 because the limiting side has changed.
		isRight = IsBulletLeft;
		m_tfBullet.localPosition = new Vector3(IsBulletLeft ? (-197) : 197, 0f, 0f);
		m_tfEnergy.localPosition = new Vector3(IsBulletLeft ? 197 : (-197), 0f, 0f);
		m_labTip.text = (IsBulletLeft ? "TEXT_NUCLEARWAR_TIP_2" : "TEXT_NUCLEARWAR_TIP_1");
		SetConvertCount(1L);
	}

	public void Create1Pop(bool IsBulletLeft)
	{
		PopObj popObj = new PopObj();
		popObj.Type = PopType.Button1PopView;
		// Tip key 3 is used when the item is short, and tip key 4 when the energy is short.
		popObj.TextKey = (IsBulletLeft ? "TEXT_NUCLEARWAR_TIP_3" : "TEXT_NUCLEARWAR_TIP_4");
		Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Opening always starts on the default side with fresh counts and restarts the arrow
		// animation.
		OnChange(true);
		OnChangeBulletAndEnergyNum();
		StartCoroutine(LoopArrow());
	}

	private IEnumerator LoopArrow()
	{
		// Every 0.2 s, index steps through 0 to 3, and each sprite s except 0 gets an alpha of
		// (123 + 44 × step) / 255, where step is s − index wrapped by 4. For index 1, sprite 3
		// gets step 2 and alpha 211/255; sprite 1 reaches step 3, alpha 255/255, when index is 2.
		int index = 0;
		while (true)
		{
			index = ((index != 4) ? index : 0);
			Utils.ForEach(m_spArrow.Length, delegate(int s)
			{
				if (s != 0)
				{
					int num = ((s - index >= 0) ? (s - index) : (s + 4 - index));
					m_spArrow[s].color = new Color(1f, 1f, 1f, (float)(123 + 44 * num) / 255f);
				}
			});
			index++;
			yield return new WaitForSeconds(0.2f);
		}
	}

	public void OnConvert(UnityEngine.Object obj)
	{
		// Counts are refreshed first so the checks below use current values.
		OnChangeBulletAndEnergyNum();
		// Without the version switch, or with the energy toggle on, the conversion goes from item
		// 4021 to energy; otherwise it goes from energy to item 4021.
		if (!Singleton<VersionSwitch>.Instance().ShowNuclearWarBulletConvert || m_tfEnergyBtn.value)
		{
			// The count is checked locally before sending; if it is short, a one-button popup is
			// shown instead.
			if ((long)Singleton<Bag>.Instance().GetItemNum(4021) >= m_curConvertBombAmount)
			{
				Singleton<NuclearWarMgr>.Instance().NuclearWarConvert(NuclearWarMgr.ConvertType.BulletToEnergy, m_curConvertBombAmount, delegate(bool isConvertSuc)
				{
					if (isConvertSuc)
					{
						OnChangeBulletAndEnergyNum();
						List<Item> list = new List<Item>();
						// The award popup lists item 1002 with the energy gained, amount × unit ×
						// 10000, cast to int.
						list.Add(new Item(1002, (int)(m_curConvertBombAmount * m_EnergyUnit * 10000)));
						Singleton<UIPopsMgr>.Instance().CreateAwardPop(list, null, null);
					}
				});
			}
			else
			{
				Create1Pop(true);
			}
		}
		else if (Singleton<GameMgr>.Instance().Self.NuclearEnergy >= (ulong)(m_curConvertBombAmount * m_EnergyUnit * 10000))
		{
			// Converting energy to the item needs amount × unit × 10000 energy, and the award
			// shows item 4021 with the batch size.
			Singleton<NuclearWarMgr>.Instance().NuclearWarConvert(NuclearWarMgr.ConvertType.EnergyToBullet, m_curConvertBombAmount, delegate(bool isConvertSuc)
			{
				if (isConvertSuc)
				{
					OnChangeBulletAndEnergyNum();
					List<Item> list = new List<Item>();
					list.Add(new Item(4021, (int)m_curConvertBombAmount));
					Singleton<UIPopsMgr>.Instance().CreateAwardPop(list, null, null);
				}
			});
		}
		else
		{
			Create1Pop(false);
		}
	}

	private void OnChangeBulletAndEnergyNum()
	{
		// Item 4021's bag count is what the bullet-count label shows.
		m_labBulletNum.text = Singleton<Bag>.Instance().GetItemNum(4021).ToString();
		OnChangeNuclearEnergy(null);
	}

	private void OnChangeNuclearEnergy(object obj)
	{
		// Skipped while the view is hidden; OnEnable refreshes the label on reopening.
		if (base.gameObject.activeInHierarchy)
		{
			// Energy above 9999999999 is shown as that value, formatted through
			// Utils.FormartGoldNum.
			m_labEnergyNum.text = ((Singleton<GameMgr>.Instance().Self.NuclearEnergy > 9999999999uL) ? Utils.FormartGoldNum(9999999999uL) : Utils.FormartGoldNum(Singleton<GameMgr>.Instance().Self.NuclearEnergy)).ToString();
		}
	}
}
