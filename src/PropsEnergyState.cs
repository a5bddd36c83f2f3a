/*
 * Drives the energy-cannon prop button for item 4012 and shows the energy state on whichever seat
 * uses it. Own use arrives through UseItem, which sets the state on this player's seat, locks the
 * button and runs the cooldown. Reports from other seats arrive in OnUseProps and set the same
 * state on that seat for the template's EffectTime.
 */
using System;
using SimpleJson;
using UnityEngine;

public class PropsEnergyState : UIItem
{
    /// <summary>
    /// Holds the last EffectTime taken from another seat's report; only OnUseProps writes it.
    /// </summary>
    private float m_lockLastTime;

    private void Awake()
    {
        this.m_useItem = new UseItem(4012, 30015, new System.Action(this.UseItem), null);
        this.BaseAwake();
    }

    protected sealed override void ClickProp(object obj)
    {
        if (base.m_player.Level < base.m_unlockLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE3");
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

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject obj2 = (JsonObject) obj;
        int num = Convert.ToInt32(obj2["chairID"]);
        int num2 = Convert.ToInt32(obj2["itemID"]);
        // Reports from this player's own seat are skipped here, because the own seat gets its
        // state in UseItem.
        if (num != base.m_player.ChairId)
        {
            if (num2 == base.m_useItem.ItemId)
            {
                if (!Singleton<GameMgr>.Instance().CheckUserPlayerChairId(num))
                {
                    ItemTemplate template = ItemTemplateMgr.Dic[4012];
                    this.m_lockLastTime = (float) template.EffectTime;
                    // A chair with no player in GameMgr gets no state, so UIPlayerList is never
                    // read for an empty chair.
                    if (Singleton<GameMgr>.Instance().HasPlayer(num))
                    {
                        Singleton<GameMgr>.Instance().UIPlayerList[num].EnergySkill.SetEnergyState(num, template.EffectTime);
                    }
                }
            }
        }
    }

    private void UseItem()
    {
        ItemTemplate template = ItemTemplateMgr.Dic[4012];
        Debuger.Log("接收到服务器发来的使用能量炮消息,持续时间");
        // The same HasPlayer check guards the local seat before its EnergySkill is reached.
        if (Singleton<GameMgr>.Instance().HasPlayer(base.m_player.ChairId))
        {
            Singleton<GameMgr>.Instance().UIPlayerList[base.m_player.ChairId].EnergySkill.SetEnergyState(base.m_player.ChairId, template.EffectTime);
        }
        // With the collider off, the button ignores clicks for the whole cooldown.
        base.transform.GetComponent<BoxCollider>().enabled = false;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
        this.ReFreshNum();
    }
}
