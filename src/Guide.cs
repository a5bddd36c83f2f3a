/*
 * Keeps a list of guide targets and, on a repeating timer, fires the callback of one randomly
 * chosen target that still exists, still has a callback and is active in the hierarchy.
 * AddGuideObject fills the list. StartPopGuide, which Awake also hooks to the regular-room open
 * notification, schedules InvokeGuide. StopPopGuide cancels the timer and destroys the guide arrow
 * UI. A fired entry is removed from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class Guide : MonoSingleton<Guide>
{
	/// <summary>
	/// Entries stay here until they are fired; ones whose target is gone or inactive are kept but
	/// skipped.
	/// </summary>
	private List<NotifyObject> m_action = new List<NotifyObject>();

	public void AddGuideObject(NotifyObject go)
	{
		// Duplicates are matched by Instance with ==, so a second entry for the same target is
		// ignored even if its callback differs.
		for (int i = 0; i < m_action.Count; i++)
		{
			if (go.Instance == m_action[i].Instance)
			{
				return;
			}
		}

		m_action.Add(go);
	}

	private void InvokeGuide()
	{
		// Stores list positions, so the chosen entry can later be removed by index.
		List<int> activeIdList = new List<int>();
		for (int i = 0; i <m_action.Count; i++)
        {
			if (m_action[i].Instance != null)
            {
				if (m_action[i].CallBack != null)
                {
					// Instance is cast to GameObject, so it must hold a GameObject whenever it is
					// non-null.
					if (((GameObject)m_action[i].Instance).activeInHierarchy == true)
                    {
						activeIdList.Add(i);
                    }
                }
            }
				
		}

		if (activeIdList.Count <= 0)
			return;

		// The int overload of Random.Range excludes its maximum, so with three eligible entries
		// index is 0, 1 or 2.
		int index = Random.Range (0, activeIdList.Count);
		NotifyObject go = m_action[activeIdList[index]];
		// The callback receives itself as its argument; clearing it and removing the entry keeps
		// it from firing again.
		go.CallBack (go.CallBack);
		go.CallBack = null;
		m_action.RemoveAt (activeIdList[index]);
	}

	void Awake()
	{
		if(MonoSingleton<Guide>._instance == null)
		{
			MonoSingleton<Guide>._instance = this;
		}

		Utils.Register(UIGameMsgType.UINotify_Open_RegularRoom,this,StartPopGuide);
	}

	public void StopPopGuide()
	{
		MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIGUIDEARROW);
		if (IsInvoking("InvokeGuide"))
			CancelInvoke("InvokeGuide");
    }

	public void StartPopGuide(object obj = null)
	{
        // Cancelling first keeps repeated calls from stacking several schedules.
        if (IsInvoking("InvokeGuide"))
            CancelInvoke("InvokeGuide");

        // The first run comes after 1 second, then one every 10 seconds until StopPopGuide.
        InvokeRepeating("InvokeGuide", 1f, 10f);
	}

	void ShowGuide(object obj)
	{
		if (Define.LAUGUAGEFILE != "Language_zh")
			return;

		// A null argument counts as false; any other value must be a bool or the cast throws.
		bool bOpen = obj == null ? false : (bool)obj;
		if(bOpen)
		{
			if (!Singleton<GameMgr>.Instance().IsPlaying)
				return;
			if (!Singleton<GameMgr>.Instance().IsInRegularRooms)
				return;

			// Only levels 6 and 7 get a popup; its callback quits the room with the prize-room or
			// boss-room game type.
			switch(Singleton<GameMgr>.Instance().Self.Level)
			{
			case 6:
				Singleton<UIPopsMgr>.Instance().CreateRoomUnlockPop(new PopObj()
				{
					Type = FrameWork.PopType.Button2PopView,
					TextKey = "REMIND_GUIDE001",
					okKey = "REMIND_BUTTON002",
					cancelKey = "REMIND_BUTTON001",
					TitleKey = "REMIND_TITLE001",
					CallBack = (o) =>
					{
						Singleton<GameMgr>.Instance().QuitRoom(GameType.Prize_Room);
					}
				});
			break;
			case 7:
				Singleton<UIPopsMgr>.Instance().CreateRoomUnlockPop(new PopObj()
				{
					Type = FrameWork.PopType.Button2PopView,
					TextKey = "REMIND_GUIDE003",
					okKey = "REMIND_BUTTON002",
					cancelKey = "REMIND_BUTTON001",
					TitleKey = "REMIND_TITLE003",
					CallBack = (o) =>
					{
						Singleton<GameMgr>.Instance().QuitRoom(GameType.Boss_room);
					}
				});
			break;
			}
		}
	}
}
