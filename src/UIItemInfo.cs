/*
 * Shows one item's icon, background and formatted count. Awake binds the fields by index through
 * NguiBuf, so InitData only works after Awake. Template 1001 always gets the green background
 * sprite; every other item uses its own IconBG.
 */
using UnityEngine;
using FrameWork;

public class UIItemInfo : MonoBehaviour {

    [NguiBufField(new int[] { 0 })]
    Transform m_tfSelf;

    [NguiBufField(new int[] { 1 })]
    UISprite m_spBG;
    
    [NguiBufField(new int[] { 2 })]
    UISprite m_spIcon;

    [NguiBufField(new int[] { 3 })]
    UILabel m_labNum;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this,gameObject);
    }

    public void InitData(Item data)
    {
        Utils.SetIcon(m_spIcon, data);
        if (data.ItemTemplateId == 1001)
        {
            m_spBG.spriteName = "bp_item_green";
        }
        else
        {
            m_spBG.spriteName = data.IconBG;
        }
        
        
        m_labNum.text = Utils.FormartGoldNum(data.Num);
    }

}
