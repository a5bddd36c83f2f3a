/*
 * Keeps the equipment button's icon on the player's current equipment. In Onload it finds the icon
 * and subscribes to gun-type changes, then repaints straight away; each change repaints again.
 */
using UnityEngine;
using FrameWork;

public class UIEquipmentButton : UIOpenHelper
{
    private UISprite m_equipmentIcon;

    protected override void Onload()
    {
        m_equipmentIcon = transform.Find("icon").GetComponent<UISprite>();
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Change_GunType, this, OnChangeGunType);
        OnChangeGunType();
    }

    void OnChangeGunType(object obj = null)
    {
        InitItem(Singleton<GameMgr>.Instance().Self.Equipment);
    }

    void InitItem(Equipment equipment)
    {
        // When the player has no equipment, the previous icon stays.
        if (equipment != null)
        {
            ItemTemplate temp = equipment.IemTemplate;
            m_equipmentIcon.spriteName = temp.Icon;
            // Forces the icon to 100×100 whatever the sprite's own size.
            Utils.ResizeSprit(m_equipmentIcon, 100, 100);
        }
    }
}
