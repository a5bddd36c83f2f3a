/*
 * Lists the rewards of a level template in a grid, using pooled icons built from a template item.
 * The confirm button destroys the view.
 */
using UnityEngine;

/// <summary>
/// 等级提升礼包
/// </summary>
public class UILevelAward : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnEnsure;

    [NguiBufField(1)]
    private Transform m_tfAwardItem;

    [NguiBufField(2)]
    private UIGrid m_grid;

    [NguiBufField(3)]
    private UILabel m_labLevel;

    private Utils.SimplePool<UISimpleItemIcon> m_AwardPool = null;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_AwardPool = new Utils.SimplePool<UISimpleItemIcon>(m_tfAwardItem);

        Utils.OnClick(m_btnEnsure, delegate(GameObject go){
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UILEVELAWARD);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

	public void InitAward(LevelTemplate lt)
	{
        // The heading shows the player's next level, e.g. level 5 shows 6, whatever template is
        // passed in.
        m_labLevel.text = string.Format(Localization.Get("TEXT_LEVEL_GIFT1"), Singleton<GameMgr>.Instance().Self.Level + 1);
		
        // Clearing the pool first keeps earlier awards from piling up when InitAward runs again.
        m_AwardPool.DestoryAll();
        Utils.ForEach(lt.AwardList.Count, i =>
        {
            // Icons are named by their index and shown at size 90.
            UISimpleItemIcon item = m_AwardPool.Create(i.ToString(), m_grid.transform);
            item.InitView(lt.AwardList[i],90);
        });

        m_grid.Reposition();
	}
}
