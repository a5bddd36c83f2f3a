/*
 * Controls the regular room list screen. Awake caches widgets, subscribes to enter-room results
 * and reads the last room ids saved in PlayerPrefs. Start fills each card from its GameObject
 * name, and each enable replays the tween, registers a back action and positions the scroll view
 * from the last room. Quick start either retries the last quick room through a per-room check or
 * falls back to RoomMgr's quick start.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;
using System;

public class UIRagularRoomListView : MonoBehaviour
{
	/// <summary>
	/// Each item's GameObject name is parsed as its room id and passed to that card's InitView.
	/// </summary>
	public List<UIRagularRoomItem> m_roomCarkListTrans = new List<UIRagularRoomItem>();

	private TweenPosition m_tp;

	private UIScrollView m_sv;

	private Transform m_quickStart;

	private UILabel m_vipPaoValue;

	public int m_lastRoomId;

	public int m_lastQuickRoomId;

	private void Awake()
	{
		m_quickStart = base.transform.Find("Tween/quickStart");
		m_tp = base.transform.Find("Tween").GetComponent<TweenPosition>();
		m_sv = base.transform.Find("Tween/Rooms").GetComponent<UIScrollView>();
        m_vipPaoValue = base.transform.Find("Tween/1013/VipPaoValue").GetComponent<UILabel>();
        UIEventListener.Get(m_quickStart.gameObject).onClick = OnQuickStart;
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Enter_Ragular_Result, this, OnResult);
		RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1050];
		// Shows room 1050's MaxGunValue in units of 10000 with integer division; for example,
		// 1250000 becomes 125.
		m_vipPaoValue.text = $"{roomTemplate.MaxGunValue / 10000}万炮";
		// Both ids are 0 when the key was never saved.
		m_lastRoomId = PlayerPrefs.GetInt("LastEnterRoom");
		m_lastQuickRoomId = PlayerPrefs.GetInt("LastEnterRoomQuick");
	}

	private void Start()
	{
		InitView();
	}

	private void OnEnable()
	{
		m_tp.Replay();
		// Registers this view on the back stack, so pressing back notifies a return to the main
		// view.
		MonoSingleton<BackEventMgr>.Instance().PushStack(transform, delegate
		{
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Back_To_Main);
		});
		MiddleShow();
	}

	private void OnResult(object obj)
	{
		if (!gameObject.activeInHierarchy || obj == null)
		{
			return;
		}
		// The result code is appended to the key, so -2 uses EnterRoomResult-2 in a two-button pop
		// whose callback opens the recharge view, and any other code shows a plain pop.
		string textKey = "EnterRoomResult" + obj;
		if ((int)obj == -2)
		{
			PopObj popObj = new PopObj();
			popObj.Type = PopType.Button2PopView;
			popObj.TextKey = textKey;
			popObj.CallBack = delegate
			{
				Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, 1);
			};
			Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
		}
		else
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop(textKey);
		}
	}

	private void OnDisable()
	{
		m_tp.ResetToBeginning();
	}

	private void MiddleShow()
	{
		// When the last room sits at index 3 or later in Define.RoomListView, the scroll view
		// moves 872 units left and the panel clip offset moves 872 right, keeping content and clip
		// region in step; otherwise it resets.
		if (Define.RoomListView.IndexOf(m_lastRoomId) >= 3)
		{
			m_sv.transform.localPosition = new Vector3(-872f, 0, 0f);
			m_sv.transform.GetComponent<UIPanel>().clipOffset = new Vector3(872f, 0, 0f);
		}
		else
		{
			m_sv.ResetPosition();
		}
	}

	private void InitView()
	{
		foreach (UIRagularRoomItem item in m_roomCarkListTrans)
		{
			item.InitView(Utils.TryParseInt(item.name));
		}
		MiddleShow();
	}

	private void CheckQuickRoom()
	{
		// Rooms 1050, 1060 and 1070 each ask their own manager whether re-entry is possible and
		// fall back to NormalQuick when it is not.
		if (m_lastQuickRoomId == 1050)
		{
			Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist(delegate (bool Exit)
			{
				if (Exit)
				{
					Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom();
				}
				else
				{
					NormalQuick();
				}
			}, -1);
		}
		else if (m_lastQuickRoomId == 1060)
		{
			Singleton<MatchRoomMgr>.Instance().JustCheckRoomStatu(delegate (bool Exit)
			{
				if (Exit)
				{
					MonoSingleton<NetMgr>.Instance().RequestSitdown(1060);
				}
				else
				{
					NormalQuick();
				}
			});
		}
		else if (m_lastQuickRoomId == 1070)
		{
			if (Singleton<RoomMgr>.Instance().CheckRoomLimits(GameType.Nuclear_War, false))
			{
				Singleton<NuclearWarMgr>.Instance().RequestSitdown();
			}
			else
			{
				NormalQuick();
			}
		}
		else
		{
			RoomTemplate roomLimit = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_lastQuickRoomId];
			if (roomLimit == null)
			{
				NormalQuick();
				return;
			}
			// For other ids, the last quick room is requested again only when the callback reports
			// isOverLimit as true; otherwise NormalQuick runs.
			Utils.CheckLimitWithBool(roomLimit.Limit, delegate (bool isOverLimit, string popstring)
			{
				if (!isOverLimit)
				{
					NormalQuick();
				}
				else
				{
					MonoSingleton<NetMgr>.Instance().RequestSitdown(m_lastQuickRoomId);
				}
			}, false);
		}
	}

	private void NormalQuick()
	{
		Player self = Singleton<GameMgr>.Instance().Self;
		UInt64 money = self.Money;
		if (money < 0)
		{
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Enter_Ragular_Result, 1);
			return;
		}
		// RoomMgr chooses the room id first, then QuickStart is called with that id.
		int quickStartRoom = Singleton<RoomMgr>.Instance().GetQuickStartRoom();
		Singleton<RoomMgr>.Instance().QuickStart(quickStartRoom);
	}

	private void OnQuickStart(GameObject button)
	{
		// Only ids listed in Define.QuickEnterRoomList get the re-entry check.
		if (Define.QuickEnterRoomList.IndexOf(m_lastQuickRoomId) != -1)
		{
			CheckQuickRoom();
		}
		else
		{
			NormalQuick();
		}
	}
}
