/*
 * Drives one room card in the regular room list. InitView looks up the RoomTemplate for an id,
 * fills the labels and stores the id. A later click on the card uses that stored id to run the
 * template's Limit check and request a seat.
 */
using UnityEngine;
using FrameWork;

public class UIRagularRoomItem : MonoBehaviour
{
	private Transform m_transform;

	private UITexture m_icon;

	private UILabel m_name;

	private UILabel m_gunValue;

	private UILabel m_limitRange;

	private UILabel m_desc;

	private int m_roomId;

	private int m_minGold;

	private void Awake()
	{
		m_transform = base.transform;
		m_name = m_transform.Find("RoomInfo/RoomName").GetComponent<UILabel>();
		m_gunValue = m_transform.Find("RoomInfo/topGun").GetComponent<UILabel>();
		m_limitRange = m_transform.Find("RoomInfo/limitRange").GetComponent<UILabel>();
		m_icon = m_transform.Find("Icon").GetComponent<UITexture>();
		m_desc = m_transform.Find("RoomInfo/desc").GetComponent<UILabel>();
		UIEventListener.Get(base.gameObject).onClick = OnEnterRoom;
	}

	private void OnEnterRoom(GameObject room)
	{
		// Uses the id stored by InitView, so a click only targets the room the card was last set
		// up for.
		RoomTemplate roomTemplt = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_roomId];
		if (roomTemplt == null)
		{
			return;
		}
		// Tracking, the select sound and the sit-down request all run inside the callback handed
		// to CheckLimit, not directly on click.
		Utils.CheckLimit(roomTemplt.Limit, delegate
		{
			MonoSingleton<TalkingDataCommonApi>.Instance().PlayerRegularRoomEvents(m_roomId);
			MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM, false);
			// Room 1070 sits down through NuclearWarMgr; every other id goes through NetMgr's
			// generic sitdown with the id.
			if (m_roomId == 1070)
			{
				Singleton<NuclearWarMgr>.Instance().RequestSitdown();
			}
			else
			{
				MonoSingleton<NetMgr>.Instance().RequestSitdown(m_roomId);
			}
		}, true);
	}

	public void InitView(int roomId)
	{
		RoomTemplate roomLimit = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[roomId];
		if (roomLimit == null)
		{
			return;
		}
		// The id is stored only after the template lookup passes the null check, so a failed
		// lookup leaves the previous id in place.
		m_roomId = roomId;
		m_name.text = roomLimit.Name;
		m_gunValue.text = string.Format(Localization.Get("TEXT_REGULARROOMLIST_LABEL"), roomLimit.MaxGunValue.ToString());
		m_desc.text = roomLimit.Desc;
		// For room 1070 the card's visibility follows the ShowNuclearWar switch. Its limit label
		// shows MinGunValue with the same format as the gun label instead of a gold amount.
		if (m_roomId == 1070)
		{
			Utils.SetActive(base.transform, Singleton<VersionSwitch>.Instance().ShowNuclearWar);
			m_limitRange.text = string.Format(Localization.Get("TEXT_REGULARROOMLIST_LABEL"), roomLimit.MinGunValue.ToString());
			return;
		}
		Utils.SetActive(base.transform, true);
		// Other rooms are always shown, and the minimum gold is read from the Limit data under key
		// "1004" and formatted for the limit label.
		m_minGold = Utils.GetInt(roomLimit.Limit, "1004");
		m_limitRange.text = Utils.FormartGoldNum(m_minGold);
	}
}
