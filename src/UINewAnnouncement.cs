/*
 * Shows the announcement window. InitView filters NetMgr's announcement JSON once per component
 * through ResetAnnouceJson, with m_ResetAnnoun marking that this was done. It then builds one
 * title toggle per remaining entry, each keyed and named by the entry's JSON key. Picking a toggle
 * shows that entry's content and title. OnDisable reselects the first entry so the next open
 * starts there.
 */
using UnityEngine;
using SimpleJson;

using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;
using FrameWork;

[AddComponentMenu( "Game/AnnouncementView" )]
public class UINewAnnouncement : UIActionBase 
{
	[NguiBufField(0)] Transform m_tfClose;
	[NguiBufField(1)] UIGrid m_gridTitleGrid;
	[NguiBufField(2)] UIScrollView m_svTitleScrollview;
	[NguiBufField(3)] UILabel m_labContent;
	[NguiBufField(4)] Transform m_titleTogleItem;
	[NguiBufField(5)] UILabel m_labTitle;
    [NguiBufField(6)] UIScrollView m_svContent;

    [SerializeField]
    Transform m_trNoneTip;
	
	Utils.SimplePool<UIBetterToggle> m_TitleTogglePool;

	JsonObject m_annouceJson;

	bool m_ResetAnnoun;

	string m_FirstIndex = string.Empty;

	void Awake()
	{
		NguiBuf.Instance.DeSerilize ( this, gameObject );
        
		m_TitleTogglePool = new Utils.SimplePool<UIBetterToggle> (m_titleTogleItem);

        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		m_ResetAnnoun = false;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// Reselects the first toggle so the next open starts from the first announcement.
		if(m_TitleTogglePool.Dic.ContainsKey(m_FirstIndex))
		{
			m_TitleTogglePool.Dic[m_FirstIndex].state = EN_BETTER_TOGGLE_STATE.SELECT;
			
			OnChangeContent(null);
		}
	}

	void ResetAnnouceJson(Action at)
	{
		m_ResetAnnoun = true;

		// Keys are iterated over this copy while entries are removed from m_annouceJson, which
		// avoids changing the collection being enumerated.
		JsonObject json = new JsonObject();

        m_annouceJson = MonoSingleton<NetMgr>.Instance().AnnouceJson;

        Utils.SetActive(m_trNoneTip, m_annouceJson == null || m_annouceJson.Count == 0);

		if(m_annouceJson != null)
		{
			var enumerator = m_annouceJson.GetEnumerator();
			while(enumerator.MoveNext())
			{
				json.Add(enumerator.Current.Key, enumerator.Current.Value);
			}
		}

		Utils.ForEach(json, (k, v) => {
			var level = Utils.GetInt(Utils.GetJson(json, k), "level", 0);

			var viplevel = Utils.GetInt(Utils.GetJson(json, k), "viplevel", 0);

			var idList =  Utils.GetString(Utils.GetJson(json, k), "channelidList", String.Empty);

			// Entries with no channelidList are kept, skipping the channel, VIP and level checks.
			if(string.IsNullOrEmpty(idList)) return;

			// channelidList is a JSON array stored as a string, so it is parsed a second time.
			var arry = SimpleJson.SimpleJson.DeserializeObject<JsonArray>(idList);

			List<int> _id = new List<int>();

			arry.ForEach( (item) => {
				_id.Add(Utils.TryParseInt(item));
			});

			// An empty array also keeps the entry unchecked.
			if(_id.Count == 0) return;

			if(!_id.Contains(MonoSingleton<SDKManager>.Instance().ChannelID))
			{
				m_annouceJson.Remove(k);
				return;
			}

			// For example, an entry with viplevel 3 is removed for a player at VIP 2.
			if(Singleton<GameMgr>.Instance().Self.VIP < viplevel)
			{
				m_annouceJson.Remove(k);
				return;
			}

			if(Singleton<GameMgr>.Instance().Self.Level < level)
			{
				m_annouceJson.Remove(k);
				return;
			}
		});

		// Runs synchronously after filtering.
		at();
	}

	public void InitViewAnnounce(bool needPop = false)
	{
		// Closes the window when announcements are switched off or none remain; the notice popup
		// appears only in the hall and when needPop is set.
		if(!Singleton<VersionSwitch>.Instance().ShowAnnoucement || m_annouceJson == null || m_annouceJson.Count <= 0)
		{
			if(Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL  && needPop)
			{
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ANNOUNCEMENT_01");
			}

			OnBackEvent(null);
			return;
		}

		m_TitleTogglePool.DestoryAll();
		
		m_FirstIndex = string.Empty;
		
		Utils.ForEach(m_annouceJson, (k, v) => {
			// The first key in enumeration order becomes the default selection.
			if(m_FirstIndex == string.Empty)
				m_FirstIndex = k;
			
			var str = Utils.GetString(Utils.GetJson(m_annouceJson, k), "title", string.Empty);
			
			// Removes bracketed segments without crossing brackets, so "[ff0000]Hi[-]" becomes
			// "Hi".
			str = Regex.Replace(str, @"\[.*?\]", string.Empty);
			
			// The toggle is keyed and named by the entry key, which OnChangeContent reads back as
			// obj.name.
			var toggle = m_TitleTogglePool.Create(k, m_gridTitleGrid.transform, Vector3.zero, k.ToString());
			
			toggle.transform.Find("Label").GetComponent<UILabel>().text = str;
			
			toggle.transform.Find("Sprite/Label").GetComponent<UILabel>().text = str;
			
			Utils.OnClick(toggle.transform, OnChangeContent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		});

		m_gridTitleGrid.Reposition();
		m_svTitleScrollview.ResetPosition();
		
		m_gridTitleGrid.GetComponent<UIBetterToggleGroup>().RefreshToggle();
		
		if(m_TitleTogglePool.Dic.ContainsKey(m_FirstIndex))
		{
			m_TitleTogglePool.Dic[m_FirstIndex].state = EN_BETTER_TOGGLE_STATE.SELECT;
			OnChangeContent(null);
		}
	}

	public void InitView(bool needPop = false)
	{
		if(m_ResetAnnoun)
		{
			InitViewAnnounce(needPop);
		}
		else
		{
			ResetAnnouceJson(()=>{
				InitViewAnnounce(needPop);
			});
		}
	}

	void OnChangeContent(GameObject obj = null)
	{
        m_svContent.ResetPosition();

		string str;

		// A null object means the first entry.
		if(obj == null)
		{
			str = m_FirstIndex;
		}
		else
		{
			str = obj.name;
		}

		m_labContent.text = Utils.GetString(Utils.GetJson(m_annouceJson, str), "content", String.Empty);

		m_labTitle.text = Utils.GetString(Utils.GetJson(m_annouceJson, str), "title", String.Empty);
	}
}
