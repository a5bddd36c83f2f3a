/*
 * Returns to the main view, on a click or on the back-to-main notification. It tells the main view
 * to tween, asks NetMgr to go back, closes whichever room list is showing and hides itself.
 */
using UnityEngine;

[AddComponentMenu("Game/UITurnBack")]
public class UITurnBack : MonoBehaviour
{
	void Awake()
	{
		Utils.OnClick(transform, OnTurnBack, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_Back_To_Main, this, OnBack);
	}

	void OnBack(object obj)
	{
		// Reactivates the button first so that the notification path works while it is hidden;
		// OnTurnBack then hides it again.
		if (!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
		OnTurnBack(null);
	}

    void OnTurnBack(GameObject button)
    {
		Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Do_MainView_Tweeen, false);

        MonoSingleton<NetMgr>.Instance().RequestBackToMain();

		// Only the first list found shown, checked in this order, is closed.
		if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.AWARDSELECTROOM))
		{
			Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Close_PrizeRoomList, null);
		}
        else if (MonoSingleton<UIMgr>.Instance().IsShow(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST")))
        {
            Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Close_RegularRoomList, null);
        }
		else if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.BOSSSELECTROOM))
        {
            Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Close_BossRoomList, null);
        }

        gameObject.SetActive(false);

    }
}
