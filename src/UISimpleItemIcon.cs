/*
 * Draws one item as an icon, a count label and an optional background. InitView deserializes the
 * fields on every call, so it does not depend on Awake.
 */
using UnityEngine;

public class UISimpleItemIcon : MonoBehaviour
{
    [NguiBufField(0)]
    UISprite m_icon;
    [NguiBufField(1)]
    UILabel m_labNum;
    [NguiBufField(2)]
    UISprite m_iconBg;

    public void InitView(Item it, int iconSize = 69, int labelType = 0, bool showBg = false)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.SetIcon(m_icon, it, iconSize);

        // labelType 0 shows the plain count, 1 formats it through TEXT_XNUM_01, and any other
        // value leaves the label as it is.
        if (labelType == 0)
            m_labNum.text = it.Num.ToString();
        else if (labelType == 1)
            m_labNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), it.Num);

        if (showBg)
        {
            // Template id 1001 always gets the "bp_item_green" background; other items use their
            // own IconBG.
            if (it.ItemTemplateId == 1001)
                m_iconBg.spriteName = "bp_item_green";
            else
                m_iconBg.spriteName = it.IconBG;
        }
    }
}
