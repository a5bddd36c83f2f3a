/*
 * Drives the fish-lock prop for item 4011 and keeps a per-seat countdown of how long each lock
 * lasts. Own use sets this seat's countdown to EffectTime and applies status 0 to its
 * LockFishSkill. Reports from other seats carry status 0 or 1 and are passed to that seat's skill.
 * Update counts each active seat down and, when one reaches zero, broadcasts and applies a status
 * 2 message for that seat.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class PropsLockFish : UIItem
{
    /// <summary>
    /// Seconds left on each seat's lock, indexed by chair id, so chair ids must lie in 0..3; a
    /// value of zero or less means no lock is running.
    /// </summary>
    private float[] m_playerLockCount = new float[4];

    private void Awake()
    {
        this.m_useItem = new UseItem(4011, 30008, new System.Action(this.UseItem), null);
        this.BaseAwake();
    }

    protected sealed override void ClickProp(object obj)
    {
        if (base.m_player.Level < base.m_unlockLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE4");
        }
        else
        {
            base.ClickProp(this);
        }
    }

    private void OnEnable()
    {
        this.BaseOnEnable();
        // The count is refreshed on every enable as well as after own use.
        this.ReFreshNum();
    }

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject obj2 = (JsonObject) obj;
        int num = Convert.ToInt32(obj2["chairID"]);
        int num2 = Convert.ToInt32(obj2["itemID"]);
        int num3 = Convert.ToInt32(obj2["status"]);
        // Reports from the own seat are skipped, because UseItem already starts that seat's
        // countdown.
        if (num != base.m_player.ChairId)
        {
            if (num2 == base.m_useItem.ItemId)
            {
                // Status 0 starts a lock and status 1 is forwarded without touching the countdown;
                // any other status is ignored.
                if ((num3 == 0) || (num3 == 1))
                {
                    ItemTemplate template = ItemTemplateMgr.Dic[base.m_useItem.ItemId];
                    if (num3 == 0)
                    {
                        // A repeated status 0 restarts the countdown at the full EffectTime
                        // instead of adding to it.
                        this.m_playerLockCount[num] = template.EffectTime;
                    }
                    if ((base.m_player.ChairId != num) && Singleton<GameMgr>.Instance().HasPlayer(num))
                    {
                        Singleton<GameMgr>.Instance().UIPlayerList[num].LockFishSkill.SetLockState(obj2);
                    }
                }
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < 4; i++)
        {
            if (this.m_playerLockCount[i] > 0f)
            {
                // For example, an EffectTime of 10 at 60 frames per second drops by about 1/60
                // each frame and ends after about 10 seconds.
                this.m_playerLockCount[i] -= Time.deltaTime * 1f;
                // The end fires once per lock, on the first frame the value reaches zero or below,
                // and it stays there until the next status 0.
                if (this.m_playerLockCount[i] <= 0f)
                {
                    JsonObject param = new JsonObject();
                    // The end message uses the same status, chairID and itemID keys that
                    // OnUseProps reads.
                    param["status"] = "2";
                    param["chairID"] = i;
                    param["itemID"] = base.m_useItem.ItemId;
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_onUseProp, param);
                    Singleton<GameMgr>.Instance().UIPlayerList[i].LockFishSkill.SetLockState(param);
                }
            }
        }
    }

    private void UseItem()
    {
        JsonObject param = new JsonObject();
        param["status"] = "0";
        param["chairID"] = base.m_player.ChairId;
        param["itemID"] = base.m_useItem.ItemId;
        ItemTemplate template = ItemTemplateMgr.Dic[base.m_useItem.ItemId];
        // Own use starts this seat's countdown locally, since OnUseProps ignores own-seat reports.
        this.m_playerLockCount[base.m_player.ChairId] = template.EffectTime;
        Singleton<GameMgr>.Instance().UIPlayerList[base.m_player.ChairId].LockFishSkill.SetLockState(param);
        base.transform.GetComponent<BoxCollider>().enabled = false;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
        this.ReFreshNum();
    }
}
