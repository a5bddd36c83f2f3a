/*
 * Customer-support chat pop-up for the GM channel. Awake binds the fields through NguiBuf, wires
 * close and commit, creates one item pool for the player's messages and one for others, and
 * listens for pushed chat messages. Each enable runs Check, which either switches GM type and
 * closes, or requests channel data with InitMsgList as the callback. InitMsgList rebuilds the grid
 * from the full list; each pushed message adds one item. Sending is rate-limited through
 * m_sendTime, and a uid-keyed PlayerPrefs entry stores the message count seen.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UIUserFeedback : UIPopView
{
	/// <summary>
	/// These fields are filled by NguiBuf.DeSerilize in Awake, before any other method uses them.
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
	private Transform m_tfCommit;

	[NguiBufField(new int[]
	{
		2
	})]
	private UIInput m_iptContent;

	[NguiBufField(new int[]
	{
		3
	})]
	private UILabel m_labTotalChar;

	[NguiBufField(new int[]
	{
		4
	})]
	private Transform m_tfOtherPlayerMsg;

	[NguiBufField(new int[]
	{
		5
	})]
	private Transform m_tfPlayerMsg;

	[NguiBufField(new int[]
	{
		6
	})]
	private UIGrid m_grid;

	[NguiBufField(new int[]
	{
		7
	})]
	private UIScrollView m_scroll;

	/// <summary>
	/// Starts at -1 so the first Update while the input is focused always writes the counter.
	/// </summary>
	private int m_iCharCount = -1;

	private ChatChanel m_curChanel = ChatChanel.GM;

	private List<ChatMsgData> m_list;

	private Utils.SimplePool<UISuerFeedBackitem> m_player;

	private Utils.SimplePool<UISuerFeedBackitem> m_other;

	/// <summary>
	/// -1 means no cooldown; otherwise it holds Time.time of the last send.
	/// </summary>
	private float m_sendTime = -1f;

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(this.m_tfClose, new UIEventListener.VoidDelegate(this.OnClose), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_tfCommit, new UIEventListener.VoidDelegate(this.OnCommit), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		this.m_sendTime = -1f;
		this.m_player = new Utils.SimplePool<UISuerFeedBackitem>(this.m_tfPlayerMsg);
		this.m_other = new Utils.SimplePool<UISuerFeedBackitem>(this.m_tfOtherPlayerMsg);
		Utils.Register(UIGameMsgType.UINotify_Chat_OnMsgPushed, this, new NotifyCallBack(this.OnMsgPushed));
	}

	/// <summary>
	/// Messages from other channels are ignored. A null m_list means InitMsgList has not run yet,
	/// so the message is dropped and an error pop-up is shown.
	/// </summary>
	private void OnMsgPushed(object obj)
	{
		ChatMsgData chatMsgData = (ChatMsgData)obj;
		if (chatMsgData.Chanel != this.m_curChanel)
		{
			return;
		}
		if (this.m_list == null)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("客服反馈系统异常，请稍后再试", new string[0]);
			return;
		}
		if (chatMsgData.IsSelf)
		{
			PlayerPrefs.SetInt(string.Format("KeFu{0}", Singleton<GameMgr>.Instance().Self.Uid), this.m_list.Count);
			UISuerFeedBackitem item = this.m_player.Create(chatMsgData.Index.ToString(), this.m_grid.transform, Vector3.zero, chatMsgData.Index.ToString());
			item.InitItem(chatMsgData);
		}
		else
		{
			// Another player's message counts as seen only while this pop-up is active.
			if (base.gameObject.activeSelf)
			{
				PlayerPrefs.SetInt(string.Format("KeFu{0}", Singleton<GameMgr>.Instance().Self.Uid), this.m_list.Count);
			}
			UISuerFeedBackitem item2 = this.m_other.Create(chatMsgData.Index.ToString(), this.m_grid.transform, Vector3.zero, chatMsgData.Index.ToString());
			item2.InitItem(chatMsgData);
			if (this.m_scroll.transform.parent.gameObject.activeSelf)
			{
				AnnounceNewList.LookMsg();
			}
		}
		// Repositions without animation, then drags to the end so the newest message is visible.
		this.m_grid.animateSmoothly = false;
		this.m_grid.Reposition();
		this.m_scroll.ResetPosition();
		this.m_scroll.SetDragAmount(1f, 1f, false);
	}

	private void OnClose(GameObject go)
	{
		// The input is cleared before hiding, so a reopened pop-up starts empty.
		this.m_iptContent.value = string.Empty;
		base.gameObject.SetActive(false);
	}

	protected override void OnEnable()
	{
		this.m_labTotalChar.text = Localization.Get("TEXT_UISET_BUG_WORD", new object[]
		{
			0
		});
		base.OnEnable();
		this.Check();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Sets the flag so the next open runs the full checks in Check.
		MonoSingleton<UIPopSeriesMgr>.Instance().IsCheckGMType = true;
	}

	private void Check()
	{
		// With the flag set, a missing Self, or a VIP above CallQQVipLimit while that limit is on,
		// sends a GM-type switch and closes instead of loading messages.
		if (MonoSingleton<UIPopSeriesMgr>.Instance().IsCheckGMType)
		{
			if (Singleton<GameMgr>.Instance().Self == null)
			{
				Utils.Notify(UIGameMsgType.UINotify_Switch_GMType, true);
				this.OnClose(base.gameObject);
				return;
			}
			if (Singleton<VersionSwitch>.Instance().OpenCallQQVipLimit && Singleton<GameMgr>.Instance().Self.VIP > Singleton<VersionSwitch>.Instance().CallQQVipLimit)
			{
				Utils.Notify(UIGameMsgType.UINotify_Switch_GMType, true);
				this.OnClose(base.gameObject);
				return;
			}
			Singleton<ChatMgr>.Instance().RequestData(this.m_curChanel, new Action(this.InitMsgList));
		}
		else
		{
			Singleton<ChatMgr>.Instance().RequestData(this.m_curChanel, new Action(this.InitMsgList));
		}
	}

	/// <summary>
	/// Unity stops coroutines when the object is deactivated, so a reopen has to re-derive the
	/// cooldown. For example, with a CD of 10 and a send at 100, a reopen at 104 waits 6 s, while a
	/// reopen at 112 clears m_sendTime.
	/// </summary>
	private void CheckCD()
	{
		if (this.m_sendTime >= 0f)
		{
			float num = UnityEngine.Time.time - this.m_sendTime;
			if (num >= Singleton<ChatMgr>.Instance().GetCD(this.m_curChanel))
			{
				this.m_sendTime = -1f;
			}
			else
			{
				base.StartCoroutine(this.SendCD(Singleton<ChatMgr>.Instance().GetCD(this.m_curChanel) - num));
			}
		}
	}

	private void InitMsgList()
	{
		this.CheckCD();
		// Pooled items are destroyed first, so repeated opens do not duplicate messages.
		this.m_player.DestoryAll();
		this.m_other.DestoryAll();
		this.m_list = Singleton<ChatMgr>.Instance().GetChatMsgDatas(this.m_curChanel);
		PlayerPrefs.SetInt(string.Format("KeFu{0}", Singleton<GameMgr>.Instance().Self.Uid), this.m_list.Count);
		using (List<ChatMsgData>.Enumerator enumerator = this.m_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ChatMsgData chatMsgData = enumerator.Current;
				if (chatMsgData.IsSelf)
				{
					UISuerFeedBackitem item = this.m_player.Create(chatMsgData.Index.ToString(), this.m_grid.transform, Vector3.zero, chatMsgData.Index.ToString());
					item.InitItem(chatMsgData);
				}
				else
				{
					UISuerFeedBackitem item2 = this.m_other.Create(chatMsgData.Index.ToString(), this.m_grid.transform, Vector3.zero, chatMsgData.Index.ToString());
					item2.InitItem(chatMsgData);
				}
			}
		}
		this.m_grid.animateSmoothly = false;
		this.m_grid.Reposition();
		this.m_scroll.ResetPosition();
		this.m_scroll.SetDragAmount(1f, 1f, false);
		if (this.m_scroll.transform.parent.gameObject.activeSelf)
		{
			AnnounceNewList.LookMsg();
		}
	}

	private void OnCommit(GameObject go)
	{
		if (Singleton<GameMgr>.Instance().Self == null)
		{
			Debug.Log("gameStatus:" + MonoSingleton<Main>.Instance().GameStatus);
			PopObj popObj = new PopObj();
			popObj.Type = PopType.Button1PopView;
			popObj.TextKey = "尊敬的玩家，请联系我们的客服QQ：" + Singleton<VersionSwitch>.Instance().CallQQCode;
			Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
			return;
		}
		if (this.m_iptContent.value == string.Empty)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("CommitBugTip-1", new string[0]);
			return;
		}
		if (Singleton<SensitiveWordMgr>.Instance().CheckString(this.m_iptContent.value))
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_KEYWORDS", new string[0]);
			this.m_iptContent.value = string.Empty;
			return;
		}
		// The cooldown check comes after the content checks, so empty or blocked text never starts
		// a cooldown.
		if (this.m_sendTime >= 0f)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CHAT_TIME_LIMIT", new string[]
			{
				Singleton<ChatMgr>.Instance().GetCD(this.m_curChanel).ToString()
			});
			return;
		}
		Singleton<ChatMgr>.Instance().SendMsg(this.m_curChanel, this.m_iptContent.value, new Action<object>(this.OnCimmitBack));
		// The cooldown starts as soon as the message is sent, not in the reply, so it also applies
		// to a send that later fails.
		this.m_sendTime = UnityEngine.Time.time;
		base.StartCoroutine(this.SendCD(Singleton<ChatMgr>.Instance().GetCD(this.m_curChanel)));
	}

	private void OnCimmitBack(object res)
	{
		// Only result 0 clears the input; any other result keeps the text so it can be sent again.
		if ((int)res == 0)
		{
			this.m_iptContent.value = string.Empty;
		}
	}

	private IEnumerator SendCD(float time)
	{
		yield return new WaitForSeconds(time);
		this.m_sendTime = -1f;
		yield break;
	}

	private void Update()
	{
		// The counter updates only while the input is focused, and only when the length has
		// changed since the last write.
		if (!this.m_iptContent.isSelected)
		{
			return;
		}
		if (this.m_iptContent.value.Length != this.m_iCharCount)
		{
			this.m_labTotalChar.text = string.Format(Localization.Get("TEXT_UISET_BUG_WORD"), this.m_iptContent.value.Length);
			this.m_iCharCount = this.m_iptContent.value.Length;
		}
	}
}
