/*
 * Shows a synchronizing tip while the game reports that fish are being synced: the cash tip in
 * room 1100 and the regular tip elsewhere. Hiding in that room replays the cash sprite's alpha
 * tween, and the tween's finish callback deactivates the panel. Elsewhere the panel is deactivated
 * at once.
 */
using UnityEngine;
using FrameWork;


public class UISynchroningFishView : MonoBehaviour
	{	private Transform regularTipTf;
		private Transform cashTipTf;
		private bool inCashRoom;
		private void Awake()
		{
			regularTipTf = transform.Find("RegularTip");
			cashTipTf = transform.Find("CashTip");
			// The panel starts hidden; OnSynchroning activates it later.
			if(gameObject.activeInHierarchy)
				gameObject.SetActive(false);
			Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Synchroning_Fishs, this, OnSynchroning);
			Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuit);
			if (cashTipTf) {
				cashTipTf.Find("Sprite").GetComponent<TweenAlpha>().AddOnFinished(OnFinishAlpha);
			}
		}

		void OnFinishAlpha()
		{
			gameObject.SetActive(false);
		}

		private void OnQuit(object obj)
		{
			HidePanel();
		}

		public void OnSynchroning(object obj)
		{
			// A null payload is ignored; true shows the tip and false hides it.
			if (obj == null)
				return;
			if (((bool)obj))
			{
				inCashRoom = Singleton<GameMgr>.Instance().RoomId == 1100;
				Utils.SetActive (regularTipTf, !inCashRoom);
				Utils.SetActive (cashTipTf, inCashRoom);
				gameObject.SetActive (true);
			}else{
				HidePanel();
			}
		}

		void HidePanel()
		{
			if(gameObject.activeInHierarchy)
			{
				if(inCashRoom)
					cashTipTf.Find("Sprite").GetComponent<TweenAlpha>().Replay();
				else
					gameObject.SetActive(false);
			}
		}
}
