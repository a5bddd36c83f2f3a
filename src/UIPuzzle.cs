/*
 * Drives the puzzle panel: a row of puzzle-type toggles built from the puzzle templates, a 3x3
 * board of placed pieces, nine selectable piece slots with bag counts, and put, donate,
 * guild-exchange and claim-reward actions. Selecting a toggle calls OnChangeToggleById, which
 * loads the template and placement data, redraws the board and slots, and then calls SetItemNum to
 * write bag counts into the slot labels. Those label texts are later parsed back as the counts
 * used by selection and one-key placing. The curIndex setter turns the current slot into visible
 * and grayed action buttons, and each successful server action refreshes the panel through
 * OnChangeToggleById.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using FrameWork;

public class UIPuzzle : MonoBehaviour
{
	//puzzle item预制
	public Transform ItemPrefab;

	//中间拼图界面 transform
	[NguiBufField(new int[] { 0 })]
	private Transform mMainGrid;

	//中间拼图界面每块碎片uitexture
	private UITexture[] mMainTexures;

	//拼图类型1-9 切换toggle
	[NguiBufField(new int[] { 1 })]
	private UIGrid mRoomToggle;
	/// <summary>
	/// Scroll view whose "grid" child holds the nine selectable piece textures named "1" to "9".
	/// </summary>
	[NguiBufField(new int[] { 2 })]
	private UIScrollView mSelectView;
	//大碎片集合texture
	private UITexture[] mSelectTexures;

	//拼图详细
	[NguiBufField(new int[] { 3 })]
	private UILabel mExplain;
	//领奖标题
	[NguiBufField(new int[] { 4 })]
	private UILabel mAwardTitle;
	//领奖展示列表
	[NguiBufField(new int[] { 5 })]
	private UIGrid mAwards;
	//拼图类型1-9 toggle prefab
	[NguiBufField(new int[] { 6 })]
	private Transform mRoomToglePrefab;
	//关闭按钮
	[NguiBufField(new int[] { 7 })]
	private Transform mCloseBtn;
	//领取 按钮
	[NguiBufField(new int[] { 8 })]
	private Transform mGetAwardBtn;
	//放入按钮
	[NguiBufField(new int[] { 9 })]
	private TweenScale mPutBtn;
	//捐赠按钮
	[NguiBufField(new int[] { 10 })]
	private TweenScale mDonateBtn;
	//取消选中按钮
	[NguiBufField(new int[] { 11 })]
	private TweenScale mCloseDetailBtn;
	//拼图类型1-9 toggle 组
	[NguiBufField(new int[] { 12 })]
	private UIBetterToggleGroup mToggleGroup;
	//前往指引按钮
	[NguiBufField(new int[] { 13 })]
	private Transform mGoto;
	//遮罩防检点关闭按钮
	[NguiBufField(new int[] { 14 })]
	private Transform mBg;
	//标题
	[NguiBufField(new int[] { 15 })]
	private UILabel mTitle;

	/// <summary>
	/// Guide overlay, shown for ten seconds by ShowGuide.
	/// </summary>
	[NguiBufField(new int[] { 16 })]
	private Transform mGuide;

	//领取奖励动画上面
	[NguiBufField(new int[] { 17 })]
	private Transform mGetAward;
	//领取奖励动画中间markj
	[NguiBufField(new int[] { 18 })]
	private UITexture mTexture;
	//领取奖励动画敬爱ing
	[NguiBufField(new int[] { 19 })]
	private ParticleLayer mParticle;
	//领取奖励动画3d图
	[NguiBufField(new int[] { 20 })]
	private Renderer mParticleRenderer;
	// 一键操作
	[NguiBufField(new int[] { 21 })]
	private Transform m_btnOneKeyPlace;

	/// <summary>
	/// Opens the puzzle exchange record view through a notify message.
	/// </summary>
	[NguiBufField(new int[] { 22 })]
	private Transform m_btnChangeRec;

	/// <summary>
	/// Selection view opened by OnGuildExchange for the current puzzle and slot.
	/// </summary>
	[NguiBufField(new int[] { 23 })]
	private Transform m_SelectPuzzleView;

	/// <summary>
	/// Shows the exchange rule text when clicked.
	/// </summary>
	[NguiBufField(new int[] { 24 })]
	private Transform m_btnChangePuzzleDes;

	/// <summary>
	/// Guild-exchange button, shown only when the guild show condition holds.
	/// </summary>
	[NguiBufField(new int[] { 25 })]
	private TweenScale m_guildChangePuzzlebtn;

	//对象池
	Utils.SimplePool<UIBetterToggle> roomTogglePool;
	/// <summary>
	/// Pool for the reward icons, cleared and refilled on every puzzle switch.
	/// </summary>
	Utils.SimplePool<UIItemIcon> itemPool;

	/// <summary>
	/// Inner "Sprite" children of the action buttons, grayed or whitened together with their
	/// buttons.
	/// </summary>
	private Transform mPutSp;
	private Transform mDonateSp;
	private Transform mGuildExchangeSp;
	/// <summary>
	/// Puzzle ID currently shown.
	/// </summary>
	private int curPuzzleId;
	/// <summary>
	/// Bag count of the selected slot, parsed from that slot's label in OnSelectIndex.
	/// </summary>
	private int curNum;
	private bool IsHasGuild;

	//标记当前选中碎片
	private int _curIndex = -1;
	/// <summary>
	/// Selected slot from 0 to 8, or -1 for none; assigning it shows or hides the action buttons,
	/// and -1 goes to CloseCotrolBtn.
	/// </summary>
	private int curIndex
	{
		get { return _curIndex; }
		set
		{
			// The pop-in tweens replay only when the selection changes, so a refresh that
			// reselects the same slot does not animate again.
			bool isReplay = _curIndex != value;

			_curIndex = value;

			if (_curIndex != -1)
			{
				Utils.SetActive(mPutBtn, true);
				Utils.SetActive(mDonateBtn, true);

				Utils.SetActive(m_guildChangePuzzlebtn, Singleton<GuildMgr>.Instance().CheckShowCondition());

				// Moves the donate button in world space to x -0.2 when the exchange button is
				// shown, and to x 0 when it is not.
				mDonateBtn.transform.position = Singleton<GuildMgr>.Instance().CheckShowCondition() ? new Vector3(-0.2f, 4.4f, 0) : new Vector3(0, 4.4f, 0);

				Utils.SetActive(mCloseDetailBtn, true);
				if (isReplay)
				{
					mPutBtn.Replay();
					mDonateBtn.Replay();
					mCloseDetailBtn.Replay();
					m_guildChangePuzzlebtn.Replay();
				}

				// With none of this piece in the bag, put, donate and exchange are all grayed.
				if (curNum <= 0)
				{
					//没有玩家在使用的道具时，放入和捐赠按键变灰
					mPutBtn.GetComponent<UISprite>().color = Define.Gray;
					mDonateBtn.GetComponent<UISprite>().color = Define.Gray;
					m_guildChangePuzzlebtn.GetComponent<UISprite>().color = Define.Gray;
					mPutSp.GetComponent<UISprite>().color = Define.Gray;
					mDonateSp.GetComponent<UISprite>().color = Define.Gray;
					mGuildExchangeSp.GetComponent<UISprite>().color = Define.Gray;
				}
				else
				{
					//拼图有无数量可放置
					PuzzleMgr.SinglePuzzleData single = Singleton<PuzzleMgr>.Instance().Get(curPuzzleId);
					// data[i] is 1 once slot i has been placed, so put stays white only for a slot
					// not yet filled; this assumes placement data exists for curPuzzleId.
					if (single.data[value] == 0)
					{
						mPutBtn.GetComponent<UISprite>().color = Color.white;
						mPutSp.GetComponent<UISprite>().color = Color.white;
					}
					else
					{
						mPutBtn.GetComponent<UISprite>().color = Define.Gray;
						mPutSp.GetComponent<UISprite>().color = Define.Gray;
					}
					//正常都正常点击
					mDonateSp.GetComponent<UISprite>().color = Color.white;
					mDonateBtn.GetComponent<UISprite>().color = Color.white;
					//星火兑换按键
					m_guildChangePuzzlebtn.GetComponent<UISprite>().color = Color.white;
					mGuildExchangeSp.GetComponent<UISprite>().color = Color.white;
				}
			}
			else
			{
				CloseCotrolBtn();
			}
		}

	}

	//关闭放入捐赠按钮 和状态
	private void CloseCotrolBtn(object o = null)
	{
		// Writes the backing field directly, so the curIndex setter does not run and call back
		// into this method.
		_curIndex = -1;
		Utils.SetActive(mPutBtn, false);
		mPutBtn.ResetToBeginning();

		Utils.SetActive(mDonateBtn, false);
		mDonateBtn.ResetToBeginning();

		Utils.SetActive(m_guildChangePuzzlebtn, false);
		m_guildChangePuzzlebtn.ResetToBeginning();

		Utils.SetActive(mCloseDetailBtn, false);
		mCloseDetailBtn.ResetToBeginning();

		mToggleGroup.UnSelectAll();
	}

	void Awake()
	{
		// Fills the NguiBufField fields, so it must run before anything below reads them.
		NguiBuf.Instance.DeSerilize(this, gameObject);

		roomTogglePool = new Utils.SimplePool<UIBetterToggle>(mRoomToglePrefab);
		itemPool = new Utils.SimplePool<UIItemIcon>(ItemPrefab);

		mMainTexures = new UITexture[9];
		mSelectTexures = new UITexture[9];
		// These lookups must come before any curIndex assignment, because the setter colors these
		// sprites.
		mPutSp = mPutBtn.transform.Find("Sprite");
		mDonateSp = mDonateBtn.transform.Find("Sprite");
		mGuildExchangeSp = m_guildChangePuzzlebtn.transform.Find("Sprite");
		OnChangeState();

		//按钮初始化绑定，直接调用配置方法
		Utils.OnClick(mCloseBtn, OnClose);

		Utils.OnClick(mDonateBtn.transform, OnDonate);
		Utils.OnClick(m_guildChangePuzzlebtn.transform, OnGuildExchange);

		Utils.OnClick(mPutBtn.transform, OnPut);

		Utils.OnClickNoScale(mGetAwardBtn, OnGetAward);

		Utils.OnClick(mCloseDetailBtn.transform, CloseCotrolBtn);

		Utils.OnClickNoScale(mBg.transform, CloseCotrolBtn);

		Utils.OnClick(mGoto, OnGoTo);

		Utils.OnClick(m_btnOneKeyPlace, OnOneKeyPlace);

		Utils.OnClick(m_btnChangePuzzleDes, (GameObject go) =>
		{
			Singleton<UIPopsMgr>.Instance().ShowRuleDescribe("TEXT_GUILD_TITLE_PUZZLEEXCHANGE", "TEXT_GUILD_LABEL_50");
		});

		Utils.OnClick(m_btnChangeRec, (GameObject go) =>
		{
			Utils.Notify(UIGameMsgType.UINotify_Switch_PuzzleExchange, true);
		});

		//将9个texture放到数组类 方便同一控制
		Utils.ForEach(9, i =>
			{
				// Slot i maps to the child named i+1; OnSelectIndex takes the sibling index as the
				// slot, so the select grid's child order must match this numbering.
				mMainTexures[i] = mMainGrid.Find((i + 1).ToString()).GetComponent<UITexture>();
				mSelectTexures[i] = mSelectView.transform.Find("grid/" + (i + 1).ToString()).GetComponent<UITexture>();
				mMainTexures[i].GetComponent<TweenScale>().SetOnFinished(
					delegate
					{
						// After the placement pop started in OnNewPut ends, the piece returns to
						// depth 10.
						mMainTexures[i].depth = 10;
					});

				Utils.OnClick(mSelectTexures[i].transform, OnSelectIndex);
			});

		//读取数据生成拼图类型
		List<PuzzleTemplate> totals = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic.GetTotalDic;
		// Sorts the templates so the toggles are created in template order; each pool key is the
		// puzzle ID string, which OnEnable uses to find the toggle.
		totals.Sort();
		for (int i = 0; i < totals.Count; i++)
		{
			string typeName = totals[i].toggleName;
			UIBetterToggle t = roomTogglePool.Create(totals[i].ID.ToString(), mRoomToggle.transform, Vector3.zero, totals[i].ID.ToString());
			t.transform.Find("Label").GetComponent<UILabel>().text = typeName;
			t.transform.Find("Sprite/Label").GetComponent<UILabel>().text = typeName;
			Utils.OnClick(t.transform, OnChangeToggle);
			Transform texture = t.transform.Find("Texture");
			for (int j = 0; j < texture.childCount; j++)
			{
				// Only the icon child whose name equals this puzzle's ID stays active.
				Utils.SetActive(texture.GetChild(j), texture.GetChild(j).name == totals[i].ID.ToString());
			}
		}
		mRoomToggle.Reposition();
		mRoomToggle.GetComponent<UIBetterToggleGroup>().RefreshToggle();

		//菜单消息接收
		Utils.Register(UIGameMsgType.UINotify_Puzzle_NewItem, this, OnRefreshItem);
		Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnClose);
		Utils.Register(UIGameMsgType.UINotify_Close_Donate_View, this, OnRefreshItem);
		// Level and VIP changes may change the guild show condition, so the exchange buttons are
		// checked again.
		Utils.Register(UIGameMsgType.UINotify_Change_level, this, OnChangeState);
		Utils.Register(UIGameMsgType.UINotify_ChangeVipLevel, this, OnChangeState);
	}

	/// <summary>
	/// Shows or hides the exchange rule, record and exchange buttons according to the guild show
	/// condition.
	/// </summary>
	void OnChangeState(object obj = null)
	{
		//这里的显示条件取活动的入口显示条件(和配置条件一致) + 是否在活动有效期内
		Utils.SetActive(m_btnChangePuzzleDes, Singleton<GuildMgr>.Instance().CheckShowCondition());

		//打开兑换按钮的显示与否
		Utils.SetActive(m_btnChangeRec, Singleton<GuildMgr>.Instance().CheckShowCondition());
		Utils.SetActive(m_guildChangePuzzlebtn, Singleton<GuildMgr>.Instance().CheckShowCondition());
	}

	/// <summary>
	/// For each slot whose label shows a bag count above zero, a put request goes to PuzzleMgr, and
	/// each success animates that slot through OnNewPut.
	/// </summary>
	private void OnOneKeyPlace(GameObject go)
	{
		Utils.ForEach(9, index =>
		{
			int itemNum = Utils.TryParseInt(mSelectTexures[index].transform.Find("Label").GetComponent<UILabel>().text);
			if (itemNum <= 0)
			{
				return;
			}
			// If the current puzzle has no template, every slot is skipped.
			if (TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[curPuzzleId] == null)
			{
				return;
			}
			Singleton<PuzzleMgr>.Instance().PutIntoPanel(curPuzzleId, index, () => OnNewPut(curPuzzleId, index));
		});
	}

	private void OnGoTo(GameObject go)
	{
		Utils.Notify(UIGameMsgType.UINotify_Room_Quickstart);
	}

	private void OnRefreshItem(object obj)
	{
		SetItemNum();
	}


	//选中某个碎片,设置选中状态
	private void OnSelectIndex(GameObject go)
	{
		// The count comes from the label text that SetItemNum writes, so it is only as fresh as
		// the last SetItemNum call.
		curNum = Utils.TryParseInt(go.transform.Find("Label").GetComponent<UILabel>().text);
		curIndex = go.transform.GetSiblingIndex();
	}

	//服务端 领取奖励的协议返回
	private void OnGetAward(GameObject go)
	{
		// Starts the reward animation once PuzzleMgr.GetAward returns the reward JSON.
		Singleton<PuzzleMgr>.Instance().GetAward(curPuzzleId, (js) =>
		{
			StartCoroutine(IEGetAward(js));
		});
	}

	//领取奖励动画协程
	IEnumerator IEGetAward(JsonObject js)
	{
		MusicMngr.Instance().Play("Sounds/UISound/046_Puzzle_Reward");
		//关闭领取按钮
		Utils.SetActive(mParticle, false);
		Utils.SetActive(mTexture, false);
		Utils.SetActive(mGetAwardBtn, false);
		//打开动画展示（上面、中间mark、法阵动画）
		Utils.SetActive(mGetAward, true);
		yield return new WaitForSeconds(0.2f);
		Utils.SetActive(mTexture, true);
		//打开动画播放（中间）
		Utils.SetActive(mParticle, true);
		mParticle.Replay();
		yield return new WaitForSeconds(2.8f);
		//弹奖励显示
		Singleton<UIPopsMgr>.Instance().CreateAwardPop(js);
		//刷新一次
		OnChangeToggleById(curPuzzleId);
		//关闭全部动画展示
		Utils.SetActive(mGetAward, false);
	}

	/// <summary>
	/// Stops the reward and guide coroutines; an overlay left open by an interrupted animation is
	/// hidden again in OnEnable.
	/// </summary>
	void OnDisable()
	{
		//清理协程
		StopAllCoroutines();
	}

	void OnEnable()
	{

		Utils.SetActive(mGetAward, false);
        // The go-to button is hidden while the player is in a game.
        Utils.SetActive(mGoto, !Singleton<GameMgr>.Instance().IsPlaying);
        //插入后退
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, OnClose);

		//确认默认拼图界面的类型
		PuzzleTemplate puzzleT = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[Singleton<GameMgr>.Instance().RoomId];
		if (puzzleT == null)
		{
			List<PuzzleTemplate> alls = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic.GetTotalDic;
			roomTogglePool.Dic[alls[0].ID.ToString()].state = EN_BETTER_TOGGLE_STATE.SELECT;
			OnChangeToggleById(alls[0].ID);
		}
		else
		{
			roomTogglePool.Dic[puzzleT.ID.ToString()].state = EN_BETTER_TOGGLE_STATE.SELECT;
			OnChangeToggleById(puzzleT.ID);
		}

		//1级引导界面
		Utils.SetActive(mGuide, false);
		// The guide appears only for players at level 6 or below and only with the Chinese
		// language file.
		if (Singleton<GameMgr>.Instance().Self.Level <= 6)
		{
			if (Define.LAUGUAGEFILE == "Language_zh")
			{
				StartCoroutine(ShowGuide());
			}
		}



		// Clears any selection left from the last time the panel was open.
		curIndex = -1;
	}

	IEnumerator ShowGuide()
	{
		Utils.SetActive(mGuide, true);
		yield return new WaitForSeconds(10f);
		Utils.SetActive(mGuide, false);
	}

	//关闭ui
	private void OnClose(object go)
	{
		gameObject.SetActive(false);
	}

	private void OnGuildExchange(object go)
	{
		if (curIndex < 0 || curIndex >= 9)
		{
			return;
		}

		PuzzleTemplate t = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[curPuzzleId];
		if (t == null)
		{
			return;
		}
		int itemTemplateId = t.cost[curIndex].ItemTemplateId;
		// The item count comes from the bag, not from the slot label.
		Item item = new Item(itemTemplateId, Singleton<Bag>.Instance().GetItemNum(itemTemplateId));

		if (item.Num <= 0)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_PUZZLE_ISLACK");
			return;
		}

		//判断是否短时间内反复操作
		if (!GuildConfig.CheckOperateInterval())
		{
			return;
		}

		// Asks the server for the player's guild info; a false result means the player is not in a
		// guild.
		Singleton<GuildMgr>.Instance().GetSelfInfo(res =>
		{
			if (res)
			{
				//判断是否已上锁
				if (Singleton<GuildMgr>.Instance().SelfGuildInfo.IsPuzzleLocked)
				{
					Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_PUZZLE_ISLOCKED");
					return;
				}

				Utils.SetActive(m_SelectPuzzleView, true);
				m_SelectPuzzleView.GetComponent<UIPuzzleSelectView>().InitView(curPuzzleId, curIndex);
			}
			else
			{
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_ISNOTGUILDMEMBER");
			}
		});
	}

	//点击捐赠拼图碎片
	private void OnDonate(object go)
	{
		// The version switch is checked first, so a closed feature shows its message before any
		// selection checks.
		if (!Singleton<VersionSwitch>.Instance().OpenPuzzleDonate)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("拼图邮寄功能暂未开放");
			return;
		}

		if (curIndex < 0 || curIndex >= 9)
		{
			return;
		}

		PuzzleTemplate t = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[curPuzzleId];
		if (t == null)
		{
			return;
		}

		int itemTID = t.cost[curIndex].ItemTemplateId;
		Item item = new Item(itemTID, Singleton<Bag>.Instance().GetItemNum(itemTID));
		ItemTemplate itemT = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[itemTID];
		Player me = Singleton<GameMgr>.Instance().Self;
		VipTemplate vipT = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[me.VIP];

		List<VipTemplate> vipAll = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.GetTotalDic;
		int minVipLevel = 0;
		// The lowest VIP level shown in the message is the first template in list order with
		// IsDonate set; it stays 0 if none has it.
		foreach (VipTemplate v in vipAll)
		{
			if (v.IsDonate)
			{
				minVipLevel = v.VipLevel;
				break;
			}
		}

		if (!vipT.IsDonate)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_VipLevel", minVipLevel.ToString());
			return;
		}

		// A minimum donate count of zero or less marks the item as not donatable.
		if (itemT.MinDonateNums <= 0)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Not_Donate");
			return;
		}

		if (itemT.MinDonateNums > item.Num)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_MinNums", itemT.MinDonateNums.ToString());
			return;
		}

		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_Donate_View, item);
	}

	//捏点击放入一个拼图
	private void OnPut(object go)
	{
		if (curIndex < 0 || curIndex >= 9)
		{
			return;
		}
		//针对没数量不做反应
		if (curNum <= 0)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("ERROR_PUZZLE_02");
			return;
		}

		PuzzleTemplate puzzleT = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[curPuzzleId];
		if (puzzleT == null)
		{
			return;
		}

		// Copied into locals so the success callback uses the puzzle and slot from the time of the
		// click, even if the selection changes first.
		int puzzleId = curPuzzleId;
		int index = curIndex;
		Singleton<PuzzleMgr>.Instance().PutIntoPanel(puzzleId, index, () => OnNewPut(puzzleId, index));
	}

	private void OnChangeToggle(GameObject go)
	{
		curIndex = -1;
		// The toggle object's name is parsed as the puzzle ID.
		PuzzleMgr.SinglePuzzleData single = Singleton<PuzzleMgr>.Instance().Get(Utils.TryParseInt(go.name));
		single.hasNew = false;
		// SetItemNum, run by OnChangeToggleById just after this, sets the marker again from
		// CheckSinglePuzzleCanBeDown.
		Utils.SetActive(go.transform.Find("new"), single.hasNew);
		OnChangeToggleById(Utils.TryParseInt(go.name));
	}

	//放入拼图成功后的刷新
	private void OnNewPut(int id, int index)
	{
		//当前放图removetop 动画
		mMainTexures[index].depth = 11;
		// Depth 11 lifts the piece above its neighbours while it pops; the tween's finish callback
		// puts it back to 10.
		mMainTexures[index].GetComponent<TweenScale>().Replay();
		MusicMngr.Instance().Play("Sounds/UISound/042_Puzzle_Place");
		curIndex = -1;
		OnChangeToggleById(id);
	}

	//切换拼图类型 右侧显示
	private void OnChangeToggleById(int id)
	{
		curPuzzleId = id;
		PuzzleMgr.SinglePuzzleData single = Singleton<PuzzleMgr>.Instance().Get(id);//放图数据
		PuzzleTemplate puzzleT = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[id];//当前活动详细数据

		mExplain.text = puzzleT.explain;
		mTitle.text = puzzleT.name;
		mAwardTitle.text = string.Format(Localization.Get("TEXT_UIPUZZLE_01"), puzzleT.name);
		for (int i = 0; i < 9; i++)
		{
			ItemTemplate itemT = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[puzzleT.cost[i].ItemTemplateId];
			//拼图图标
			Utils.SetIcon(mMainTexures[i], null, itemT.NetIcon, -1);
			//设置中间拼图界面是否置灰 按照后台数据
			if (single != null && single.data.Count > 0 && single.data[i] == 1)
			{
				mMainTexures[i].color = Color.white;
			}
			else
			{
				mMainTexures[i].color = Define.Gray;
			}

			//右侧选中功能的大碎片texture
			Utils.SetIcon(mSelectTexures[i], null, itemT.NetIcon, -1);
		}

		Utils.SetIcon(mTexture, null, puzzleT.pic, -1);
		Utils.SetIcon(mParticleRenderer, null, puzzleT.pic);

		SetItemNum();

		//创建放入奖励icon
		itemPool.DestoryAll();
		for (int i = 0; i < puzzleT.award.Count; i++)
		{
			UIItemIcon icon = itemPool.Create(i.ToString(), mAwards.transform);
			icon.Set(puzzleT.award[i], true);
		}
		mAwards.Reposition();


		// When the puzzle is complete, the claim button is shown and a sound plays on every
		// refresh of that puzzle.
		bool isDown = Singleton<PuzzleMgr>.Instance().CheckSinglePuzzleIsDown(curPuzzleId);
		//设置是否可以领取
		if (isDown)
		{
			MusicMngr.Instance().Play("Sounds/UISound/043_Puzzle_Collect");
			Utils.SetActive(mGetAwardBtn, true);
		}
		else
		{
			Utils.SetActive(mGetAwardBtn, false);
		}
	}

	/// <summary>
	/// Writes bag counts into the slot labels, tints each slot by count and marks placed pieces
	/// with "alreadyGet". If a slot is selected, it selects it again so curNum and the button
	/// colours follow the new counts.
	/// </summary>
	private void SetItemNum()
	{
		PuzzleTemplate puzzleT = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[curPuzzleId];
		PuzzleMgr.SinglePuzzleData single = Singleton<PuzzleMgr>.Instance().Get(curPuzzleId);
		//碎片信息传递 设置数量
		for (int i = 0; i < 9; i++)
		{
			int itemNum = Singleton<Bag>.Instance().GetItemNum(puzzleT.cost[i].ItemTemplateId);
			mSelectTexures[i].transform.Find("Label").GetComponent<UILabel>().text = itemNum.ToString();
			bool isPuzzle = single != null && single.data.Count > 0 && single.data[i] == 1;
			Utils.SetActive(mSelectTexures[i].transform.Find("alreadyGet"), isPuzzle);
			if (itemNum > 0)
			{
				mSelectTexures[i].color = Color.white;
			}
			else
			{
				mSelectTexures[i].color = Define.Gray;
			}
		}
		//数量变化后刷新总览
		if (curIndex >= 0 && curIndex < 9)
		{
			OnSelectIndex(mSelectTexures[curIndex].gameObject);
		}

		roomTogglePool.ForEach(t =>
		{
			// A toggle's "new" marker shows when CheckSinglePuzzleCanBeDown is true for that
			// toggle's puzzle ID.
			Utils.SetActive(t.transform.Find("new"), Singleton<PuzzleMgr>.Instance().CheckSinglePuzzleCanBeDown(Utils.TryParseInt(t.name)));
		});
	}
}
