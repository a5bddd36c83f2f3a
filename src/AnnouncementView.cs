/*
 * Builds a scrollable announcement list from the JSON that NetMgr holds, or closes at once when
 * announcements are switched off or none exist. OnEnable runs that check before Start. Start then
 * lays out a title label and a content label for each entry under the Scroll child, stacking them
 * downward with m_height as the running offset.
 */
using FrameWork;
using UnityEngine;

[AddComponentMenu("Game/AnnouncementView")]
public class AnnouncementView : UIActionBase
{
	private Transform m_contentList;
	public Transform m_contentTitlePrefab;
	public Transform m_contentContentPrefab;
	/// <summary>
	/// Running vertical offset, zero or below, added to the base y of 200 for the next label;
	/// showContent resets it to zero before layout.
	/// </summary>
	private float m_height = 10f;
	private Player m_player = Singleton<GameMgr>.Instance().Self;

	private void Awake()
	{
		m_contentList = transform.Find("Scroll");
		Utils.OnClick(transform.Find("SureBtn"), new UIEventListener.VoidDelegate(OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(transform.Find("CloseBtn"), new UIEventListener.VoidDelegate(OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	private void Start()
	{
		showContent();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		SimpleJson.JsonObject announceJson = MonoSingleton<NetMgr>.Instance().AnnouceJson;
		if (!Singleton<VersionSwitch>.Instance().ShowAnnoucement || announceJson == null || announceJson.Count <= 0)
		{
			if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL)
			{
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ANNOUNCEMENT_01", new string[0]);
			}
			OnBackEvent(null);
		}
	}

	private void showContent()
	{
		m_height = 0f;
		SimpleJson.JsonObject announceJson = MonoSingleton<NetMgr>.Instance().AnnouceJson;
		// Entries are read by the keys "0", "1" and so on, one for each counted item.
		for (int i = 0; i < announceJson.Count; i++)
		{
			addContent(Utils.GetJson(announceJson, i.ToString()), i);
		}
	}

	private void addContent(SimpleJson.JsonObject subJson, int index)
	{
		UILabel title = Utils.Clone<UILabel>(m_contentTitlePrefab, m_contentList, new Vector3(0f, 200f + m_height, 0f));
		title.text = Utils.GetString(subJson, "title", string.Empty);
		// With a 30-unit title, m_height drops to -51, so the content label lands at y 149,
		// leaving a 21-unit gap below the title.
		m_height -= title.localSize.y + 21f;
		UILabel content = Utils.Clone<UILabel>(m_contentContentPrefab, m_contentList, new Vector3(-400f, 200f + m_height, 0f));
		content.text = Utils.GetString(subJson, "content", string.Empty);
		m_height -= content.localSize.y + 21f;
	}
}
