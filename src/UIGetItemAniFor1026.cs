/*
 * Pop-up that shows a list of award items, either revealed one by one with a sound each
 * (InitAward) or all at once (InitAwardInstantly). Both reset the pooled item icons, set an
 * optional title and rank labels, and scan the awards for template id 100. That scan picks the
 * confirm button's tip text and decides whether the confirm click sends the UINotify_Switch_GMType
 * notification. Closing runs the caller's callback last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class UIGetItemAniFor1026 : UIPopBase
{
    private Transform m_transform;
    public Transform m_ItemCrad;
    private UIGrid m_Item;
    private Transform m_sure;
    private int m_itemNums;
    private UILabel m_lable;
    private UILabel m_lableTip;
    private Transform m_mainView;
    private Transform m_menghui;

    private Utils.SimplePool<UIItemIcon> m_itemPool;
    private Action m_Action;
    /// <summary>
    /// Horizontal spacing used to place icons in the animated path.
    /// </summary>
    private int width = 160;

    /// <summary>
    /// Set when any award has template id 100, and reset at the start of each init.
    /// </summary>
    private bool containhf = false;

    [SerializeField]
    private UILabel m_labLuckyValue;

    public UIGetItemAniFor1026()
    {
    }

    private void Awake()
    {
        this.m_itemPool = new Utils.SimplePool<UIItemIcon>(this.m_ItemCrad);
        this.m_transform = base.transform;
        this.m_Item = this.m_transform.Find("Award/Items").GetComponent<UIGrid>();
        this.m_sure = this.m_transform.Find("SureBtn");
        this.m_lable = this.m_transform.Find("Label").GetComponent<UILabel>();
        this.m_lableTip = this.m_sure.Find("Label").GetComponent<UILabel>();
        this.m_menghui = this.m_transform.Find("Menghui");
        // The pop-up is closed first, then the notification is sent, then the stored callback
        // runs, so the callback comes after the close call.
        Utils.OnClick(this.m_sure, delegate (GameObject data) {
            this.OnClose(0f);
            if (this.containhf)
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_GMType, true);
            }
            if (this.m_Action != null)
            {
                this.m_Action();
            }
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Maps ranks 1 to 3 to prize labels; any other value gives an empty string, which leaves the
    /// icon's rank label blank.
    /// </summary>
    public string GetRank(int rank)
    {
        if (rank == 1)
            return "一等奖";
        else if (rank == 2)
            return "二等奖";
        else if (rank == 3)
            return "三等奖";
        else return string.Empty;
    }

    public void InitAward(List<Item> awrdList, string type = null, Action action = null, int maxPerLine = 1, List<int> rankList = null, string bottomContent = "")
    {
        this.m_labLuckyValue.text = bottomContent;

        this.m_Action = action;
        this.containhf = false;
        UIPopBase.isPlaying = true;
        this.m_itemPool.DestoryAll();
        if (!string.IsNullOrEmpty(type))
        {
            this.m_lable.gameObject.SetActive(true);
            this.m_lable.text = type;
        }
        else
        {
            this.m_lable.gameObject.SetActive(false);
        }
        this.m_Item.maxPerLine = maxPerLine;

        // The coroutine shows item 0 at once and chains itself for the rest, so an empty list
        // starts nothing.
        if (awrdList.Count > 0)
        {
            StartCoroutine(DelayItemInit(0f, 0, awrdList, rankList));
        }
        Utils.ForEach(awrdList.Count, delegate (int i) {
            if (awrdList[i] != null)
            {
                // Once true the flag stays true, so the result says whether any non-null award has
                // template id 100.
                this.containhf = this.containhf ? this.containhf : awrdList[i].ItemTemplateId == 100;
            }
            return;
        });
        this.m_lableTip.text = (this.containhf ? Localization.Get("TEXT_CHARGESUCCESS_12") : Localization.Get("TEXT_CHARGESUCCESS_04"));
    }

    private IEnumerator DelayItemInit(float time, int index, List<Item> awradList, List<int> rankList)
    {
        yield return new WaitForSeconds(time);
        UIItemIcon itemicon = this.m_itemPool.Create(index.ToString(), this.m_Item.transform, Vector3.zero, null);
        itemicon.SetScale(0.8f).Set(awradList[index], false);
        // Rank labels are set only where rankList has an entry for this index; a shorter or null
        // list leaves the rest blank.
        if (rankList != null && rankList.Count > index)
        {
            print(rankList[index]);
            itemicon.transform.Find("rank").GetComponent<UILabel>().text = GetRank(rankList[index]);
        }
        else
            itemicon.transform.Find("rank").GetComponent<UILabel>().text = string.Empty;
        // Centres the row on x=0: with 3 items and width 160, indexes 0, 1 and 2 land at -160, 0
        // and 160.
        itemicon.transform.localPosition = new Vector3(-(awradList.Count - 1) * width * 0.5f + width * index, 0, 0);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ITEMGETANI);
        // Each later item starts 0.25 s after the previous one, so n items finish after (n-1)*0.25
        // s.
        if (index < awradList.Count - 1)
            StartCoroutine(DelayItemInit(0.25f, index + 1, awradList, rankList));
    }

    public void InitAwardInstantly(List<Item> awrdList, string type = null, Action action = null, int maxPerLine = 1, List<int> rankList = null, string bottomContent = "")
    {
        this.m_labLuckyValue.text = bottomContent;

        this.m_Action = action;
        this.containhf = false;
        UIPopBase.isPlaying = true;

        // Plays the award sound once for the whole batch, unlike the per-item sound in the
        // animated path.
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ITEMGETANI);
        this.m_itemPool.DestoryAll();
        if (!string.IsNullOrEmpty(type))
        {
            this.m_lable.gameObject.SetActive(true);
            this.m_lable.text = type;
        }
        else
        {
            this.m_lable.gameObject.SetActive(false);
        }

        this.m_Item.maxPerLine = maxPerLine;

        if (awrdList.Count > 0)
        {
            for (int i = 0; i < awrdList.Count; i++)
            {
                UIItemIcon itemicon = this.m_itemPool.Create(i, this.m_Item.transform, Vector3.zero, null);
                itemicon.SetScale(0.8f).Set(awrdList[i], false);
                if (rankList != null && rankList.Count > i)
                    itemicon.transform.Find("rank").GetComponent<UILabel>().text = GetRank(rankList[i]);
                else
                    itemicon.transform.Find("rank").GetComponent<UILabel>().text = string.Empty;
            }
        }
        // Positions here come from the grid layout using maxPerLine rather than the manual
        // centring formula.
        this.m_Item.Reposition();
        Utils.ForEach(awrdList.Count, delegate (int i) {
            if (awrdList[i] != null)
            {
                this.containhf = this.containhf ? this.containhf : awrdList[i].ItemTemplateId == 100;
            }
            return;
        });
        this.m_lableTip.text = (this.containhf ? Localization.Get("TEXT_CHARGESUCCESS_12") : Localization.Get("TEXT_CHARGESUCCESS_04"));
    }

    /// <summary>
    /// Wraps a single item in a list and uses the animated path with one item per line and no
    /// ranks.
    /// </summary>
    public void InitSingleAward(int itemId, int itemNums, string type = null, System.Action action = null, bool active = false)
    {
        List<Item> awrdList = new List<Item>();
        awrdList.Add(new Item(itemId, itemNums, active));
        InitAward(awrdList, type, action);
    }
}
