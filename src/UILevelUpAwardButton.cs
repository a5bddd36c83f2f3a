/*
 * Drives the next-level gift button. Level and experience notifications refresh its label and
 * cached template, and the button hides once no template exists for the next level. A click opens
 * the level-award view for the next level. OnOpenMyView fills an inline preview grid. m_lastLevel
 * holds the level last previewed, and both paths skip that level.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;

public class UILevelUpAwardButton : MonoBehaviour
{
	private UILabel mButtonName;
	private Transform m_award;

	private UIGrid m_grid;
	private UISprite m_icon;
	public Transform itemIcon;

    LevelTemplate lt;
    /// <summary>
    /// Holds the next level last previewed, or 0 before any preview.
    /// </summary>
    private int m_lastLevel = 0;
	private TweenPosition m_pushTween;

	void Awake () {
		mButtonName = transform.Find("name").GetComponent<UILabel>();
		m_icon = transform.Find("icon").GetComponent<UISprite>();
		m_grid = transform.Find("Award/Grid").GetComponent<UIGrid>();
		m_award = transform.Find("Award");
		m_pushTween = transform.GetComponent<TweenPosition>();
        Utils.OnClick(transform, SwitchUILevelAward, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Change_level, this, OnLevelUp);

		Utils.Register(FrameWork.UIGameMsgType.UINotify_Change_Exp, this, OnExpChange);
	}

    /// <summary>
    /// 打开等级礼包界面
    /// </summary>
    private void SwitchUILevelAward(object obj)
    {
		// The click opens nothing when the argument is null, no template exists for level + 1, or
		// that level was already previewed; at level 5 after a preview, m_lastLevel is 6, so
		// clicks do nothing until the level changes.
		if(obj != null && TemplateMgr<LevelTemplateMgr,LevelTemplate>.Dic.CheckID(Singleton<GameMgr>.Instance().Self.Level + 1) && m_lastLevel != Singleton<GameMgr>.Instance().Self.Level + 1)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILEVELAWARD).GetComponent<UILevelAward>().InitAward(TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic[Singleton<GameMgr>.Instance().Self.Level + 1]);
        }
    }

    void OnLevelUp(object obj)
    {
		// Inactive buttons ignore the notice; OnEnable runs it again when they reappear.
		if(!gameObject.activeInHierarchy)
			return;

		if(TemplateMgr<LevelTemplateMgr,LevelTemplate>.Dic.CheckID(Singleton<GameMgr>.Instance().Self.Level + 1))
		{
			mButtonName.text = string.Format(Localization.Get("TEXT_LEVEL_GIFT1"), Singleton<GameMgr>.Instance().Self.Level + 1);
			// The label names the next level, but lt holds the template for the current level.
			lt = TemplateMgr<LevelTemplateMgr,LevelTemplate>.Dic[Singleton<GameMgr>.Instance().Self.Level];
		}
		else
		{
			gameObject.SetActive(false);
		}
    }

	void OnExpChange(object obj)
	{
		if(!gameObject.activeInHierarchy)
			return;

		// Loads lt only when nothing is cached yet.
		if (lt == null)
            lt = TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic[Singleton<GameMgr>.Instance().Self.Level];
	}

    void OnEnable()
    {
        OnLevelUp(null);
		OnExpChange(null);
    }

	void OnOpenMyView(GameObject bt,bool b)
	{
		m_award.gameObject.SetActive(b);

		// The grid is rebuilt only when opening and the next level differs from the one already
		// shown.
		if(b && TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic.CheckID(Singleton<GameMgr>.Instance().Self.Level + 1) && m_lastLevel != Singleton<GameMgr>.Instance().Self.Level + 1)
		{
			m_lastLevel = Singleton<GameMgr>.Instance().Self.Level + 1;
			Utils.DestoryAllChild(m_grid.transform);
			OnLevelUp(null);
			List<Item> items = TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic[Singleton<GameMgr>.Instance().Self.Level + 1].AwardList;
			items.ForEach(p =>
			{
				// Only items whose IsExist is set get an icon.
				if (p.IsExist)
				{
					Utils.Clone<UIItemIcon>(itemIcon, m_grid.transform).Set(p,true);
				}
			});
			// The grid is laid out on its next update instead of immediately.
			m_grid.repositionNow = true;
		}
	}
}
