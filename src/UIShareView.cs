/*
 * Builds the share list: one UIShareCardView card per ShareTemplate, placed in the scroll grid and
 * remembered by template id. Awake wires the back and invite buttons, registers two handlers for
 * UINotify_Refresh_Share, and starts a coroutine that builds the cards on a later frame. Both
 * handlers receive every refresh message. ChangeShareView handles a non-null share id and advances
 * that card's progress label, while RefreshShareView handles a null payload by resetting all
 * labels to zero. Each handler also broadcasts UINotify_Flush_Share_New.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using SimpleJson;
using FrameWork;

public class UIShareView : MonoBehaviour
{

    private Transform m_transform;        // the panel this script is attached to
    private Transform m_backButton;

    public Transform m_sharePrefabs;
    private Transform m_grid, m_inviteBtn;
    /// <summary>
    /// Progress source passed to each card; as created here it has no keys, so the cards and
    /// ChangeShareView fall back to progress 0.
    /// </summary>
    private JsonObject m_shareJson = new JsonObject();
    private Vector3 m_changePos = new Vector3(0, 40, 0);
    /// <summary>
    /// Card lookup by TemplateId, filled in initShareCardItem and used by both refresh handlers.
    /// </summary>
    private IDictionary<int, Transform> m_Id_ShareCard = new Dictionary<int, Transform>();
    // Initialisation
    private void Awake()
    {
        m_transform = transform;
        m_backButton = m_transform.Find("BgFrame/ExitSprite");
        m_grid = m_transform.Find("Scroll View/Grid");
        m_inviteBtn = m_transform.Find("BgFrame/InviteFriendsBtn");
        UIListener();
        m_Id_ShareCard.Clear();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Refresh_Share, this, ChangeShareView);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Refresh_Share, this, RefreshShareView);
        // Card building is deferred to this coroutine rather than done inside Awake.
        StartCoroutine("StartLoadShareView");
    }

    private IEnumerator StartLoadShareView()
    {
        // A zero-second wait still suspends until a later frame.
        yield return new WaitForSeconds(0);
        InitViewFromTemplate();
        StopCoroutine("StartLoadShareView");
    }


    /// <summary>
    /// 添加 UI 设置
    /// </summary>
    private void UIListener()
    {

        UIEventListener.Get(m_backButton.gameObject).onClick = OnCloseShareView;
        UIEventListener.Get(m_inviteBtn.gameObject).onClick = OnInviteFriends;
    }



    /// <summary>
    /// 关闭分享界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseShareView(GameObject obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_ShareView, false);
    }


    /// <summary>
    /// 根据模版读取数据
    /// </summary>
    private void InitViewFromTemplate()
    {

        List<ShareTemplate> shareInfos = TemplateMgr<ShareTemplateMgr, ShareTemplate>.Dic.GetTotalDic;
		Debuger.Log ("sharetemplates=" + shareInfos.Count);
        if (null == shareInfos)
        {
            return;
        }
        foreach (ShareTemplate template in shareInfos)
        {
            initShareCardItem(template);
        }
        // This comes after the loop so the per-card Reposition calls don't undo it; GetChild(0)
        // requires at least one card.
        m_grid.GetComponent<UIGrid>().GetChild(0).localPosition = m_changePos;
    }

    private void initShareCardItem(ShareTemplate template)
    {
        Transform cardItem = Instantiate(m_sharePrefabs) as Transform;
        cardItem.parent = m_grid;
        cardItem.localScale = Vector3.one;
        UIShareCardView shareCardView = cardItem.GetComponent<UIShareCardView>();
        shareCardView.InitShareCard(template, m_shareJson);
        // The grid is repositioned after each card is added.
        m_grid.GetComponent<UIGrid>().Reposition();
        // Dictionary.Add throws on a repeated TemplateId, so template ids must be unique.
        m_Id_ShareCard.Add(template.TemplateId, cardItem);
    }

    private void RefreshShareView(System.Object o = null)
    {
       
        // Non-null payloads belong to ChangeShareView, so this handler acts only on null messages,
        // and only while the panel is active.
        if (o != null || !this.gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (int templateId in m_Id_ShareCard.Keys)
        {
            Transform cardItem = m_Id_ShareCard[templateId];
            UILabel messageLab = cardItem.Find("Sure/Label").GetComponent<UILabel>();
            ShareTemplate template = TemplateMgr<ShareTemplateMgr, ShareTemplate>.Dic[templateId];  
            int count = template.Count;
            messageLab.text = string.Format(Localization.Get("TEXT_LABLE_SHARE"), 0, count); 
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, true);
    }

    private void ChangeShareView(System.Object o)
    {
        if (o == null)
        { return; }

        // The payload must be a boxed int share id, which the template lookup and m_Id_ShareCard
        // use directly.
        int shareId = (int)o;
        int templateId = m_shareJson.ContainsKey(Convert.ToString(shareId)) ? shareId : 10000;

        ShareTemplate template = TemplateMgr<ShareTemplateMgr, ShareTemplate>.Dic[shareId];
        int count = template.Count;
        int progress = 0;
        if (templateId != 10000)
        {
            JsonObject shareJson = m_shareJson[Convert.ToString(shareId)] as JsonObject;
            progress = Convert.ToInt32(shareJson["progress"]);
          }
        // A finished share (progress equal to count) only clears the new flag; otherwise the label
        // shows the next step, e.g. progress 0 of 3 is shown as 1 and 3.
        if (count == progress)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, false);
        }
        else
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, true);
            Transform cardItem = m_Id_ShareCard[shareId];
            UILabel messageLab = cardItem.Find("Sure/Label").GetComponent<UILabel>();
            messageLab.text = string.Format(Localization.Get("TEXT_LABLE_SHARE"), progress + 1, count);
        }
       
    }

    /// <summary>
    /// 邀请方法
    /// </summary>
    private void OnInviteFriends(GameObject bt)
    {
        MonoSingleton<NetMgr>.Instance().RequesInviteFriendsHomePage();
    }
}
