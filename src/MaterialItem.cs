/*
 * Shows one material icon, with the amount the player holds taken from
 * Activity1016Info.MaterialInfo by matching ItemTemplateId. SetMaterialItem shows "held/required",
 * colored by whether the held amount covers the requirement, and toggles a trailing plus sign;
 * SetMaterialInfoItem shows only the held amount. If no held entry matches, the label keeps its
 * previous text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialItem : MonoBehaviour
{
    [SerializeField]
    private UISprite mMaterialIcon;
    [SerializeField]
    private UILabel mMaterialNum;
    [SerializeField]
    private Transform mPlusSign;

    public void SetMaterialItem(Item item, bool isShow)
    {
        Utils.SetIcon(mMaterialIcon, item);
        List<Item> list = Singleton<Activity1016Info>.Instance().MaterialInfo;
        for (int i = 0; i < list.Count;++i)
        {
            if (list[i].ItemTemplateId == item.ItemTemplateId)
            {
                // For example, holding 3 of a required 5 shows "3/5" with the shortfall color tag.
                if (list[i].Num >= item.Num)
                {
                    mMaterialNum.text = string.Format("[00C500FF]{0}/{1}", list[i].Num, item.Num);
                }
                else
                {
                    mMaterialNum.text = string.Format("[C80100FF]{0}/{1}", list[i].Num, item.Num);
                }
            }
        }

        SetPlusSign(isShow);
    }

    public void SetMaterialInfoItem(Item item)
    {
        Utils.SetIcon(mMaterialIcon, item);
        List<Item> list = Singleton<Activity1016Info>.Instance().MaterialInfo;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].ItemTemplateId == item.ItemTemplateId)
            {
                mMaterialNum.text = list[i].Num.ToString();
            }
        }
    }

    private void SetPlusSign(bool isShow)
    {
        Utils.SetActive(mPlusSign, isShow);
    }
}
