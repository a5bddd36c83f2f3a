/*
 * Builds the achievement popup as a grid of pooled item views, five per row. Ordinary achievements
 * come first, then the time-limited ones under a shared header row. Every time the popup is
 * enabled, the whole list is rebuilt from the achievement templates. A registered message handler
 * spawns a new-achievement animation over the item whose object name matches the id in the
 * message. Closing the popup hides the detail panel, and disabling it broadcasts an info-change
 * notification.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchieveView : UIPopView
{
	public Transform m_achievePrefab;
	public Transform m_timeLimitPrefab;
	public Transform m_newAchieveAniPrefab;

	/// <summary>
	/// Holds the y position of the row being placed. UpdateAchieveList sets it and initAchieveItem
	/// reads it, so it must be set before each item is created.
	/// </summary>
	private float m_height;
	private Transform m_scroll;
	private Transform m_achieveDetail;
	private GameMgr _gameMgr = Singleton<GameMgr>.Instance();
	private FrameWork.Player m_player = Singleton<GameMgr>.Instance().Self;

	private Utils.SimplePool<SingleAchieveView> mPool;

	private void Awake()
	{
		mPool = new Utils.SimplePool<SingleAchieveView>(m_achievePrefab);

		Utils.OnClick(transform.Find("backBtn"), OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		m_scroll = transform.Find("ScrollView");
		m_achieveDetail = transform.Find("Pops/achieveDetail");

		_gameMgr.Register(UIGameMsgType.UINotify_PlayNewAchieve, this, playNewAchieve);
	}
	private Transform gang;
	private Transform newAchieveAni;

	protected override void OnEnable()
	{
		base.OnEnable();
		if (newAchieveAni)
			newAchieveAni.SetActive(false);
		UpdateAchieveList();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		_gameMgr.Notify(UIGameMsgType.UINotify_Change_Info, null);
	}

	protected override void OnBackEvent(object obj)
	{
		m_achieveDetail.gameObject.SetActive(false);
		base.OnBackEvent(obj);
	}

	void UpdateAchieveList()
	{
		// Returns the previous items to the pool first, so that reopening the popup does not stack
		// duplicate items.
		mPool.DestoryAll();
		List<AchieveTemplate> templeteArr = new List<AchieveTemplate>();
		List<AchieveTemplate> timeLimitTempleteArr = new List<AchieveTemplate>();
		foreach (AchieveTemplate template in TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic.GetTotalDic)
		{
			if (template.IsTimeLimit)
			{
				timeLimitTempleteArr.Add(template);
			}
			else
			{
				templeteArr.Add(template);
			}
		}
		int count = 0;
		// Relies on AchieveTemplate's own comparison for the display order of ordinary
		// achievements.
		templeteArr.Sort();
		foreach (AchieveTemplate templete in templeteArr)
		{
			// Only templates that pass the group check are placed. count advances only for those,
			// so skipped templates leave no gaps in the grid.
			if (Singleton<AchieveMgr>.Instance().CheckTempleteGroup(templete))
			{
				// Integer division gives the row: counts 0–4 sit at y 200, counts 5–9 at 10, and
				// count 10 at -180.
				m_height = 200 - 190 * (count / 5);
				initAchieveItem(count, templete.TemplateId);
				count++;
			}
		}

		// Puts the header 90 below the last ordinary row. If no ordinary item was placed, m_height
		// keeps its earlier value (0 on the first build).
		m_height -= 90;
		// The header is instantiated once and reused across rebuilds. Later rebuilds only move it.
		if (gang == null)
		{
			gang = UnityEngine.Object.Instantiate(m_timeLimitPrefab, Vector3.zero, Quaternion.identity) as Transform;
			gang.parent = m_scroll;
			gang.localScale = Vector3.one;
		}
		gang.localPosition = new Vector3(0, m_height);

		count = 0;
		foreach (AchieveTemplate timeTemplete in timeLimitTempleteArr)
		{
			// Time-limited rows start 140 below the header, and count restarts at zero. With the
			// header at -100, items 0–4 land at -240 and items 5–9 at -430.
			m_height = gang.localPosition.y - 140 - 190 * (count / 5);
			initAchieveItem(count, timeTemplete.TemplateId);
			count++;
		}
	}

	void initAchieveItem(int index, int templateId)
	{
		// x = -400 + 200 * (index % 5), giving columns at -400, -200, 0, 200 and 400. Naming the
		// item after the template id lets playNewAchieve find it later. The callback hides the
		// current animation.
		mPool.Create(templateId.ToString(), m_scroll,
						new Vector3(-400 + 200 * (index % 5), m_height, 0), templateId.ToString())
			.initView(templateId, () =>
			{
				if (newAchieveAni)
					newAchieveAni.SetActive(false);
			});
	}

	void playNewAchieve(object obj)
	{
		// The payload must be a boxed int template id. The item is looked up by that id's string
		// form.
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		if (m_scroll.Find(obj.ToString()) == null)
		{
			return;
		}
		if (TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[((int)obj)] == null)
		{
			return;
		}
		// Each message creates a new animation instance, which is placed at the scroll origin. It
		// is then handed the item's local position as its target.
		newAchieveAni = UnityEngine.Object.Instantiate(m_newAchieveAniPrefab, Vector3.zero, Quaternion.identity) as Transform;
		newAchieveAni.parent = m_scroll;
		newAchieveAni.localScale = Vector3.one;
		newAchieveAni.localPosition = new Vector3(0f, 0f);
		newAchieveAni.GetComponent<UINewAchieveAnimation>().initAnimation((int)obj, m_scroll.Find(obj.ToString()).localPosition);

	}
}
