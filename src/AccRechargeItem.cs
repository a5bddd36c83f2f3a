/*
 * Shows one reward card: the icon resized and scaled to 0.8, the count and name, and at most one
 * of four status markers chosen by an integer state.
 */
using UnityEngine;
using FrameWork;

public class AccRechargeItem : MonoBehaviour
{
    [SerializeField]
    UISprite _spIcon;
    [SerializeField]
    UILabel _lbNum;
    [SerializeField]
    UILabel _lbName;
    [SerializeField]
    Transform _tfHas;
    [SerializeField]
    Transform _tfCan;
    [SerializeField]
    Transform _tfOver;
    [SerializeField]
    Transform _tfWant;

    public void setItem(Item item, int state)
    {
        Utils.SetIcon(_spIcon, item);
        Utils.ResizeSprit(_spIcon, 96, 72);
        _spIcon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        _lbNum.text = item.Num.ToString();
        _lbName.text = item.ItemConfig.Name;

        // All four markers are hidden first so a reused card keeps nothing from an earlier call.
        // State 0 shows the over marker, 1 can, 2 has and 3 want; 4, the default -1 and any other
        // value leave all four hidden.
        Utils.SetActive(_tfHas, false);
        Utils.SetActive(_tfCan, false);
        Utils.SetActive(_tfOver, false);
        Utils.SetActive(_tfWant, false);
        if (state == 0)
        {
            Utils.SetActive(_tfOver, true);
        }
        else if (state == 1)
        {
            Utils.SetActive(_tfCan, true);
        }
        else if (state == 2)
        {
            Utils.SetActive(_tfHas, true);
        }
        else if (state == 3)
        {
            Utils.SetActive(_tfWant, true);
        }
        else if (state == 4)
        {
        }
    }
}
