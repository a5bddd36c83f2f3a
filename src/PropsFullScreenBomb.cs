/*
 * Drives the full-screen bomb prop for item 4014 together with its pop-out select bar. A click
 * with at least five bombs opens the bar, which closes itself after five seconds; with fewer bombs
 * the click goes to the base handling. The bar's 50 entry is shown only in invite rooms. A server
 * report for this seat locks the button for two seconds, and a fish-formation message forces a new
 * cooldown.
 */
using System;
using System.Collections;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class PropsFullScreenBomb : UIItem
{
    private TweenPosition m_BombBarTween;
    private Transform m_tfBomb50;

    private void Awake()
    {
        this.m_useItem = new UseItem(4014, 30027, new System.Action(this.UseItem), null);
        // Both lookups need children named SelectBar and SelectBar/Grid/50 under this object.
        this.m_BombBarTween = base.transform.Find("SelectBar").GetComponent<TweenPosition>();
        this.m_tfBomb50 = base.transform.Find("SelectBar/Grid/50");
        this.BaseAwake();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_FishFormationComeType, this, new NotifyCallBack(this.ClearFishMsg));
    }

    private void ClearFishMsg(object obj)
    {
        Debuger.Log("道具接收到清场的消息" + obj.ToString());
        this.m_isDisable = true;
        // The payload must be a boxed int; ClearFishLastTime turns it into the lock length in
        // seconds.
        this.m_unUseTime = this.ClearFishLastTime((int) obj);
        // Any running cooldown tween is stopped and removed, so only the new one drives the
        // overlay.
        FlyTween.Stop(base.gameObject);
        FlyTween.Remove(base.gameObject);
        this.m_cd.fillAmount = 1f;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(this.m_unUseTime).SetOnComplete(g => {
            this.CallOnComplete();
            this.m_unUseTime = 0f;
        }).Run();
    }

    private IEnumerator CloseBombBar()
    {
        yield return new WaitForSeconds(5f);
        // The bar closes five seconds after the last opening, unless PopFullScreenBombBar has
        // restarted the timer.
        this.m_BombBarTween.PlayReverse();
    }

    private IEnumerator DelayUnenable()
    {
        this.m_isDisable = true;
        // This lock lasts two seconds and reaches the overlay through GetComponent<UISprite> on
        // m_cd.
        this.m_cd.GetComponent<UISprite>().fillAmount = 1f;
        yield return new WaitForSeconds(2f);
        this.m_isDisable = false;
        this.m_cd.GetComponent<UISprite>().fillAmount = 0f;
    }

    private void OnEnable()
    {
        this.m_unUseTime = 0f;
        // This is recomputed on each enable, so the 50 entry follows the current room kind.
        Utils.SetActive(this.m_tfBomb50, Singleton<GameMgr>.Instance().RoomKindId == GameType.Inivite_Room);
        this.BaseOnEnable();
    }

    protected sealed override void ClickProp(object obj)
    {
        if (base.m_player.Level < base.m_unlockLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PROP_GUIDE7");
        }
        else if (Singleton<Bag>.Instance().GetItemNum(base.m_useItem.ItemId) >= 5)
        {
            this.PopFullScreenBombBar();
        }
        else
        {
            base.ClickProp(this);
        }
    }

    private void PopFullScreenBombBar()
    {
        // Any position short of fully open, including mid-slide, opens the bar; a fully open bar
        // closes.
        if (this.m_BombBarTween.transform.localPosition != this.m_BombBarTween.to)
        {
            this.m_BombBarTween.PlayForward();
            // The coroutine is started by name so that this string-based StopCoroutine can cancel
            // a pending close; each opening restarts the five-second timer.
            this.StopCoroutine("CloseBombBar");
            this.StartCoroutine("CloseBombBar");
        }
        else
        {
            this.m_BombBarTween.PlayReverse();
        }
    }

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject obj2 = (JsonObject) obj;
        int num = Convert.ToInt32(obj2["chairID"]);
        int num2 = Convert.ToInt32(obj2["itemID"]);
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
        // When the button is inactive, the use neither turns off the collider, runs the cooldown,
        // nor refreshes the count.
        if (base.gameObject.activeInHierarchy)
        {
            base.transform.GetComponent<BoxCollider>().enabled = false;
            FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
            this.ReFreshNum();
        }
    }
}
