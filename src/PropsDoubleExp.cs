/*
 * Drives the double-experience prop button for item 4001. A click is gated by player level. A
 * granted use broadcasts the item id, locks the button, runs its cooldown and refreshes the count.
 */
using System;
using FrameWork;
using UnityEngine;

public class PropsDoubleExp : UIItem
{
    private void Awake()
    {
        this.m_useItem = new UseItem(4001, 30001, new System.Action(this.UseItem), null);
        this.BaseAwake();
    }

    protected sealed override void ClickProp(object obj)
    {
        if (base.m_player.Level < base.m_unlockLevel)
        {
            // The level is joined straight to the text, so an unlock level of 5 shows "5level to
            // unlock".
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(base.m_unlockLevel + "level to unlock");
        }
        else
        {
            base.ClickProp(this);
        }
    }

    private void OnEnable()
    {
        this.BaseOnEnable();
    }

    private void UseItem()
    {
        // With the collider off, the button takes no clicks while the cooldown fill runs.
        base.transform.GetComponent<BoxCollider>().enabled = false;
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Use_Item, base.m_useItem.ItemId);
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
        this.ReFreshNum();
    }
}
