/*
 * Shows a four-second banner for an incoming fish formation, boss fish or king fish, one banner at
 * a time. getTipType is the entry point: while a banner is up (_isPlay), new types wait in _quene.
 * Otherwise InitView fills the matching panel from the fish, come-icon and item templates and
 * schedules closeEnd with Invoke. closeEnd hides all three panels and then either starts the next
 * queued type or deactivates the object, so queued tips play back to back in arrival order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class TipFishComing : MonoBehaviour 
{
	/// <summary>
	/// These tagged fields are assigned only by the NguiBuf.DeSerilize call in Awake, so Awake must
	/// run before InitView reads them.
	/// </summary>
	[NguiBufField(new int[] { 0 })]
	private Transform _tfFishFormation;

	[NguiBufField(new int[] { 1 })]
	private Transform _tfFishBoss;

	[NguiBufField(new int[] { 2 })]
	private Transform _tfFishKing;

	[NguiBufField(new int[] { 3 })]
	private UISprite _spBossFishName;

	[NguiBufField(new int[] { 4 })]
	private UITexture _spBossFishIcon;

	[NguiBufField(new int[] { 5 })]
	private UILabel _lbBossFishRateMax;

	[NguiBufField(new int[] { 6 })]
	private UISprite _spBossFishAward1;

	[NguiBufField(new int[] { 7 })]
	private UISprite _spBossFishAward2;

	[NguiBufField(new int[] { 8 })]
	private UISprite _spBossFishAward3;

	[NguiBufField(new int[] { 9 })]
	private UISprite _spKingFishName;

	[NguiBufField(new int[] { 10 })]
	private UITexture _spKingFishIcon;

	[NguiBufField(new int[] { 11 })]
	private UILabel _lbKingFishRateMax;

	[NguiBufField(new int[] { 12 })]
	private UISprite _spKingFishAward;

	[NguiBufField(new int[] { 13 })]
	private UILabel _lbTip1;

	[NguiBufField(new int[] { 14 })]
	private UILabel _lbTip2;

	/// <summary>
	/// Indexed by FishComeIconTemplate.Icon, so it must hold at least Icon + 1 textures for every
	/// boss or king type that can be shown.
	/// </summary>
	public Texture[] _loadTexture;

	private FishType _type;

	/// <summary>
	/// Set when a banner starts and cleared at each closeEnd, which immediately sets it again
	/// through getTipType if the queue is not empty; getTipType checks it to choose between
	/// queueing and showing.
	/// </summary>
	private bool _isPlay = false;

	private Queue<FishType> _quene = new Queue<FishType>();

	// Use this for initialization
	void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, gameObject);
	}

	void closeEnd()
	{
		_isPlay = false;
		Utils.SetActive(_tfFishFormation, false);
		Utils.SetActive(_tfFishBoss, false);
		Utils.SetActive(_tfFishKing, false);
		if(_quene.Count > 0)
		{
			getTipType(_quene.Dequeue());
		}
		else
		{
			gameObject.SetActive(false);
			// _type still holds the banner that just closed, so the clear notification and the
			// scene-change sound fire only when the last banner was a formation.
			if(_type == FishType.Fish_Formation)
			{
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Clear_To_Client,Singleton<GameMgr>.Instance().CurSenceId);
				MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_009_CHANGESCENE);
			}
		}
	}

	public void InitView(FishType type)
	{
		_type = type;
		if(_type == FishType.Fish_Formation)
		{
			Utils.SetActive(_tfFishFormation, true);
			// Formation returns before the template lookups below, so it needs no FishTemplate or
			// FishComeIconTemplate entry.
			Invoke("closeEnd", 4f);
			return;
		}
		FishTemplate fishTemplate = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)_type];
		FishComeIconTemplate fishComeTemplate = TemplateMgr<FishComeIconTemplateMgr, FishComeIconTemplate>.Dic[(int)_type];
		if(FishPoolMngr.Instance().BossFishList.Contains(_type) || FishPoolMngr.Instance().SuperBossFishList.Contains(_type) || _type == FishType.Fish_Nuclear)
		{
			Utils.SetActive(_tfFishBoss, true);
			// The name sprite is picked by the numeric type, e.g. type 12 gives bosscoming_12; the
			// king panel uses the same pattern.
			_spBossFishName.spriteName = string.Format("bosscoming_{0}", (int)_type);
			_spBossFishName.MakePixelPerfect();
			Utils.SetActive(_lbBossFishRateMax, fishTemplate != null);
			if(fishTemplate != null)
			{
				_lbBossFishRateMax.text = string.Format("{0}", fishTemplate.FishExpMax);
			}
			if(fishComeTemplate.Award != null)
			{
				ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[fishComeTemplate.Award.ItemTemplateId];
				_spBossFishAward1.spriteName = itemTemplate.Icon;
				_spBossFishAward1.MakePixelPerfect();
				_spBossFishAward1.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
				Utils.SetActive(_spBossFishAward1, true);
				// Only the nuclear boss shows all three award slots, each with the same item icon;
				// every other boss hides slots 2 and 3.
				if(_type == FishType.Fish_Nuclear)
				{
					_spBossFishAward2.spriteName = itemTemplate.Icon;
					_spBossFishAward2.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
					Utils.SetActive(_spBossFishAward2, true);
					_spBossFishAward3.spriteName = itemTemplate.Icon;
					_spBossFishAward3.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
					Utils.SetActive(_spBossFishAward3, true);
				}
				else
				{
					Utils.SetActive(_spBossFishAward2, false);
					Utils.SetActive(_spBossFishAward3, false);
				}
			}
			_spBossFishIcon.mainTexture = _loadTexture[fishComeTemplate.Icon];
			// Two come-icon template ids get fixed sizes (350x270 and 350x319); every other id
			// takes SpWidth and SpHight from its template.
			if(fishComeTemplate.TemplateId == 72)
			{
				_spBossFishIcon.width = 350;
				_spBossFishIcon.height = 270;
			}
			else if(fishComeTemplate.TemplateId == 75)
			{
				_spBossFishIcon.width = 350;
				_spBossFishIcon.height = 319;
			}
			else
			{
				_spBossFishIcon.width = fishComeTemplate.SpWidth;
				_spBossFishIcon.height = fishComeTemplate.SpHight;
			}
			Invoke("closeEnd", 4f);
			return;
		}
		if(FishPoolMngr.Instance().FishKingList.Contains(_type))
		{
			Utils.SetActive(_tfFishKing, true);
			_spKingFishName.spriteName = string.Format("bosscoming_{0}", (int)_type);
			_spKingFishName.MakePixelPerfect();
			Utils.SetActive(_lbKingFishRateMax, fishTemplate != null);
			if(fishTemplate != null)
			{
				_lbKingFishRateMax.text = string.Format("{0}", fishTemplate.FishExpMax);
			}
			if(fishComeTemplate.Award != null)
			{
				ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[fishComeTemplate.Award.ItemTemplateId];
				_spKingFishAward.spriteName = itemTemplate.Icon;
				_spKingFishAward.MakePixelPerfect();
				_spKingFishAward.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
				Utils.SetActive(_spKingFishAward, true);
			}
			_spKingFishIcon.mainTexture = _loadTexture[fishComeTemplate.Icon];
			_spKingFishIcon.width = fishComeTemplate.SpWidth;
			_spKingFishIcon.height = fishComeTemplate.SpHight;
			// King types other than these four leave both tip labels with whatever text an earlier
			// king banner set.
			if(_type == FishType.FishKing_Gold)
			{
				_lbTip1.text = "击杀赢取大量";
				_lbTip2.text = "彩金";
			}
			else if(_type == FishType.FishKing_Diamond)
			{
				_lbTip1.text = "击杀赢取大量";
				_lbTip2.text = "钻石";
			}
			else if(_type == FishType.FishKing_Bomb)
			{
				_lbTip1.text = "击杀赢取";
				_lbTip2.text = "炸弹";
			}
			else if(_type == FishType.FishKing_Nuclear)
			{
				_lbTip1.text = "击杀赢取";
				_lbTip2.text = "核弹";
			}
			Invoke("closeEnd", 4f);
			return;
		}
	}

	public void getTipType(FishType type)
	{
		// The first call shows at once; each call that arrives during a banner is replayed by
		// closeEnd, one per close.
		if(_isPlay)
		{
			_quene.Enqueue(type);
		}
		else
		{
			_isPlay = true;
			InitView(type);
		}
	}
}
