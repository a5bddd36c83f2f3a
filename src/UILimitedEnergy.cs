/*
 * Popup for a limited-time exchange. InitView fills the activity time and the cost, output and
 * extra item icons and counts from a LimitEnergyMessage. The convert button asks NuclearWarMgr for
 * an exchange, and on success the two stock labels take the result items' counts and an award
 * popup opens. The close button only deactivates the object.
 */
using System;

public class UILimitedEnergy : UIPopView
{
	[NguiBufField(0)]
	private UnityEngine.Transform m_tfClose;

	[NguiBufField(1)]
	private UnityEngine.Transform m_tfConvert;

	[NguiBufField(2)]
	private UILabel m_labBombNum;

	[NguiBufField(3)]
	private UILabel m_labNuclearBomdNum;

	[NguiBufField(4)]
	private UISprite m_spCostItem;

	[NguiBufField(5)]
	private UILabel m_labCostItem;

	[NguiBufField(6)]
	private UISprite m_spOutItem;

	[NguiBufField(7)]
	private UILabel m_labOutItem;

	[NguiBufField(8)]
	private UISprite m_spOtherItem;

	[NguiBufField(9)]
	private UILabel m_labOtherItem;

	[NguiBufField(10)]
	private UILabel m_labActivityTime;

	[NguiBufField(11)]
	private UISprite m_spBombNum;

	[NguiBufField(12)]
	private UISprite m_spNuclearBomdNum;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, gameObject);
		Utils.OnClick(m_tfClose, new UIEventListener.VoidDelegate(go => gameObject.SetActive(false)), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_tfConvert.transform, new UIEventListener.VoidDelegate(OnConvert), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	public void InitView(LimitEnergyMessage _limitEnergyMessage)
	{
		// Fills the two stock labels from the bag first; the message values assigned below then
		// replace that text.
		OnChangeBulletAndEnergyNum();
		m_labActivityTime.text = string.Format(Localization.Get("TEXT_LIMITENERGY_TIP_1"), _limitEnergyMessage.ActivityTime);
		Utils.SetIcon(m_spCostItem, _limitEnergyMessage.CostItem, -1);
		m_labCostItem.text = _limitEnergyMessage.CostItem.Num.ToString();
		Utils.SetIcon(m_spOutItem, _limitEnergyMessage.OutItem, -1);
		m_labOutItem.text = _limitEnergyMessage.OutItem.Num.ToString();
		Utils.SetIcon(m_spOtherItem, _limitEnergyMessage.OtherItem, -1);
		m_labOtherItem.text = _limitEnergyMessage.OtherItem.Num.ToString();
		m_labNuclearBomdNum.text = _limitEnergyMessage.CurrentOutItem.Num.ToString();
		m_labBombNum.text = _limitEnergyMessage.CurrentRawItem.Num.ToString();
		Utils.SetIcon(m_spBombNum, _limitEnergyMessage.CurrentRawItem, -1);
		// MakePixelPerfect sizes the sprite to its new icon, and the halved scale then shows it at
		// half that size.
		m_spBombNum.MakePixelPerfect();
		m_spBombNum.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1f);
		Utils.SetIcon(m_spNuclearBomdNum, _limitEnergyMessage.CurrentOutItem, -1);
		m_spNuclearBomdNum.MakePixelPerfect();
		m_spNuclearBomdNum.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1f);
	}

	public void OnConvert(UnityEngine.Object obj)
	{
		// The callback receives the success flag, the award and the updated raw and output items;
		// the trailing 1 is passed through as the last argument, and nothing changes on failure.
		Singleton<NuclearWarMgr>.Instance().LimitEnergyConvert(new Action<bool, Item, Item, Item>((isSucc, award, rawItem, outItem) =>
		{
			if (isSucc)
			{
				OnChangeBulletAndEnergyNum();
				m_labNuclearBomdNum.text = outItem.Num.ToString();
				m_labBombNum.text = rawItem.Num.ToString();
				Singleton<UIPopsMgr>.Instance().CreateAwardPop(award);
			}
		}), 1);
	}

	private void OnChangeBulletAndEnergyNum()
	{
		// Item 4021 feeds the output stock label and item 4014 the raw stock label.
		m_labNuclearBomdNum.text = Singleton<Bag>.Instance().GetItemNum(4021).ToString();
		m_labBombNum.text = Singleton<Bag>.Instance().GetItemNum(4014).ToString();
	}
}
