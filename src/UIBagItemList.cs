/*
 * Builds the bag grid each time the object is enabled, or when a success or exchange notice
 * arrives while it is active. Pooled slots are cleared first. Every FixedItem entry is then
 * created with the bag's count, followed by bag items that have a template, are marked for bag
 * display and have a positive count. Finally the first fixed slot is toggled on and its details
 * are shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FrameWork;

public class UIBagItemList : MonoBehaviour
{

    UIScrollView m_scrollView;
    UIGrid m_grid;
    public Transform m_item;
    Utils.SimplePool<UIBagItem> m_itemPool;
    /// <summary>
    /// These entries always appear. They are named by list index 0 to 4, so the numeric sort puts
    /// them first, in this order, ahead of items named by a template ID above 4.
    /// </summary>
    public static List<int> FixedItem = new List<int>() 
    { 
        8201,
        4021,
        4014,
        4020,
        4022
    };

    void Awake()
    {
        m_itemPool = new Utils.SimplePool<UIBagItem>(m_item);

        m_scrollView = transform.GetComponent<UIScrollView>();
        m_grid = transform.Find("Grid").GetComponent<UIGrid>();
        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = OnSortyByName;

        Utils.Register(UIGameMsgType.UINotify_Response_Success, this, OnResponSuccess);
        Utils.Register(UIGameMsgType.UINotify_Update_ExchangeItem, this, OnResponSuccess);
    }

    /// <summary>
    /// Names must parse as integers, and the order is numeric, so "10" comes after "9".
    /// </summary>
    int OnSortyByName(Transform a, Transform b)
    {
        return int.Parse(a.name).CompareTo(int.Parse(b.name));
    }

    void OnEnable()
    {
        InitItemList();
    }

    /// <summary>
    /// 加载背包道具列表
    /// </summary>
    void InitItemList()
    {
        m_itemPool.DestoryAll();

        for (int i = 0; i < FixedItem.Count; i++)
        {
            InitItem(i.ToString(), new Item(FixedItem[i], Singleton<Bag>.Instance().GetItemNum(FixedItem[i])));
        }

        foreach (Item item in Singleton<Bag>.Instance().Data.Values)
        {

            //依次过滤特定的道具
            if (FixedItem.Exists(i => i == item.ItemTemplateId))
            {
                continue;
            }

            ItemTemplate temp = FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId];
            if (temp == null)
            {
                continue;
            }
            if (!temp.isBagShow)
            {
                continue;
            }
            if (item.Num <= 0)
            {
                continue;
            }
            InitItem(item.ItemTemplateId.ToString(), item);
        }
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        // Pool entries are keyed by template ID, so the first fixed slot is looked up by its ID,
        // not by its index name.
        m_itemPool.Dic[FixedItem[0].ToString()].GetComponent<UIToggle>().value = true;
        m_itemPool.Dic[FixedItem[0].ToString()].OnShowItemDetail(null);
    }

    void InitItem(string name, Item item)
    {       
        m_itemPool.Create(item.ItemTemplateId.ToString(), m_grid.transform, Vector3.zero, name)
            .InitItem(item);
    }

    private void OnResponSuccess(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitItemList();
    }

}
