/*
 * Lets the player pick a new avatar from a grid built out of the player-icon templates, then asks
 * the server to apply it. Awake caches the child nodes, registers two message handlers and calls
 * InitView, which clones the m_icon prefab once per template and names each clone after its
 * template id. Clicking a clone stores that id in m_changeId, the ensure button sends it to the
 * server, and OnTipResult reacts to the reply by broadcasting the new icon and hiding the panel.
 * The icon with template id 21 is greyed out and made unclickable while FaceRemainingTime is zero
 * or less.
 */
using FrameWork;
using UnityEngine;

[AddComponentMenu("Game/UIPlayerIconList")]
public class UIPlayerIconList : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_cancel;
    private Transform m_ensure;
    private UIGrid m_grid;
    public Transform m_icon;
    private Transform m_limitFaceTf;
    /// <summary>
    /// Holds every icon Transform created by InitView, so ResetView can clear their toggles when
    /// the panel is disabled.
    /// </summary>
    private System.Collections.ArrayList m_iconlist = new System.Collections.ArrayList();
    /// <summary>
    /// Template id of the last clicked icon. It starts at 1, is sent by OnChange and is broadcast
    /// by OnTipResult as the new icon id.
    /// </summary>
    private int m_changeId = 1;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake(){
        m_transform = transform;
        m_grid = m_transform.Find("Icons/Grid").GetComponent<UIGrid>();
        m_cancel = m_transform.Find("cancel");
        m_ensure = m_transform.Find("ensure");
        // OnTipResult handles the change-info reply, and SetLimitFaceHui re-checks the id-21 icon
        // whenever its limited time changes.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Info_Result, this, OnTipResult);
        Utils.Register (UIGameMsgType.UINotify_Change_LimitFaceTime, this, SetLimitFaceHui);
        InitView();
    }

    /// <summary>
    /// Does nothing while the panel is hidden or the payload is null; otherwise the payload is
    /// unboxed as an int result code.
    /// </summary>
    private void OnTipResult(object obj){
        if (false == gameObject.activeInHierarchy) {
            return;
        }
        if (null == obj) {
            return;
        }
        int _result = (int)obj;
        // Codes 0 and 1 are both treated as success: the chosen id is broadcast and the player
        // info is asked to redraw. Any other code only shows the popup.
        if (0 == _result || 1 == _result){
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Player_Icon,m_changeId);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Info,null);
        }
        // The popup key is built from the code, e.g. result 3 gives "ChangeInfoTip3". The panel is
        // then hidden whatever the result was.
        string _key = "ChangeInfoTip"+_result.ToString();
        Singleton<UIPopsMgr>.Instance().CreateNormalPop(_key);
        m_transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 排 序.
    /// </summary>
    /// <returns>The comparison of the two ids.</returns>
    /// <param name="a">The first icon.</param>
    /// <param name="b">The second icon.</param>
    private static int SortByID(Transform a, Transform b){
        // Icon names hold template ids as decimal text, so they are compared as numbers: "9" sorts
        // before "10", which a plain string compare would reverse. A name that is not an integer
        // makes int.Parse throw.
        return int.Parse(a.name).CompareTo(int.Parse(b.name));
    }

    /// <summary>
    /// Returns early until InitView has found a template with id 21. The unused optional argument
    /// lets InitView call this directly, while the message system passes its payload.
    /// </summary>
    private void SetLimitFaceHui(object obj = null){
        if (null == m_limitFaceTf) {
            return;
        }
        bool _hui = Singleton<GameMgr>.Instance ().Self.FaceRemainingTime <= 0;
        m_limitFaceTf.GetComponent<UISprite> ().color = _hui ? Color.gray : Color.white;
        m_limitFaceTf.GetComponent<BoxCollider> ().enabled = !_hui;
    }

    /// <summary>
    /// Inits the view.
    /// </summary>
    private void InitView(){
        // An empty template list leaves the grid empty and also skips binding the cancel and
        // ensure buttons further down.
        System.Collections.Generic.List< PlayerIconTemplate> _list = TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic.GetTotalDic;
        if (_list.Count <= 0) {
            return;
        }
        //按序排序
        m_grid.sorting = UIGrid.Sorting.Custom;
        // The custom comparer must be in place before Reposition runs at the end of the loop.
        m_grid.onCustomSort =SortByID;
        m_limitFaceTf = null;
        //loop
        for (int i = 0; i < _list.Count; i++) {
            // m_icon is a prefab assigned in the inspector. Each clone is parented under the grid
            // and reset to local origin and unit scale so the grid controls its layout.
            GameObject _obj = GameObject.Instantiate (m_icon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _trans = _obj.transform;
            _trans.parent = m_grid.transform;
            _trans.localPosition = Vector3.zero;
            _trans.localScale = Vector3.one;
            _trans.GetComponent<UISprite> ().spriteName = _list [i].Icon;
            // The template id stored as the name is read back by SortByID and OnSelectIcon.
            _trans.name = _list [i].TemplateId.ToString();
            UIEventListener.Get (_trans.gameObject).onClick = OnSelectIcon;
            m_iconlist.Add (_trans);
            if (_list [i].TemplateId == 21) {
                m_limitFaceTf = _trans;
                // Applies the grey state as soon as the id-21 icon exists.
                SetLimitFaceHui ();
            }
        }
        m_grid.Reposition ();
        UIEventListener.Get (m_cancel.gameObject).onClick = OnCencel;
        UIEventListener.Get (m_ensure.gameObject).onClick = OnChange;
    }

    /// <summary>
    /// Ons the select icon.
    /// </summary>
    /// <param name="icon">Icon.</param>
    private void OnSelectIcon(GameObject icon){
        // Selecting only records the id. Nothing is sent until the ensure button is clicked.
        m_changeId = int.Parse(icon.name);
    }

    /// <summary>
    /// Ons the cencel.
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnCencel(GameObject bt){
        m_transform.gameObject.SetActive (false);
    }

    /// <summary>
    /// Ons the change.
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnChange(GameObject bt){
        // Choosing the icon already in use just closes the panel without a request.
        if (m_changeId == Singleton<GameMgr> .Instance ().Self.Icon) {
            m_transform.gameObject.SetActive (false);
        } else {
            System.Collections.Generic.List< PlayerIconTemplate> _list = TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic.GetTotalDic;
            // An id outside 1 to the template count is replaced by 1; e.g. with 30 templates, 0 or
            // 31 becomes 1.
            if (m_changeId <= 0 || m_changeId > _list.Count) {
                m_changeId = 1;
            }
            // If the id-21 icon has run out of time, this shows a popup and returns, leaving the
            // panel open.
            if (Singleton<GameMgr> .Instance ().Self.FaceRemainingTime <= 0 && m_changeId == 21) {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("该头像已过期，无法使用");
                return;
            }
            // Sends the selected id together with an empty string and -1 as the other arguments.
            // This panel reacts to the outcome in OnTipResult.
            MonoSingleton<NetMgr>.Instance().RequestChangeInfo(string.Empty, -1, m_changeId);
        }
    }

    /// <summary>
    /// Resets the view.
    /// </summary>
    private void ResetView(){
        // Clears each icon's toggle so none shows as selected when the panel reopens; m_changeId
        // keeps the last selection.
        foreach (Transform _trans in m_iconlist) {
            _trans.GetComponent<UIToggle>().value = false;
        }
    }

    /// <summary>
    /// Ons the disable.
    /// </summary>
    private void OnDisable(){
        // Runs on every hide, including OnCencel, OnTipResult and the no-change path of OnChange.
        ResetView();
    }
}
