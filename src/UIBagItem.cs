/*
 * Displays one bag slot. InitItem fills the icon, count and selection state for an item, and wires
 * a click that passes the item to the detail panel found under the enclosing UIBagView. Awake must
 * run first so that NguiBuf binds the four tagged fields.
 */
using UnityEngine;
using System;
using FrameWork;



[AddComponentMenu("Game/UIBagItem")]
public class UIBagItem : MonoBehaviour
{
    [NguiBufField(0)]
    UIToggle m_isSelect;
    [NguiBufField(1)]
    UILabel m_num;
    [NguiBufField(2)]
    UISprite m_icon;
    [NguiBufField(3)]
    UISprite m_bgSp;

    int m_id;

    Item m_item;

    UIBagItemDetail m_itemDetails;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
    }

    public void InitItem(Item item)
    {
        m_item = item;
        m_itemDetails = NGUITools.FindInParents<UIBagView>(gameObject).transform.GetComponentInChildren<UIBagItemDetail>();

        m_id = m_item.ItemTemplateId;


        m_icon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_item.ItemTemplateId].Icon;
        Utils.ResizeSprit(m_icon, 90, 90);
        m_num.text = m_item.Num.ToString();
        m_isSelect.value = false;
        // The background sprite marks entries of UIBagItemList.FixedItem, which the list shows
        // even when the count is zero.
        Utils.SetActive(m_bgSp, UIBagItemList.FixedItem.Contains(m_id));
       Utils.OnClick(transform, OnShowItemDetail,EN_MUSIC_TYPE.MUSIC_001_BUTTON);

    }

    public void OnShowItemDetail(GameObject go)
    {
        if (m_itemDetails != null)
        {
             m_itemDetails.ShowItemDetail(m_item);
        }
    }

}
