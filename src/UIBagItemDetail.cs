/*
 * Shows the selected bag item's icon, name and description, and decides which of two action
 * buttons appear. ShowItemDetail stores the item and its template, and the click handlers
 * OnUseItem and OnPresent later read them, so it must run before either button is pressed. The use
 * button appears only for the two template IDs that get use text. The present button either opens
 * recharge or runs VIP and minimum-count checks before asking for the donate view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SimpleJson;
using FrameWork;


public class UIBagItemDetail : MonoBehaviour
{
    [NguiBufField(0)]
    UISprite m_itemicon;
    [NguiBufField(1)]
    UILabel m_name;
    [NguiBufField(2)]
    UILabel m_desc;
    [NguiBufField(3)]
    Transform m_presented;
    [NguiBufField(4)]
    UILabel m_presetntedLabel;
    [NguiBufField(5)]
    Transform m_btnUseItem;
    [NguiBufField(6)]
    UILabel m_labUseItem;
    string m_defaulticon;


    Item m_item;
    ItemTemplate m_itemTemp;
    /// <summary>
    /// Captured when the component is constructed; OnPresent reads the player's VIP level through
    /// this reference.
    /// </summary>
    FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        // The sprite set in the prefab is kept so ShowItemDetail can restore it when an item has
        // no template.
        m_defaulticon = m_itemicon.spriteName;
        Utils.OnClick(m_presented, OnPresent,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnUseItem, OnUseItem, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnUseItem(GameObject go)
    {
        switch (m_item.ItemTemplateId)
        {
            case 4601:  //邀请码道具使用
                Singleton<InviteRoomMgr>.Instance().CheckRoomExist(true);
                break;
            case 4022://核弹道具合成
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearCompose, true);
                break;
        }
    }

    void OnPresent(GameObject go)
    {
        switch (m_itemTemp.JumpingType)
        {
            case 1:
                Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, 6);
                break;
            default:
                {
                    VipTemplate vipTemp = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[player.VIP];
                    List<VipTemplate> vipList = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.GetTotalDic;
                    int donateVipLevel = 0;
                    // Finds the first template in list order with IsDonate set. Its level is used
                    // only as the number in the pop-up, so if no tier allows donating the pop-up
                    // shows 0.
                    foreach (VipTemplate vip in vipList)
                    {
                        if (vip.IsDonate)
                        {
                            donateVipLevel = vip.VipLevel;
                            break;
                        }
                    }
                    // Checks run in order: the player's own VIP tier must allow donating, the item
                    // must have a positive minimum, and the player must hold at least that many.
                    // Each failure shows a pop-up and stops.
                    if (!vipTemp.IsDonate)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_VipLevel", donateVipLevel.ToString());
                        return;
                    }
                    if (m_itemTemp.MinDonateNums <= 0)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Not_Donate");
                        return;
                    }
                    if (m_itemTemp.MinDonateNums > m_item.Num)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_MinNums", m_itemTemp.MinDonateNums.ToString());
                        return;
                    }
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_Donate_View, m_item);
                    break;
                }
        }
    }

    public void ShowItemDetail(Item item)
    {
        // Calls that arrive while the panel is hidden are dropped, and m_item and m_itemTemp keep
        // their previous values.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        m_item = item;
        m_itemTemp = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_item.ItemTemplateId];
        // With no template, the icon reverts to the prefab default and the texts are cleared; the
        // buttons keep the state the previous item left.
        if (m_itemTemp == null)
        {
            m_itemicon.spriteName = m_defaulticon;
            m_desc.text = string.Empty;
            m_name.text = string.Empty;
            return;
        }

        m_itemicon.spriteName = m_itemTemp.Icon;
        Utils.ResizeSprit(m_itemicon, 120, 120);
        m_desc.text = m_itemTemp.Disc;
        m_name.text = m_itemTemp.Name;

        switch (m_item.ItemTemplateId)
        {
            case 4601:
                {
                    m_labUseItem.text = "TEXT_PLAYERMSG_BAG_USE";
                    break;
                }
            case 4022:
                {
                    m_labUseItem.text = "TEXT_PLAYERMSG_BAG_COMPOSE";
                    break;
                }
            default:
                m_labUseItem.text = String.Empty;
                break;
        }
        // Button visibility follows the label: empty text hides the button, so only template IDs
        // given a text key above get a use button.
        Utils.SetActive(m_btnUseItem, !String.IsNullOrEmpty(m_labUseItem.text));
        
        //显示底部按钮
        m_presetntedLabel.text = String.Empty;
        // The label starts empty, so the present button stays hidden unless a switch enables it.
        // JumpingType 1 needs the item-exchange version switch; other types need the server
        // present switch and a positive MinDonateNums.
        switch (m_itemTemp.JumpingType)
        {
            case 1:
                if (Singleton<VersionSwitch>.Instance().OpenItemexchange)
                {
                m_presetntedLabel.text = "TEXT_PLAYERMSG_BAG_JMUP1";
                  }
                break;
            default:
                if (Singleton<ServerSwitch>.Instance().OpenPresentProp && m_itemTemp.MinDonateNums > 0)
                {
                m_presetntedLabel.text = "TEXT_PLAYERMSG_BAG_SEND";

                }
                break;
        }
        Utils.SetActive(m_presented, !String.IsNullOrEmpty(m_presetntedLabel.text));
    }


}
