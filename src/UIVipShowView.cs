/*
 * Popup that shows the player's progress toward the next VIP level and lets them page through VIP
 * level cards of description lines and awards. vipShowNow holds the browsed level, clamped between
 * 1 and the last index of the VIP template table. The arrow buttons step it, and
 * ResertVipCenterOnChild hides the arrow that would pass an end. InitVipMessage fills the progress
 * header from the player's VIP and VipExp, then redraws the browsed card. It reruns on recharge,
 * level-up and VIP exp messages but returns early while the view is inactive. Description rows and
 * award icons come from two SimplePools that are emptied before each redraw.
 */
using UnityEngine;
using FrameWork;
using System.Collections.Generic;

public class UIVipShowView : UIPopView
{
    
    /// <summary>
    /// Prefabs for the two pools built in Awake; both must be assigned before Awake runs.
    /// </summary>
    public Transform m_awardPrefab;
    public Transform m_labPrefab;
    private UILabel m_vipNow1;
    private UILabel m_vipNext;
    private UISprite m_spvipNow1;
    private UISprite m_spvipTipLeft;
    private UILabel m_needMoney;
    private UISlider m_slider;
    private Transform m_OpenRechargeButton;
    private Transform m_upVipLevelButton;
    private Transform m_downVipLevelButton;
    private Transform m_RechargeContent;
    private Transform m_close;
    private Transform m_gloryShowBtn;
    /// <summary>
    /// Key into the VIP template dictionary for the card being browsed.
    /// </summary>
    private int vipShowNow = 0;
    Player m_player = GameMgr.Instance().Self;
    Transform m_VipCard;
    Transform m_rBgFrame;
    Transform m_lBgFrame;
    UIScrollView m_desScroll;
    UILabel vipTipLeft;
    Transform m_awardFrame;
    UIGrid m_desGrid;

    Vector3 m_desPos;
    Utils.SimplePool<Transform> poolDes;
    Utils.SimplePool<Transform> awardDes;
    /// <summary>
    /// Every widget is found by a fixed hierarchy path, so renaming or moving a child breaks these
    /// lookups.
    /// </summary>
    private void Awake()
    {
        m_vipNow1 = transform.Find("VipPart/VipShowView/VipShow/Label").GetComponent<UILabel>();
        m_vipNext = transform.Find("VipPart/VipShowView/progress/nextLabel").GetComponent<UILabel>();
        m_spvipNow1 = transform.Find("VipPart/VipShowView/VipShow").GetComponent<UISprite>();
        m_slider = transform.Find("VipPart/VipShowView/progress").GetComponent<UISlider>();
        m_needMoney = transform.Find("VipPart/VipShowView/progress/Label").GetComponent<UILabel>();
        m_RechargeContent = transform.Find("VipPart/VipShowView/RechargeContent");

        m_OpenRechargeButton = transform.Find("VipPart/VipShowView/VipRight");
        m_downVipLevelButton = transform.Find("VipPart/MidFrame/Left");
        m_upVipLevelButton = transform.Find("VipPart/MidFrame/Right");
        m_close = transform.Find("BgFrame/BackButton");
        m_gloryShowBtn = transform.Find("VipPart/GloryShow");
        Utils.OnClick(m_gloryShowBtn, OnShowGlory, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_close, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_OpenRechargeButton, OnOpenRechargeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_upVipLevelButton, UpVipLevel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_downVipLevelButton, DownVipLevel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Recharge_Sucess, this, InitVipMessage);
        Utils.Register(UIGameMsgType.UINotify_VIP_LevelUp, this, InitVipMessage);
        Utils.Register(UIGameMsgType.UINotify_Change_VIPExp, this, InitVipMessage);
        m_VipCard = transform.Find("VipPart/VipCard");
        m_rBgFrame = m_VipCard.Find("RightFrame");
        m_awardFrame = m_VipCard.Find("RightFrame/AwadFrame");
        m_lBgFrame = m_VipCard.Find("LeftFrame");
        m_desGrid = m_lBgFrame.Find("ContainerScroll/Grid").GetComponent<UIGrid>();
        vipTipLeft = m_VipCard.Find("LeftFrame/Label").GetComponent<UILabel>();
        m_spvipTipLeft = m_VipCard.Find("LeftFrame/Title").GetComponent<UISprite>();
        m_desScroll = m_VipCard.Find("LeftFrame/ContainerScroll").GetComponent<UIScrollView>();

        poolDes = new Utils.SimplePool<Transform>(m_labPrefab);
        awardDes = new Utils.SimplePool<Transform>(m_awardPrefab);

        // Rows sort by SortByNameID, and each reposition resets the scroll view so the list starts
        // at its top.
        m_desGrid.sorting = UIGrid.Sorting.Custom;
        m_desGrid.onCustomSort = SortByNameID;
        m_desGrid.onReposition = delegate()
        {
            m_desScroll.ResetPosition();
        };
        // VersionSwitch decides whether the recharge content shows; a click on it goes to
        // RechargeCommonApi.ShowRechargeConent.
        m_RechargeContent.SetActive(VersionSwitch.Instance().ShowRechargeContent);
        Utils.OnClick(m_RechargeContent, MonoSingleton<RechargeCommonApi>.Instance().ShowRechargeConent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnShowGlory(GameObject go)
    {
        // Plays the glory effect for the browsed level, not the player's own, two depth units
        // above the top panel.
        Singleton<GloryMgr>.Instance().PlayGloryByVipLevel(vipShowNow, UIPanelControllor.GetTopDepth()+2);
    }

    void InitVipCard(VipTemplate template)
    {
        // Skipped while inactive; OnEnable redraws through InitVipMessage.
        if (!gameObject.activeInHierarchy)
            return;
        InitAwardCard(template);
        InitDes(template);
        vipTipLeft.text = template.VipLevel.ToString();
        m_spvipTipLeft.spriteName = Utils.GetVipIcon(template.VipLevel);
        // The glory button shows only when the template has a non-empty VipIcon.
        m_gloryShowBtn.SetActive(!string.IsNullOrEmpty(template.VipIcon));
    }

    void InitDes(VipTemplate template)
    {
        poolDes.DestoryAll();
        int i = 0;
        foreach (string s in template.StringArryList)
        {
            // Arguments evaluate left to right, so for the first string the first argument is "0"
            // and the last is "1".
            Transform t = poolDes.Create((i++).ToString(), m_desGrid.transform, Vector3.zero, i.ToString());
            // The [vipenter] marker is removed from the displayed text. When it was present, the
            // row's sprite is shown with the template's VipIcon.
            t.Find("Label").GetComponent<UILabel>().text = s.Replace("[vipenter]", string.Empty);
            bool hasMark = s.Contains("[vipenter]");
            t.Find("Sprite").SetActive(hasMark);
            if (hasMark)
            {
                UISprite com = t.Find("Sprite").GetComponent<UISprite>();
                com.spriteName = template.VipIcon;
                com.MakePixelPerfect();
            }
            
        }
        m_desGrid.Reposition();
    }

    void InitAwardCard(VipTemplate template)
    {
        awardDes.DestoryAll();
        for (int i = 0; i < template.AwardList.Count; i++)
        {
            Transform t = awardDes.Create(i.ToString(), m_awardFrame, Vector3.zero);
            InitAward(t, template.AwardList, i);
            InitPostion(template.AwardList.Count, t, i);
        }
    }

    /// <summary>
    /// Lays out up to four awards. Count 2 gives x -75 and 75 at y -25. Count 3 gives (0,50),
    /// (75,-100), (-75,-100). Count 4 gives (-75,50), (75,50), (-75,-100), (75,-100). Other counts
    /// keep the position given at creation.
    /// </summary>
    void InitPostion(int count, Transform awardItem, int index)
    {
        if (count == 1)
        {
            awardItem.localPosition = new Vector3(0, -25, 0);
        }
        else if (count == 2)
        {
            awardItem.localPosition = new Vector3(-75 + index * 150, -25, 0);
        }
        else if (count == 3)
        {
            awardItem.localPosition = new Vector3(((index + 1) / 2) * 75 - 150 * (index / 2), 50 - ((index + 1) / 2) * 150, 0);
        }
        else if (count == 4)
        {
            awardItem.localPosition = new Vector3(-75 + (index % 2) * 150, -150 * (index / 2) + 50, 0);
        }
    }

    void InitAward(Transform awardItem, List<Item> m_awradList, int index)
    {
        Item t = m_awradList[index];
        UISprite icon = awardItem.Find("Icon").GetComponent<UISprite>();
        UILabel num = awardItem.Find("Num").GetComponent<UILabel>();
        icon.SetIcon(t, 96);
        num.text = t.Num.FormartGoldNum();
    }

    /// <summary>
    /// Compares b to a, so higher numeric names come first, e.g. "3" before "1".
    /// </summary>
    int SortByNameID(Transform a, Transform b)
    {
        return b.name.TryParseInt().CompareTo(a.name.TryParseInt());
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Starts on the level after the player's, clamped to 1..Count-1. E.g. VIP 3 with 11
        // templates browses level 4, and a maxed player stays on Count-1.
        vipShowNow = Mathf.Clamp(m_player.VIP + 1, 1, TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 1);
        InitVipMessage();
        ResertVipCenterOnChild();
    }

    void DownVipLevel(GameObject go)
    {
        // Stops at level 1; the pre-decrement moves vipShowNow before the lookup, and the arrows
        // are refreshed before the card.
        if (vipShowNow <= 1)
            return;
        VipTemplate template = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[--vipShowNow];
        ResertVipCenterOnChild();
        InitVipCard(template);

    }

    void UpVipLevel(GameObject go)
    {
        // Stops at the last index, Count-1, mirroring DownVipLevel.
        if (vipShowNow >= TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 1)
            return;
        VipTemplate template = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[++vipShowNow];
        ResertVipCenterOnChild();
        InitVipCard(template);
    }

    void ResertVipCenterOnChild()
    {
        // Level 1 hides the down arrow, the last index hides the up arrow, and any level between
        // shows both.
        if (vipShowNow == 1)
        {
            m_upVipLevelButton.gameObject.SetActive(true);
            m_downVipLevelButton.gameObject.SetActive(false);
        }
        else if (vipShowNow == TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 1)
        {
            m_upVipLevelButton.gameObject.SetActive(false);
            m_downVipLevelButton.gameObject.SetActive(true);
        }
        else
        {
            m_upVipLevelButton.gameObject.SetActive(true);
            m_downVipLevelButton.gameObject.SetActive(true);
        }
    }

    void OnOpenRechargeView(GameObject go)
    {
        // The view hides itself before requesting the recharge view on the Gold tab.
        gameObject.SetActive(false);
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
    }

    void InitVipMessage(object o = null)
    {
        if (!gameObject.activeInHierarchy)
            return;
        // At the top level the header repeats the current level, fills the bar and shows the
        // TEXT_VIPSHOW_03 key as text.
        if (m_player.VIP == TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 1)
        {
            m_vipNow1.text = m_player.VIP.ToString();
            m_spvipNow1.spriteName = Utils.GetVipIcon(m_player.VIP);

            m_vipNext.text = m_player.VIP.ToString();

            m_needMoney.text = "TEXT_VIPSHOW_03";
            
                m_slider.value = 1;

        }
        else
        {
            // Otherwise the header shows the next level and the exp still needed. E.g. VipRmb 1000
            // and VipExp 400 give a need of 600 and a slider of (1000-600)/1000 = 0.4.
            m_vipNow1.text = (m_player.VIP + 1).ToString();
            m_spvipNow1.spriteName = Utils.GetVipIcon(m_player.VIP + 1);
            m_vipNext.text =  string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), m_player.VIP + 1);

            VipTemplate m_nowTemplate = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[m_player.VIP + 1];
           int m_diffExp = m_nowTemplate.VipRmb - m_player.VipExp;

           m_needMoney.text = string.Format(Localization.Get("TEXT_VIPSHOW_04"), m_diffExp);


                float tempf = System.Convert.ToSingle(m_nowTemplate.VipRmb - m_diffExp);
                m_slider.value = tempf / m_nowTemplate.VipRmb;

        }
        // The card uses the browsed level, which can differ from the header's level after paging.
        VipTemplate template = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[vipShowNow];
        InitVipCard(template);
    }
}
