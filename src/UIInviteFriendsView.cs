/*
 * Drives the invite-friends panel. On each enable it pulls the invite detail from NetMgr, fills
 * the invite code and invite count labels, and builds one reward-box button per "recomAward"
 * config entry under the scroll grid. Each box button carries its index in its name, and a click
 * either requests that box's award (status 1) or opens a preview. The award-success notification
 * then reads the shared m_boxIndex and m_getAwardBtn fields to show the award and restyle that
 * button. On disable the boxes are destroyed, the scroll view is reset, and the share-new flag is
 * recomputed and broadcast.
 */
using System.Collections;
using UnityEngine;
using SimpleJson;
using System;
using FrameWork;

/// <summary>
/// 分享界面
/// </summary>
[AddComponentMenu("Game/UIInviteFriendsView")]
public class UIInviteFriendsView : UIPopView
{
    private Transform m_transform;        // the panel this script is attached to
    private Transform m_cancel;
    private Transform m_inviteBtn;
    private Transform m_thanktoBtn;
    private Transform m_inviteView;
    private Transform m_thanktoView;
    private Transform m_boxItem;
    private Transform m_boxBg;
    private Transform m_boxPreview;
    /// <summary>
    /// 宝箱预设物体
    /// </summary>
    public Transform m_boxPrefab;
    private InviteFriendsDetail m_inviteFriendsDetail;
    private ArrayList _BoxItem = new ArrayList();
    /// <summary>
    /// 临时解析的json数据
    /// </summary>
    private JsonObject m_boxJson;
    private Transform m_getAwardBtn;
    /// <summary>
    /// Zero-based index of the box last clicked; OnGetBoxAwardSuccess adds 1 to turn it back into
    /// the config and status key.
    /// </summary>
    private int m_boxIndex;

    // Initialisation
    void Awake()
    {
        m_transform = transform;
        m_cancel = m_transform.Find("Btn/Cancel");
        m_inviteBtn = m_transform.Find("Btn/InviteBtn");
        m_thanktoBtn = m_transform.Find("Btn/ThanktoInviterBtn");
        m_inviteView = m_transform.Find("Pops/CopyView");
        m_thanktoView = m_transform.Find("Pops/ThanktoView");
        m_boxBg = m_transform.Find("Scroll View/UIGrid");
        m_boxPreview = m_transform.Find("Pops/BoxPreview");
        UIEventListener.Get(m_cancel.gameObject).onClick = OnBackEvent;
        UIEventListener.Get(m_inviteBtn.gameObject).onClick = OnInvite;
        UIEventListener.Get(m_thanktoBtn.gameObject).onClick = OnThankto;
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_GetBoxAward_Success, this, OnGetBoxAwardSuccess);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Refresh_InviteFriendsView, this, OnRefreshView);
        // The config table is cached once here and read by UpdateBoxList, initBoxItem and
        // IsInviteNew; its entries are keyed "1", "2", ... by box index plus one.
        m_boxJson = Singleton<JsonMgr>.Instance().Get("recomAward");
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        // The detail is re-read on every enable, before InitView, because every label and box
        // state below is taken from it.
        m_inviteFriendsDetail = MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail;
        InitView();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        DestroyList();
        // The scroll view, its clip offset and the grid go back to fixed starting values so the
        // next open starts at the first box; ShowBoxPreview subtracts the same 430 when placing
        // its preview.
        m_transform.Find("Scroll View").localPosition = new Vector3(0, 6);
        m_transform.Find("Scroll View").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        m_boxBg.localPosition = new Vector3(-430, 0);
        // This runs after the boxes are gone, which is possible because it reads status from
        // NetMgr and the config rather than from the destroyed buttons.
        CheckInviteNew();
    }

    void DestroyList()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is reached.
        for (int i = 0; i < m_boxBg.childCount; i++)
        {
            UnityEngine.Object.DestroyObject(m_boxBg.GetChild(i).gameObject);
        }
    }

    void OnInvite(GameObject button)
    {
        m_inviteView.gameObject.SetActive(true);
    }

    void OnThankto(GameObject button)
    {
        // When isGainRecommedAward is 1 only the "Tip_No_Thankto_times" popup is shown; any other
        // value opens the thank-to view.
        if (m_inviteFriendsDetail.isGainRecommedAward == 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_No_Thankto_times");
        }
        else
        {
            m_thanktoView.gameObject.SetActive(true);
        }
    }

    void InitView()
    {
        UpdateLabel();
        UpdateBoxList();
    }

    void UpdateLabel()
    {
        m_transform.Find("Label1/InviteCode").GetComponent<UILabel>().text = m_inviteFriendsDetail.inviteCode;
        // At 16 or more invites the localized full text is shown; otherwise the count is shown as
        // a fraction, e.g. 5 gives "5/16".
        m_transform.Find("Label1/InviteFriendNum").GetComponent<UILabel>().text = m_inviteFriendsDetail.inviteNum >= 16 ? Localization.Get("People_Full") : string.Format("{0}/16", m_inviteFriendsDetail.inviteNum);
        m_transform.Find("Label1/activityRule").GetComponent<UILabel>().text = "TEXT_INVITE_LABLE";
    }

    void UpdateBoxList()
    {
        DestroyList();
        m_boxPreview.gameObject.SetActive(false);
        // Builds Count - 1 boxes, and box i reads config key i+1, so with 6 entries boxes 0 to 4
        // use keys "1" to "5".
        for (int i = 0; i < m_boxJson.Count - 1; i++)
        {
            initBoxItem(i);
        }
    }

    void initBoxItem(int index)
    {
        m_boxItem = Transform.Instantiate(m_boxPrefab, Vector3.zero, Quaternion.identity) as Transform;
        m_boxItem.parent = m_boxBg;
        m_boxItem.localScale = Vector3.one;
        // Boxes are laid out 170 units apart, e.g. index 3 sits at x 510.
        m_boxItem.localPosition = new Vector3(170 * index, 0, 0);
        // The name stores the index, and OnBox and ShowBoxPreview parse it back, so it must stay a
        // plain integer.
        m_boxItem.name = index.ToString();
        _BoxItem.Add(m_boxItem);
        UIEventListener.Get(m_boxItem.gameObject).onClick = OnBox;
        JsonObject recomJson = m_boxJson[(index + 1).ToString()] as JsonObject;
        m_boxItem.Find("UILabel").GetComponent<UILabel>().text = string.Format("{0}{1}", Convert.ToInt32(recomJson["recomNum"]), Localization.Get("People"));
        // JinDu1 is used only when invites exceed the box's recomNum: recomNum 4 with 5 invites
        // gives JinDu1, while 5 with 5 gives JinDu2.
        m_boxItem.Find("UISlicedSprite").GetComponent<UISprite>().spriteName = Convert.ToInt32(recomJson["recomNum"]) < m_inviteFriendsDetail.inviteNum ? "JiangLi_JinDu1" : "JiangLi_JinDu2";
        // The Count > index check short-circuits before the keyed lookup. Status 2 shows sprite
        // desc+1 (desc 3 gives "BaoXiang_4"); any other status gives "BaoXiang_3".
        m_boxItem.Find("UISprite").GetComponent<UISprite>().spriteName = m_inviteFriendsDetail.boxStatus.Count > index
            && Convert.ToInt32(m_inviteFriendsDetail.boxStatus[(index + 1).ToString()]) == 2 ? "BaoXiang_" + (Convert.ToInt32(recomJson["desc"]) + 1) : "BaoXiang_" + Convert.ToInt32(recomJson["desc"]);
        // The progress bar is hidden only on the last box: with Count 6, boxes 0 to 3 show it and
        // box 4 does not.
        m_boxItem.Find("UISlicedSprite").gameObject.SetActive(index < m_boxJson.Count - 2);
        // Light marks status 1, the same state that makes OnBox request the award.
        m_boxItem.Find("Light").gameObject.SetActive(m_inviteFriendsDetail.boxStatus.Count > index
            && Convert.ToInt32(m_inviteFriendsDetail.boxStatus["" + (index + 1)]) == 1);
    }

    public bool IsInviteNew()
    {
        // Uses the same status-1 test as the Light highlight and returns true at the first box
        // that passes it.
        for (int i = 0; i < m_boxJson.Count - 1; i++)
        {
            if (m_inviteFriendsDetail.boxStatus.Count > i
            && Convert.ToInt32(m_inviteFriendsDetail.boxStatus["" + (i + 1)]) == 1)
            {
                return true;
            }
        }

        return false;
    }

    void OnBox(GameObject button)
    {
        m_boxIndex = Convert.ToInt32(button.name);
        // Only status 1 requests an award; any other status, or an index beyond boxStatus, opens
        // the preview instead.
        if (m_inviteFriendsDetail.boxStatus.Count > m_boxIndex
            && Convert.ToInt32(m_inviteFriendsDetail.boxStatus["" + (m_boxIndex + 1)]) == 1)
        {
            // These two fields must still describe this box when OnGetBoxAwardSuccess runs,
            // because it reads them instead of its message payload.
            m_getAwardBtn = button.transform;
            GetBoxAward(m_boxIndex + 1);
        }
        else
        {
            ShowBoxPreview(button);
        }
    }

    void ShowBoxPreview(GameObject button)
    {
        m_boxPreview.gameObject.SetActive(true);
        // Offsets the button into preview space, e.g. box 2 at x 340 with clipOffset (100, 0)
        // gives (340-430-100, 0-70) = (-190, -70).
        Vector3 local = button.transform.localPosition - new Vector3(430, 70, 0) - (Vector3)m_transform.Find("Scroll View").GetComponent<UIPanel>().clipOffset;
        // The preview receives the one-based box number.
        m_boxPreview.GetComponent<UIBoxPreview>().initView(local, Convert.ToInt32(button.name) + 1);
    }

    void GetBoxAward(int index)
    {
        MonoSingleton<NetMgr>.Instance().RequestGetBoxAward(index);
    }

    void OnGetBoxAwardSuccess(System.Object obj)
    {
        // The award popup is raised before the active check, so it appears even while this panel
        // is hidden.
        JsonObject recomJson = Singleton<JsonMgr>.Instance().Get("recomAward")["" + (m_boxIndex + 1)] as JsonObject;
        JsonObject msg = recomJson["award"] as JsonObject;
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(msg);
        // When the panel is inactive, OnDisable has already destroyed the box buttons, so
        // restyling stops here.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        JsonObject recomAwardTemplate = m_boxJson["" + (m_boxIndex + 1)] as JsonObject;
        // Switches to the desc+1 sprite and clears Light, which is the look initBoxItem gives a
        // status-2 box.
        m_getAwardBtn.Find("UISprite").GetComponent<UISprite>().spriteName = string.Format("BaoXiang_{0}", Convert.ToInt32(recomAwardTemplate["desc"]) + 1);
        m_getAwardBtn.Find("Light").gameObject.SetActive(false);
    }

    void OnRefreshView(System.Object obj)
    {
        // A hidden panel ignores the refresh and reloads its detail on its next OnEnable instead.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        MonoSingleton<NetMgr>.Instance().RequesInviteFriendsHomePage();
    } 

    public void CheckInviteNew()
    {
        // Reads the detail and config from the managers directly, so it does not depend on this
        // view's cached fields, and checks detail and boxStatus for null.
        InviteFriendsDetail detail = MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail;
        JsonObject recomAwardJson = Singleton<JsonMgr>.Instance().Get("recomAward");
        bool isShare = false;
        for (int i = 0; i < recomAwardJson.Count - 1; i++)
        {
            if (detail != null && detail.boxStatus != null)
            {
                if (detail.boxStatus.Count > i && Convert.ToInt32(detail.boxStatus["" + (i + 1)]) == 1)
                {
                    // Broadcasts true at the first status-1 box and stops; false is sent once only
                    // if no such box was found.
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, true);
                    isShare = true;
                    break;
                }
            }
        }

        if (!isShare)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, false);
        }      
    }
}
