/*
 * Drives the nuclear bomb prop for item 4021. Awake builds its UseItem and subscribes to the
 * fish-formation message, which forces a new cooldown of ClearFishLastTime seconds. A click passes
 * the level gate and then goes to the base handling. A server report for this seat locks the
 * button for two seconds through DelayUnenable.
 */
using System;
using System.Collections;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class PropsNuclearBomb : UIItem
{
    private void Awake()
    {
        this.m_useItem = new UseItem(4021, 30030, new System.Action(this.UseItem), null);
        this.BaseAwake();
        Utils.Register(UIGameMsgType.UINotify_FishFormationComeType, this, new NotifyCallBack(this.ClearFishMsg));
    }

    private void ClearFishMsg(object obj)
    {
        this.m_isDisable = true;
        // The payload must be a boxed int or the cast throws.
        this.m_unUseTime = this.ClearFishLastTime((int) obj);
        // Any running cooldown tween is stopped and removed first, so only the new one drives the
        // overlay from full.
        FlyTween.Stop(base.gameObject);
        FlyTween.Remove(base.gameObject);
        this.m_cd.fillAmount = 1f;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(this.m_unUseTime).SetOnComplete(g => {
            this.CallOnComplete();
            this.m_unUseTime = 0f;
        }).Run();
    }

    private IEnumerator DelayUnenable()
    {
        this.m_isDisable = true;
        this.m_cd.fillAmount = 1f;
        // The lock here lasts 2 seconds, shorter than the 2.8 seconds used by the torpedo and
        // multi-bomb props.
        yield return new WaitForSeconds(2f);
        this.m_isDisable = false;
        this.m_cd.fillAmount = 0f;
    }

    private void OnEnable()
    {
        this.BaseOnEnable();
    }

    protected sealed override void ClickProp(object obj)
    {
        if (base.m_player.Level < base.m_unlockLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE7");
        }
        else
        {
            base.ClickProp(this);
        }
    }

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject jsonObject = (JsonObject) obj;
        int num = Utils.GetInt(jsonObject, "chairID", -1);
        int num2 = Utils.GetInt(jsonObject, "itemID", -1);
        // A missing key reads as -1, so an incomplete report never matches the item id and is
        // ignored.
        if (num2 == base.m_useItem.ItemId)
        {
            if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(num))
            {
                this.StartCoroutine(this.DelayUnenable());
            }
        }
    }

    protected override void UseItem()
    {
        // An inactive button skips the cooldown tween; otherwise the fill runs from 1 to 0 over
        // the template's ItemCD.
        if (base.gameObject.activeInHierarchy)
        {
            FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
        }
    }
}
