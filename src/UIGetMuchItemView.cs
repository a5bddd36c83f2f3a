/*
 * Reward popup that lists received items with an optional source caption and a confirm button.
 * InitAward reveals the icons one at a time through a chained coroutine, a quarter second apart.
 * InitAwardInstantly creates them all at once and lets the grid lay them out, and InitSingleAward
 * wraps one item into the staggered path. Both list methods reset the pooled icons, the caption
 * and the stored callback, then scan for item template 100 to choose the button text. On confirm
 * the popup closes, sends a switch notification if that item was present, and then runs the
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class UIGetMuchItemView : UIPopBase
{
    private Transform m_transform;
    public Transform m_ItemCrad;
    private UIGrid m_Item;
    private Transform m_sure;
    private int m_itemNums = 0;
    private UILabel m_lable;
    private UILabel m_lableTip;
    private Transform m_mainView;
    private Transform m_menghui;
    private Utils.SimplePool<UIItemIcon> m_itemPool;
    private Action m_Action;
    /// <summary>
    /// True once any non-null reward has template ID 100; it is reset at the start of each Init
    /// call.
    /// </summary>
    private Boolean containhf = false;

    /// <summary>
    /// Horizontal spacing in local units between icons placed by the staggered path.
    /// </summary>
    private int width = 160;

    void Awake()
    {
        m_itemPool = new Utils.SimplePool<UIItemIcon>(m_ItemCrad);
        m_transform = this.transform;
        m_Item = m_transform.Find("Award/Items").GetComponent<UIGrid>();
        m_sure = m_transform.Find("SureBtn"); //物品领取确认
        m_lable = m_transform.Find("Label").GetComponent<UILabel>(); //来源描述
        m_lableTip = m_sure.Find("Label").GetComponent<UILabel>(); //确认文字描述
        m_menghui = m_transform.Find("Menghui");

        Utils.OnClick(m_sure, data =>
        {
            OnClose(0);
            if (containhf)
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_GMType, true);//添加格外的gm
            }
            if (m_Action != null)
            {
                m_Action();
            }
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    
    public void InitAward(List<Item> awrdList, string type = null, Action action = null, int maxPerLine = 1)
    {
        m_Action = action;//强插画面
        containhf = false;
        isPlaying = true;

        // Clears the icons from the previous call so that repeated calls do not accumulate them.
        m_itemPool.DestoryAll();
        if (!string.IsNullOrEmpty(type))
        {
            m_lable.gameObject.SetActive(true);
            m_lable.text = type; //来源
        }
        else
        {
            m_lable.gameObject.SetActive(false);
        }

        // In the staggered path this only matters to the grid; icons there are placed by hand and
        // Reposition is not called.
        m_Item.maxPerLine = maxPerLine; //一行显示的数量

        // The first icon appears with zero delay. An empty list creates nothing but still sets the
        // button text below.
        if (awrdList.Count > 0)
            StartCoroutine(DelayItemInit(0, 0, awrdList));

        Utils.ForEach(awrdList.Count, i =>
        {
            if (awrdList[i] != null)
            {
                // Once true it stays true; otherwise it becomes whether this item's template ID is
                // 100. Null entries are skipped.
                containhf = (containhf == false) ? (awrdList[i].ItemTemplateId == 100) : true;
            }
        });

        m_lableTip.text = containhf ? Localization.Get("TEXT_CHARGESUCCESS_12") : Localization.Get("TEXT_CHARGESUCCESS_04");
    }

    private IEnumerator DelayItemInit(float time, int index, List<Item> awradList)
    {
        // Each call places one icon and then schedules the next, so the list is revealed in order.
        yield return new WaitForSeconds(time);
        var itemicon = m_itemPool.Create(index.ToString(), m_Item.transform, Vector3.zero);
        itemicon.Set(awradList[index], false);
        //确保首个item的位置
        int offset = (index % 2 == 0 ? -1 : 1) * (index + 1) / 2;
        // Centers the row with x = -(count-1)*width/2 + width*index. For example, 3 items at width
        // 160 land at -160, 0 and 160.
        itemicon.transform.localPosition = new Vector3(-(awradList.Count - 1) * width * 0.5f + width * index, 0, 0);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ITEMGETANI, false);
        // The chain stops after the last index; each later step waits 0.25 s.
        if (index < awradList.Count - 1)
        {
            StartCoroutine(DelayItemInit(0.25f, index + 1, awradList));
        }
    }

    //立即出现奖励
    public void InitAwardInstantly(List<Item> awrdList, string type = null, Action action = null, int maxPerLine = 1)
    {
        m_Action = action; //强插画面
        containhf = false;
        isPlaying = true;
        // The pickup sound plays once here, instead of once per icon as in the staggered path.
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ITEMGETANI, false);

        m_itemPool.DestoryAll();
        if (!string.IsNullOrEmpty(type))
        {
            m_lable.gameObject.SetActive(true);
            m_lable.text = type; //来源
        }
        else
        {
            m_lable.gameObject.SetActive(false);
        }

        m_Item.maxPerLine = maxPerLine; //一行显示的数量

        if (awrdList.Count > 0)
        {
            for (int i = 0; i < awrdList.Count; i++)
            {
                UIItemIcon itemicon = m_itemPool.Create(i, m_Item.transform, Vector3.zero);
                itemicon.Set(awrdList[i], false);
            }
        }
        // Here the positions come from the grid, so maxPerLine does shape the layout.
        m_Item.Reposition();

        Utils.ForEach(awrdList.Count, i =>
        {
            if (awrdList[i] != null)
            {
                containhf = (containhf == false) ? (awrdList[i].ItemTemplateId == 100) : true;
            }
        });

        m_lableTip.text = containhf ? Localization.Get("TEXT_CHARGESUCCESS_12") : Localization.Get("TEXT_CHARGESUCCESS_04");
    }

    public void InitSingleAward(int itemId, int itemNums, string type = null, Action action = null, bool active = false)
    {
        List<Item> arry = new List<Item>();
        arry.Add(new Item(itemId, itemNums, active));
        // Uses the staggered path with the default maxPerLine of 1.
        InitAward(arry, type, action);
    }
}
