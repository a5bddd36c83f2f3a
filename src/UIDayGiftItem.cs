/*
 * Displays one reward item in a daily gift list: its icon, background, count, an optional
 * extra-gift marker and a cover overlay. Fields are bound from NguiBuf in Awake, before InitItem
 * and IsShowMengPi are called.
 */
using UnityEngine;
using FrameWork;

public class UIDayGiftItem : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    private UISprite m_itemBG;
    [NguiBufField(new int[] { 1 })]
    private UISprite m_itemIcon;
    [NguiBufField(new int[] { 2 })]
    private UILabel m_itemNum;

    [NguiBufField(new int[] { 3 })]
    private UISprite m_zengPinSprite;
    [NguiBufField(new int[] { 4 })]
    private UISprite m_mengpiSprite;
    ItemTemplate m_item;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitItem(bool isExtro, Item item)
    {
        Utils.SetActive(m_zengPinSprite, isExtro);

        m_item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId];
        Utils.SetIcon(m_itemIcon, item);
        m_itemIcon.GetComponent<UISprite>().MakePixelPerfect();
        // Item id 1001 always gets the fixed yellow background; other items use their template's
        // IconBG.
        m_itemBG.spriteName = (item.ItemTemplateId == 1001 ? "bp_item_yellow" : m_item.IconBG);
        m_itemNum.text = Utils.SwitchMoneyNumbers(item.Num, 100000);
    }

    //根据不同判断，是否显示膜
    public void IsShowMengPi(int times)
    {
        // Example: times 0 shows the overlay; times 1 or more hides it.
        if (times < 1)
        {
            Utils.SetActive(m_mengpiSprite, true);
        }
        else if (times >= 1)
        {
            Utils.SetActive(m_mengpiSprite, false);
        }
    }
}
