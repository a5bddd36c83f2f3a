/*
 * Confirmation popup shown after a recharge. SetDiamondNums takes the returned purchase record,
 * plays a sound, shows the amount paid, and picks the item text and icon by item type. The confirm
 * button closes the popup through OnClose.
 */
using FrameWork;
using UnityEngine;

public class UIChargeSucess : UIPopBase
{
    UILabel m_labRmb;  //确认框 花费的金钱数
    UILabel m_labItem; //确认框 购买的物品数和 名字
    Transform m_sure;  //确定按键
    ChargePop m_pop;   //充值回来的实体
    UISprite m_icon;

    void Awake()
    {
        m_labRmb = transform.Find("Labs/TopLab/Label2").GetComponent<UILabel>();
        m_labItem = transform.Find("Labs/TopLab/Label4").GetComponent<UILabel>();
        m_sure = transform.Find("SureButton");
        m_icon = transform.Find("IconShow/Icon").GetComponent<UISprite>();

        Utils.OnClick(m_sure.transform, g =>
        {
            OnClose(0);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void SetDiamondNums(ChargePop pop)
    {
        isPlaying = true;
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_004_SIGN, false);
        m_pop = pop; //充值回来的实体
        // The paid amount is inserted into the localized currency format string.
        m_labRmb.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), m_pop.itemPrice);
        // Types 3 and 11 show an abbreviated coin amount with the coin icon. Types 5, 6, 7 and 10
        // each have their own text and icon, and 7 and 10 use the record's own description. Every
        // other type falls back to the diamond text and icon.
        if (m_pop.itemType == 3)
        {
            // The count is abbreviated by SwitchMoneyNumbers with a 1000000 threshold.
            m_labItem.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_06"), Utils.SwitchMoneyNumbers(m_pop.itemNums, 1000000));
            m_icon.spriteName = "JinBi4";
        }
        else if (m_pop.itemType == 5)
        {
            m_labItem.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_07"), m_pop.itemNums);
            m_icon.spriteName = "JinBi4";
            m_icon.spriteName = "icon_Noble";
        }
        else if (m_pop.itemType == 6)
        {
            m_labItem.text = Localization.Get("TEXT_CHARGESUCCESS_08");
            m_icon.spriteName = "BaoXiang_8";
        }
        else if (m_pop.itemType == 7)
        {
            m_labItem.text = m_pop.itemDes;
            m_icon.spriteName = "img_tbdk_01";
        }
        else if (m_pop.itemType == 10)
        {
            m_labItem.text = m_pop.itemDes;
            m_icon.spriteName = "img_tbdk_01";
        }
        else if (m_pop.itemType == 11)
        {
            m_labItem.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_06"), Utils.SwitchMoneyNumbers(m_pop.itemNums, 1000000));
            m_icon.spriteName = "JinBi4";
        }
        else
        {
            m_labItem.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_09"), m_pop.itemNums);
            m_icon.spriteName = "ZuanShi4";
        }
        // Resizes the sprite to its own native size, because the chosen icon varies by item type.
        m_icon.MakePixelPerfect();
    }
}
