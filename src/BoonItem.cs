/*
 * Fills one reward cell from an Item: its icon, sized through a 96-by-72 resize call, its count
 * and its configured name.
 */
using UnityEngine;

public class BoonItem : MonoBehaviour
{
    [SerializeField]
    UISprite _spIcon;
    [SerializeField]
    UILabel _lbNum;
    [SerializeField]
    UILabel _lbName;

    public void setItem(Item item)
    {
        Utils.SetIcon(_spIcon, item, -1);
        Utils.ResizeSprit(_spIcon, 96, 72);
        _lbNum.text = item.Num.ToString();
        _lbName.text = item.ItemConfig.Name;
    }
}
