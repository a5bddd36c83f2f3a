/*
 * Drives one full-screen bomb button whose quantity comes from its transform name, for example 1,
 * 5 or 10. Clicking it checks lock level and bag stock, then uses the item through UseItem or
 * sends a multi-use request to the server. A cooldown tween then dims the button until
 * CallOnComplete re-enables it. Incoming fish-formation messages and use-prop broadcasts also lock
 * the button for a while. m_isDisable is the shared flag that every path sets and clears.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using System.Collections;



public class FullScreenBomb : UIItem
{
    private void Awake()
    {
        // The object name doubles as the quantity; it picks the item id here and the bag count
        // needed in ClickProp.
        int index = Utils.TryParseInt(transform.name);
        int id = ChoiceItemID(index);
        // Only the 30027 variant passes UseOneItem as a callback, so only single uses run the
        // cooldown through it.
        if (id == 30027)
        {
            m_useItem = new UseItem(4014, id, UseOneItem);
        }
        else
        {
            m_useItem = new UseItem(4014, id);
        }
        

        // Requires a child named "CD" holding a UISprite; its fillAmount is the cooldown overlay
        // driven by every tween below.
        m_cd = transform.Find("CD").GetComponent<UISprite>();
        m_isDisable = false;
        // Cached once; ClickProp compares the player's level against it on every click.
        m_unlockLevel = m_useItem.itemTem.UnLockRank;
        // The formation message carries an int that ClearFishLastTime turns into the lockout
        // duration.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_FishFormationComeType, this, ClearFishMsg);

        Utils.Register(UIGameMsgType.UINotify_onUseProp, this, OnUseProps);



        Utils.OnClick(transform, ClickProp);
    }

    //全屏炸弹进CD
    private void ClearFishMsg(object obj)
    {
        Debuger.Log("道具接收到清场的消息" + obj.ToString());
        m_isDisable = true;
        // The cast expects the message payload to be a boxed int.
        m_unUseTime = ClearFishLastTime((int)obj);

        // Stops and removes any running cooldown first, so the formation lockout replaces it
        // rather than racing it.
        FlyTween.Stop(gameObject);
        FlyTween.Remove(gameObject);
        m_cd.fillAmount = 1f;
        // Fill runs from 1 to 0 over m_unUseTime; on completion the button re-enables and the
        // stored time resets to 0.
        FlyTween.Build(gameObject).SetOnValueChange(1f, 0f, CallOnUpdate).SetTotalTime(m_unUseTime)
            .SetOnComplete((g) =>
            {
                CallOnComplete();
                m_unUseTime = 0;
            }).Run();
    }

    private void UseOneItem()
    {
        // Building a tween on an inactive object is skipped, which leaves the button in whatever
        // state it had.
        if (!gameObject.activeInHierarchy) { return; }

        FlyTween.Build(gameObject).SetOnValueChange(1f, 0f, CallOnUpdate).SetTotalTime(m_useItem.itemTem.ItemCD).SetOnComplete((g) =>
        {
            CallOnComplete();
        }).Run();
    }
   

    protected override void CallOnComplete()
    {
        transform.GetComponent<BoxCollider>().enabled = true;
        m_cd.fillAmount = 0;
        m_isDisable = false;
    }

    /// <summary>
    /// Maps name index to item id: 1 gives 30027, 5 gives 30028, 10 gives 30029, and any other
    /// value, including a failed parse, falls back to 30027.
    /// </summary>
    private int ChoiceItemID(int transFormID)
    {
        int bombItemId;
        switch (transFormID)
        {
            case 1:
                bombItemId = 30027;
                break;
            case 5:
                bombItemId = 30028;
                break;
            case 10:
                bombItemId = 30029;
                break;
            default:
                bombItemId = 30027;
                break;
        }

        return bombItemId;
    }
    /// <summary>
    /// 点击道具 
    /// </summary>
    /// <param name="obj"></param>
    protected sealed override void ClickProp(object obj)
    {
        // Clicks are swallowed while a cooldown or lockout is active, and below the unlock level a
        // guide pop-up is shown instead.
        if (m_isDisable) { return; }
        ///检查等级
        if (m_player.Level < m_unlockLevel) { Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE7"); return; }

        // The requested count is stored globally on EffectMngr, defaulting to 1 if the name is not
        // numeric. For example, the name "10" needs at least 10 of item 4014 in the bag.
        EffectMngr.Instance().LastFullScreenBombCount = Utils.TryParseIntDefault(transform.name, 1);
        if (EffectMngr.Instance().LastFullScreenBombCount > Singleton<Bag>.Instance().GetItemNum(4014))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("炸弹数量不足");
            return;
        }

        ///发使用请求
        if (EffectMngr.Instance().LastFullScreenBombCount < 5)
        {
            // Counts below 5 are forced to 1, so this path always uses exactly one item through
            // UseItem.
            EffectMngr.Instance().LastFullScreenBombCount = 1;

            // The collider is turned off before use so repeated taps cannot fire again;
            // CallOnComplete turns it back on.
            transform.GetComponent<BoxCollider>().enabled = false;
            m_useItem.StartUse();
        }
        else
        {
            // Counts of 5 or more go straight to the server with the parsed count, and the local
            // cooldown starts at once without waiting for a reply.
            MonoSingleton<NetMgr>.Instance().OnUseMoreThanOneProps(m_useItem.ItemId, Utils.TryParseInt(transform.name));
            transform.GetComponent<BoxCollider>().enabled = false;
            FlyTween.Build(gameObject).SetOnValueChange(1f, 0f, CallOnUpdate).SetTotalTime(m_useItem.itemTem.ItemCD).SetOnComplete((g) =>
            {
                CallOnComplete();
            }).Run();
        }

        

    }
    protected sealed override void OnUseProps(object obj)
    {
        JsonObject json = (JsonObject)obj;
        int uchairID = System.Convert.ToInt32(json[MessageKey.chairID]);
        int itemID = System.Convert.ToInt32(json[MessageKey.itemID]);
        // Broadcasts for other items are ignored, so each button only reacts to its own item id.
        if (itemID != m_useItem.ItemId) { return; }

        // Only the local player's own use triggers the short lockout; other seats' uses are
        // ignored.
        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(uchairID))
        {
            StartCoroutine(DelayUnenable());
        }
    }

    /// <summary>
    /// Locks the button with a full overlay for 2 seconds, then clears both. This is independent of
    /// any cooldown tween.
    /// </summary>
    private IEnumerator DelayUnenable()
    {
        m_isDisable = true;
        m_cd.fillAmount = 1.0f;
        yield return new WaitForSeconds(2.0f);
        m_isDisable = false;
        m_cd.fillAmount = 0.0f;
    }
}
