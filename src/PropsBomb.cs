/*
 * Drives the single-bomb prop button for item 30027, whose use is consumed from item 4014. Shared
 * setup and click handling come from BaseAwake, BaseOnEnable and base.ClickProp, with a level
 * check added in front. After each use, UseItem runs a cooldown tween on the CD overlay.
 * Fish-formation messages restart that overlay for a computed lockout time. A use broadcast for
 * the local player's chair locks the button for 2.8 seconds.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using System.Collections;



public class PropsBomb : UIItem
{
    private void Awake()
    {
        // UseItem is passed as the callback, so the cooldown tween starts when the use completes.
        m_useItem = new UseItem(4014, 30027, UseItem);

        // Must run after m_useItem is assigned, since the base setup reads it.
        BaseAwake();
        Utils.Register(UIGameMsgType.UINotify_FishFormationComeType, this, ClearFishMsg);
    }

    private void OnEnable()
    {
        BaseOnEnable();
    }

    protected override void UseItem()
    {
        if (!gameObject.activeInHierarchy) { return; }

        FlyTween.Build(gameObject).SetOnValueChange(1f, 0f, CallOnUpdate).SetTotalTime(m_useItem.itemTem.ItemCD)
           .SetOnComplete((g) =>
           {
               CallOnComplete();
           }).Run();
    }

    //全屏炸弹进CD
    private void ClearFishMsg(object obj)
    {
        m_isDisable = true;
        m_unUseTime = ClearFishLastTime((int)obj);

        // Removes any running cooldown so this lockout fully replaces it; completion re-enables
        // the button and zeroes m_unUseTime.
        FlyTween.Stop(gameObject);
        FlyTween.Remove(gameObject);
        m_cd.fillAmount = 1f;
        FlyTween.Build(gameObject).SetOnValueChange(1f, 0f, CallOnUpdate).SetTotalTime(m_unUseTime)
            .SetOnComplete((g) =>
            {
                CallOnComplete();
                m_unUseTime = 0;
            }).Run();
    }

    /// <summary>
    /// 点击道具 
    /// </summary>
    /// <param name="obj"></param>
    protected sealed override void ClickProp(object obj)
    {
        ///检查等级
        if (m_player.Level < m_unlockLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE7");
            return;
        }

        // The level gate runs before the base click logic, so locked players never reach the use
        // path.
        base.ClickProp(this);

    }

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject json = (JsonObject)obj;
        int uchairID = Utils.GetInt(json, MessageKey.chairID);
        int itemID = Utils.GetInt(json, MessageKey.itemID);
        // Ignores broadcasts about other item ids.
        if (itemID != m_useItem.ItemId) { return; }

        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(uchairID))
        {
            StartCoroutine(DelayUnenable());
        }
    }

    /// <summary>
    /// A 2.8-second lock with a full overlay, set by the local player's own use broadcast.
    /// </summary>
    private IEnumerator DelayUnenable()
    {
        m_isDisable = true;
        m_cd.fillAmount = 1.0f;
        yield return new WaitForSeconds(2.8f);
        m_isDisable = false;
        m_cd.fillAmount = 0.0f;
    }
}
