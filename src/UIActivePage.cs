/*
 * Runs the activity hub popup. On enable it clears the title toggles and requests the activity
 * list. Each activity whose first four id characters name a child "page_XXXX" under m_tfContent
 * gets a toggle keyed by its full id, and that tag is mapped to the page. The first matching
 * activity is selected, and its page's UIActiveBase.InitView receives the full id. Toggle clicks
 * switch pages through OnChangeContent. The back and rule buttons act on the current selection's
 * page, and RefreshNew updates the "new" markers when UINotify_Refresh_ActiveNew arrives.
 */
using UnityEngine;
using FrameWork;
using System.Collections.Generic;

public class UIActivePage : UIPopView
{
    [SerializeField]
    private Transform m_tfCacel;
    [SerializeField]
    private Transform m_ruleBtn;
	[SerializeField]
	private UIGrid m_gridTitleGrid;
    [SerializeField]
    private UIScrollView m_svTitleScrollview;
	[SerializeField]
	private Transform m_titleTogleItem;
    [SerializeField]
    private Transform m_tfContent;
    private Utils.SimplePool<UIBetterToggle> m_TitleTogglePool;

    /// <summary>
    /// The key is the four-character tag: id 102701 gives 1027 and "page_1027". All ids sharing a
    /// tag share one page.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Transform> m_dicActive;

    /// <summary>
    /// These three hold -1 until a selection is made; m_LastSelectActive == -1 marks the first
    /// selection after InitView.
    /// </summary>
    private int m_FirstIndex;
    private int m_curSelectActive;
    private int m_LastSelectActive;

    void Awake()
    {
        Utils.OnClick(m_tfCacel, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_TitleTogglePool = new Utils.SimplePool<UIBetterToggle>(m_titleTogleItem);
        Utils.OnClick(m_ruleBtn, OnClickRuleBtn, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_ActiveNew, this, RefreshNew);
    }

    void RefreshNew(object obj)
    {
        // Does nothing until at least one toggle exists.
        if (m_TitleTogglePool == null || m_TitleTogglePool.Count < 1) return;
        Singleton<ActiveMgr>.Instance().GetActiveList(go =>
        {
            if (go != null)
            {
                List<ActiveInfo> activitys = go;
                for (int i = 0; i < activitys.Count; i++)
                {
                    // Toggles are keyed by ActiveId, so only activities that got a toggle have
                    // their "new" marker updated.
                    if (m_TitleTogglePool.Dic.ContainsKey(activitys[i].ActiveId))
                    {
                        Transform _item = m_TitleTogglePool.Dic[activitys[i].ActiveId].transform;
                        Utils.SetActive(_item.transform.Find("new"), activitys[i].New);
                    }
                }
            }
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InitView();
    }

    protected override void OnBackEvent(object obj)
    {
        if (m_dicActive != null && m_dicActive.Count > 0)
        {
            // The current page is hidden before the base back handling runs.
            int tag = Utils.TryParseInt(m_curSelectActive.ToString().Substring(0, 4));
            Utils.SetActive(m_dicActive[tag], false);
        }
        base.OnBackEvent(obj);
    }

    void InitView()
    {
        // All toggles and selection state are reset before the list request, so every enable
        // rebuilds the list from scratch.
        m_TitleTogglePool.DestoryAll();
        m_FirstIndex = -1;
        m_curSelectActive = -1;
        m_LastSelectActive = -1;
        m_dicActive = new Dictionary<int, Transform>();
        Singleton<ActiveMgr>.Instance().GetActiveList(go =>
        {
            if (go != null)
            {
                List<ActiveInfo> activitys = go;
                for (int i = 0; i < activitys.Count; i++)
                {
                    // Substring(0, 4) requires every ActiveId to have at least four characters.
                    int tag = Utils.TryParseInt(activitys[i].ActiveId.Substring(0, 4));
                    Transform _go = m_tfContent.Find(string.Format("page_{0}", tag));
                    if (_go != null)
                    {
                        // For duplicate tags the first page transform is kept.
                        if (!m_dicActive.ContainsKey(tag))
                        {
                            m_dicActive.Add(tag, _go);
                        }
                        if (m_FirstIndex == -1)
                        {
                            // Set once, from the first activity that has a page.
                            m_FirstIndex = Utils.TryParseInt(activitys[i].ActiveId);
                        }
                        // OnChangeContent parses the clicked object's name as the activity id, so
                        // each toggle object must be named by its full id.
                        var item = m_TitleTogglePool.Create(activitys[i].ActiveId, m_gridTitleGrid.transform, Vector3.zero, activitys[i].ActiveId) as UIBetterToggle;
                        item.transform.Find("Label").GetComponent<UILabel>().text = activitys[i].ActiveName;
                        item.transform.Find("Sprite/Label").GetComponent<UILabel>().text = activitys[i].ActiveName;
                        Utils.SetActive(item.transform.Find("new"), activitys[i].New);
                        Utils.OnClick(item.transform, OnChangeContent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    }
                }
                m_gridTitleGrid.Reposition();
                m_svTitleScrollview.ResetPosition();
                m_gridTitleGrid.GetComponent<UIBetterToggleGroup>().RefreshToggle();
                // If no activity matched a page, m_FirstIndex stays -1, the lookup fails, and
                // nothing is selected.
                if (m_TitleTogglePool.Dic.ContainsKey(m_FirstIndex.ToString()))
                {
                    // Setting the current id first means OnChangeContent, running while
                    // m_LastSelectActive is still -1, sees the same old and new tag. It hides the
                    // page and then shows it again before calling InitView.
                    m_curSelectActive = m_FirstIndex;
                    m_TitleTogglePool.Dic[m_FirstIndex.ToString()].state = EN_BETTER_TOGGLE_STATE.SELECT;
                    OnChangeContent(m_TitleTogglePool.Dic[m_FirstIndex.ToString()].gameObject);
                }
            }
        });
    }

    void OnChangeContent(GameObject obj)
    {
        // Once a selection exists, a click on the already-selected toggle is ignored.
        if (m_LastSelectActive != -1 && Utils.TryParseInt(obj.name) == m_curSelectActive) return;
        // The old tag is taken before the current id changes. For example, switching from 102701
        // to 103601 hides page_1027, shows page_1036 and calls InitView(103601).
        int _tag = Utils.TryParseInt(m_curSelectActive.ToString().Substring(0, 4));
        m_LastSelectActive = m_curSelectActive;
        m_curSelectActive = Utils.TryParseInt(obj.name);
        int tag = Utils.TryParseInt(m_curSelectActive.ToString().Substring(0, 4));
        // Hiding comes before showing, so when both ids share a tag the page ends up visible.
        Utils.SetActive(m_dicActive[_tag], false);
        Utils.SetActive(m_dicActive[tag], true);
        m_dicActive[tag].GetComponent<UIActiveBase>().InitView(m_curSelectActive);
    }

    void OnClickRuleBtn(GameObject obj)
    {
        if (m_dicActive != null && m_dicActive.Count > 0)
        {
            // ContainsKey guards against a current id whose tag has no page.
            int tag = Utils.TryParseInt(m_curSelectActive.ToString().Substring(0, 4));
            if (m_dicActive.ContainsKey(tag))
            {
                m_dicActive[tag].GetComponent<UIActiveBase>().ShowRuleView();
            }
        }
    }
}
