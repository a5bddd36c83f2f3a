/*
 * Fills an item icon and count label. The Item-based overloads resolve the sprite through
 * Utils.SetIcon, resize it to native size and abbreviate the count. The sprite-name overload sets
 * both directly.
 */
using UnityEngine;

public class UINewItemIcon : MonoBehaviour 
{
    /// <summary>
    /// 道具图标
    /// </summary>
    [SerializeField]
    private UISprite m_spIcon;

    /// <summary>
    /// 道具数量
    /// </summary>
    [SerializeField]
    private UILabel m_labNum;


    public void Set(int itemId, int num)
    {
        Set(new Item(itemId, num));
    }

    public void Set(Item item)
    {
        Utils.SetIcon(m_spIcon, item);
        m_spIcon.MakePixelPerfect();
        // The count goes through SwitchMoneyNumbers with 100000, while the sprite-name overload
        // prints the raw number.
        m_labNum.text = Utils.SwitchMoneyNumbers(item.Num, 100000);
    }

    public void Set(string spriteName, int num)
    {
        m_spIcon.spriteName = spriteName;
        m_labNum.text = num.ToString();
    }

}
