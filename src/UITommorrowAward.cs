/*
 * Shows the tomorrow-award panel from state held in the UITommorrowMgr singleton. Init records how
 * the panel was opened, places up to four reward icons from the award list and calls SetInfo.
 * SetInfo sets the texts by award status and then calls SetButtonInfo to choose which buttons
 * show. A claim goes through GetWelfare, which sends a request and, on reply, marks the award
 * taken and hidden, broadcasts a status change, destroys the UI and pops the rewards, doubled for
 * VIP above zero. Init relies on the UIPart slots and icon pool set up in Awake. The panel
 * refreshes on change-info notices only while active, and closes on quit-room notices.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;
public class UITomorrowAward : UIActionBase
{
	/// <summary>
	/// Selects the layout in SetButtonInfo. LEAVE_GAME and QUIT_ROOM show the play-more and leave
	/// buttons, with different labels and actions. SHOW_AWARD falls through to the else branch,
	/// which shows claim or recharge buttons by award status.
	/// </summary>
	public enum INIT_TYPE
	{
		SHOW_AWARD,
		QUIT_ROOM,
		LEAVE_GAME
	}

	private UIPart self;

	/// <summary>
	/// Template for mSimplePool. Awake reads icon.transform, so it has to be assigned before Awake
	/// runs.
	/// </summary>
	public UIItemIcon icon;

	private UILabel mGetWelfareButtonLb;

	private Transform mGetWelfareButton;

	private Utils.SimplePool<UIItemIcon> mSimplePool;

	private Transform mClose;

	private UILabel mDescription;

	private Transform mRechargeButton;

	private Transform mSingleButton;

	private UILabel mTips;

	private Transform mLeaveGameButton;

	private Transform mPlayMoreButtonl;

	/// <summary>
	/// Parent slots taken from UIPart indices 3 to 6. Init puts at most one icon in each slot, in
	/// award-list order.
	/// </summary>
	private Transform[] mPars = new Transform[4];

	private UITomorrowAward.INIT_TYPE m_initType;

	/// <summary>
	/// Value of the award entry keyed 8201, parsed in Init and formatted into the tips text by
	/// SetInfo. It keeps its previous value if the list has no such key.
	/// </summary>
	private int m_voucherNum;

	private void Awake()
	{
		this.self = base.GetComponent<UIPart>();
		this.mGetWelfareButton = this.self.Get(0);
		Utils.OnClick(this.mGetWelfareButton, new UIEventListener.VoidDelegate(this.GetWelfare), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		this.mLeaveGameButton = this.self.Get(1);
		this.mPlayMoreButtonl = this.self.Get(12);
		this.mGetWelfareButtonLb = this.self.Get<UILabel>(2);
		// Fills mPars[0..3] from UIPart slots 3 to 6, which is why the later lookups start at 7.
		Utils.ForEach(4, delegate(int i)
		{
			this.mPars[i] = this.self.Get(3 + i);
		});
		this.mSimplePool = new Utils.SimplePool<UIItemIcon>(this.icon.transform);
		this.mTips = this.self.Get<UILabel>(7);
		this.mClose = this.self.Get(8);
		this.mDescription = this.self.Get<UILabel>(9);
		this.mRechargeButton = this.self.Get(10);
		this.mSingleButton = this.self.Get(11);
		Utils.OnClick(this.mClose, new UIEventListener.VoidDelegate(this.OnCloseView), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.mRechargeButton, new UIEventListener.VoidDelegate(this.OnOpenChargeView), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		// The single button claims through the same handler as the main welfare button, so it
		// passes the same status checks.
		Utils.OnClick(this.mSingleButton, new UIEventListener.VoidDelegate(this.GetWelfare), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.mPlayMoreButtonl, new UIEventListener.VoidDelegate(this.OnCloseView), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(this.OnCloseView));
		Utils.Register(UIGameMsgType.UINotify_Change_Info, this, new NotifyCallBack(this.OnChangeInfo));
	}

	private void GetWelfare(object obj)
	{
		// The checks run in order: no award, hidden or already taken gives one pop-up; NOTCAN
		// gives another. Only CANGET reaches the request.
		if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward == null || !Singleton<UITommorrowMgr>.Instance().mTommorrowAward.IsShow || Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.HASGET)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_HAS_BEEN_GET", new string[0]);
			return;
		}
		if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.NOTCAN)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GET_TOMORROW", new string[0]);
			return;
		}
		if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.CANGET)
		{
			JsonObject jsonObject = new JsonObject();
			// The reply handler updates the shared award before notifying, so listeners that read
			// hasTommorrowAward already see it gone. For example, a parsed value of 50 pops as 100
			// for VIP 1 and as 50 for VIP 0, under the same key.
			MonoSingleton<Net>.Instance().Request(RequestPro.getWelfareAward, jsonObject, delegate(JsonObject p)
			{
				Debuger.Log(p);
				Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus = WelFareAwardStatus.HASGET;
				Singleton<UITommorrowMgr>.Instance().mTommorrowAward.IsShow = false;
				Utils.Notify(UIGameMsgType.UINotify_Change_Welfare_Status, null);
				MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UITOMORROW);
				JsonObject status = new JsonObject();
				Utils.ForEach(Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardList, delegate(string k, object v)
				{
					status[k] = ((Singleton<GameMgr>.Instance().Self.VIP <= 0) ? Utils.TryParseInt(v) : (Utils.TryParseInt(v) * 2));
				});
				Singleton<UIPopsMgr>.Instance().CreateAwardPop(status, null);
			}, true, true, string.Empty, null, 60f);
		}
	}

	private void OnChangeInfo(object obj)
	{
		// A hidden panel skips the refresh; Init calls SetInfo again when the panel is shown.
		if (!base.transform.gameObject.activeInHierarchy)
		{
			return;
		}
		this.SetInfo();
	}

	private void SetInfo()
	{
		// This first branch covers exactly the cases hasTommorrowAward reports as false. The
		// NOTCAN branch leaves the button label to SetButtonInfo.
		if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward == null || !Singleton<UITommorrowMgr>.Instance().mTommorrowAward.IsShow || Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.HASGET)
		{
			this.mTips.text = "TEXT_UITOMMROW_01";
			this.mGetWelfareButtonLb.text = "TEXT_UITOMMROW_02";
			this.mDescription.text = string.Empty;
		}
		else if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.NOTCAN)
		{
			this.mTips.text = string.Format(Localization.Get("TEXT_UITOMMROW_03"), this.m_voucherNum);
			this.mDescription.text = "TEXT_UITOMMROW_04";
		}
		else if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.CANGET)
		{
			this.mTips.text = string.Format(Localization.Get("TEXT_UITOMMROW_05"), this.m_voucherNum);
			if (Singleton<GameMgr>.Instance().Self.VIP > 0)
			{
				this.mDescription.text = "TEXT_UITOMMROW_06";
			}
			else
			{
				this.mDescription.text = "TEXT_UITOMMROW_07";
			}
		}
		this.SetButtonInfo();
	}

	private void SetButtonInfo()
	{
		// All three claim-side buttons are hidden first, so each call starts from the same state;
		// only the else branch may turn one back on.
		Utils.SetActive<Transform>(this.mGetWelfareButton, false);
		Utils.SetActive<Transform>(this.mRechargeButton, false);
		Utils.SetActive<Transform>(this.mSingleButton, false);
		if (this.m_initType == UITomorrowAward.INIT_TYPE.LEAVE_GAME)
		{
			Utils.SetActive<Transform>(this.mPlayMoreButtonl, true);
			Utils.SetActive<Transform>(this.mLeaveGameButton, true);
			this.mLeaveGameButton.Find("Label").GetComponent<UILabel>().text = Localization.Get("TEXT_UITOMMROW_LEVELGAME");
			Utils.OnClick(this.mLeaveGameButton, delegate(GameObject g)
			{
				MonoSingleton<SDKManager>.Instance().Logout();
			}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		}
		else if (this.m_initType == UITomorrowAward.INIT_TYPE.QUIT_ROOM)
		{
			Utils.SetActive<Transform>(this.mPlayMoreButtonl, true);
			Utils.SetActive<Transform>(this.mLeaveGameButton, true);
			this.mLeaveGameButton.Find("Label").GetComponent<UILabel>().text = Localization.Get("TEXT_UITOMMROW_QUITROOM");
			Utils.OnClick(this.mLeaveGameButton, delegate(GameObject g)
			{
				Singleton<GameMgr>.Instance().QuitRoom(GameType.Room_Max);
			}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		}
		else
		{
			Utils.SetActive<Transform>(this.mLeaveGameButton, false);
			Utils.SetActive<Transform>(this.mPlayMoreButtonl, false);
			// With no award data, no claim button is shown.
			if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward == null)
			{
				return;
			}
			if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.NOTCAN)
			{
				Utils.SetActive<Transform>(this.mGetWelfareButton, true);
				this.mGetWelfareButtonLb.text = "TEXT_UITOMMROW_08";
			}
			else if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.CANGET)
			{
				// VIP players get one claim button with its own label. Others get the recharge
				// button plus the single claim button.
				if (Singleton<GameMgr>.Instance().Self.VIP > 0)
				{
					Utils.SetActive<Transform>(this.mGetWelfareButton, true);
					this.mGetWelfareButtonLb.text = "TEXT_UITOMMROW_09";
				}
				else
				{
					Utils.SetActive<Transform>(this.mRechargeButton, true);
					Utils.SetActive<Transform>(this.mSingleButton, true);
				}
			}
		}
	}

	/// <summary>
	/// index lives in the closure and grows only when an icon is placed. Every entry is still
	/// checked for key 8201. For example, with six entries, the first four fill mPars[0..3] and the
	/// last two only feed m_voucherNum.
	/// </summary>
	public void Init(UITomorrowAward.INIT_TYPE initType)
	{
		this.m_initType = initType;
		int index = 0;
		// The back event deactivates the panel rather than destroying it.
		MonoSingleton<BackEventMgr>.Instance().PushStack(base.transform, delegate(object o)
		{
			base.gameObject.SetActive(false);
		});
		if (Singleton<UITommorrowMgr>.Instance().mTommorrowAward != null && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardList != null)
		{
			Utils.ForEach(Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardList, delegate(string k, object v)
			{
				if (Utils.TryParseInt(k) == 8201)
				{
					this.m_voucherNum = Utils.TryParseInt(v);
				}
				if (index < 4)
				{
					Utils.SimplePool<UIItemIcon> pool = this.mSimplePool;
					string itemId = k.ToString();
					Transform[] parents = this.mPars;
					pool.Create(itemId, parents[index++], Vector3.zero, null).SetScale(1.4f).Set(new Item(Utils.TryParseInt(k), Utils.TryParseInt(v)), true);
				}
			});
		}
		this.SetInfo();
	}

	/// <summary>
	/// Shared by the close button, the play-more button and the quit-room notification; it goes
	/// through the base class's OnBackEvent.
	/// </summary>
	private void OnCloseView(object obj)
	{
		this.OnBackEvent(null);
	}

	private void OnOpenChargeView(GameObject obj)
	{
		// Opens the recharge view on the gold tab through a GameMgr notification instead of a
		// direct call.
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
	}
}
