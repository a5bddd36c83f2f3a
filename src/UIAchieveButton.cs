/*
 * Drives one achievement tile: Awake caches the background, icon and name widgets, wires the click
 * to OnDetail and subscribes to single-achievement change messages. The tile runs in one of two
 * modes. JustShow paints a static preview and blocks clicks and refreshes through isJustShow.
 * initView stores the template id and optional callback, then calls freshView to gray or light the
 * tile from AchieveMgr's record. Stars are rebuilt by addStar whenever a template is shown, and
 * the colour passes then tint every pooled star.
 */
using System;
using UnityEngine;

public class UIAchieveButton : MonoBehaviour
{
    private Transform m_cancel;
    private UISprite m_iconBgSprite;
    private UISprite m_iconSprite;
    private UILabel m_name;
    /// <summary>
    /// Holds -1 until initView runs; freshView, OnDetail and the change filter all key off this id.
    /// </summary>
    private int m_templateId = -1;
    private Utils.SimplePool<UISprite> m_starPool;
    public Transform m_starPrefab;
    /// <summary>
    /// Optional callback from initView, run after the detail popup opens.
    /// </summary>
    private Action action;
    /// <summary>
    /// Set by JustShow and cleared by initView and freshView; while true, clicks and change
    /// messages are ignored.
    /// </summary>
    private bool isJustShow = false;
    /// <summary>
    /// Parent transform that addStar spawns the stars under.
    /// </summary>
    public Transform Morexing;

    void Awake()
    {
        m_starPool = new Utils.SimplePool<UISprite>(m_starPrefab);

        m_iconBgSprite = transform.Find("layer1").GetComponent<UISprite>();
        m_iconSprite = transform.Find("layer2").GetComponent<UISprite>();
        m_name = transform.Find("name").GetComponent<UILabel>();
        UIEventListener.Get(gameObject).onClick = OnDetail;

        Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_SingleAchieveDataChanged, this, singleAchieveDataChanged);
    }

    public void JustShow(int id = -1)
    {
        // The flag is set before the lookup, so even the "no achievement" path below stays
        // click-inert.
        isJustShow = true; 
        AchieveTemplate actTemp = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];
        if (actTemp == null)
        {
            // Only the label changes here; the icon and stars keep whatever they showed before.
            m_name.text = "TEXT_NO_ACHIEVEMENT";
            return;
        }
        m_iconBgSprite.color = Color.white;
        m_iconSprite.color = Color.white;
        // Preview mode always uses a yellow, opaque name, whether or not the player owns the
        // achievement.
        m_name.color = NGUIMath.HexToColor(0xffff00ff);
        m_name.text = actTemp.Name;
        m_iconSprite.color = Color.white;
        m_iconSprite.spriteName = actTemp.iconName;
        addStar(actTemp.Level);
        // Runs after addStar so the freshly created stars are the ones tinted.
        m_starPool.ForEach(i =>
        {
            i.color = Color.white;
        });
    }

    public void initView(int id, Action _action = null)
    {
        isJustShow = false;
        m_templateId = id;
        action = _action;
        AchieveTemplate actTemp = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];

        // Icon, name and stars are set here; their colours are left to freshView.
        m_name.text = actTemp.Name;

        m_iconSprite.spriteName = actTemp.iconName;
        addStar(actTemp.Level);

        freshView();
    }

    public void freshView()
    {
        isJustShow = false;
        // The tile is lit only when AchieveMgr holds a record for the id and that record's
        // isTipped is true; any other case falls to the gray branch.
        if (Singleton<AchieveMgr>.Instance().Check(m_templateId) && Singleton<AchieveMgr>.Instance().Get(m_templateId).isTipped)
        {
            m_iconBgSprite.color = Color.white;
            m_iconSprite.color = Color.white;
            m_name.color = Color.white;
            m_starPool.ForEach(i =>
            {
                i.color = Color.white;
            });
        }
        else
        {
            // Only the background and stars are grayed; the icon and name keep their current
            // colours.
            m_iconBgSprite.color = Color.gray;
            m_starPool.ForEach(i =>
            {
                i.color = Color.gray;
            });
        }
    }

    void addStar(int level)
    {
        // Clears the previous stars first, so calling this again replaces them; level 0 leaves
        // none.
        m_starPool.DestoryAll();

        float x = 0;
        float y = 0;
        float r0 = 60;
        float x0 = 0;
        float y0 = 0;
        //计算起始弧度，偶数和奇数不同计算方法
        float rad = Mathf.PI * 2 / 10;

        float tmpRad = 0;
        float dis = 0;
        for (int i = 0; i < level; i++)
        {
            // Centres the arc on the vertical: level 3 gives dis = -1, 0, 1 (angles -36°, 0°,
            // 36°); level 2 gives dis = -0.5, 0.5 (±18°). level / 2 is already integer division.
            dis = i - (level % 2 == 0 ? Mathf.FloorToInt(level / 2) - 0.5f : Mathf.FloorToInt(level / 2));
            tmpRad = dis * rad;
            x = x0 + r0 * Mathf.Sin(tmpRad);
            // Sin feeds x and cos feeds y, so angle 0 is the top. Level 3 puts stars at about
            // (-35.3, 48.5), (0, 60) and (35.3, 48.5).
            y = y0 + r0 * Mathf.Cos(tmpRad);
            m_starPool.Create(i.ToString(), Morexing, new Vector3(x, y, 0), null);
        }
    }

    void OnDetail(GameObject button)
    {
        if (isJustShow == false) {
            // Looks two levels up for a sibling "Pops/achieveDetail" node, so the tile must sit at
            // that depth under the view that owns the popup.
            Transform achDetail = transform.parent.parent.Find("Pops/achieveDetail");
            achDetail.gameObject.SetActive(true);
            achDetail.GetComponent<SingleAchieveDetailView>().initView(m_templateId);
            if (action != null)
                action();
        }
    }

    void singleAchieveDataChanged(object obj)
    {
        // Returns early only when the tile is inactive and the message's id is not its own; any
        // other case, including an inactive tile matching the id, goes on. The payload must be a
        // boxed int.
        if (!gameObject.activeSelf && ((int)obj != m_templateId)) return;
        if (isJustShow) return;
        freshView();
    }
}
