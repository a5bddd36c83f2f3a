/*
 * Drives the screen-freezing bomb prop for item 4013. The freeze is applied through FishPoolMngr
 * both for the local player's use and for uses reported by other seats. The effect length is read
 * once in Awake from the template's EffectTime. A fish-formation message forces a new cooldown. A
 * temporary label carrying a player name can be shown under the UI root for three seconds.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class PropsFixScreenBomb : UIItem
{
    /// <summary>
    /// Prefab that CreateLabelObj clones; m_fixScreenLabelInstantiateObj holds the live clone so
    /// that a later call or OnDisable can destroy it.
    /// </summary>
    public Transform m_fixScreenLabel;
    private Transform m_fixScreenLabelInstantiateObj;
    private float m_lastTime;

    private void Awake()
    {
        this.m_useItem = new UseItem(4013, 30020, new System.Action(this.UseItem), null);
        // The duration is read from m_useItem right after it is built, so it stays fixed for this
        // component's lifetime.
        this.m_lastTime = (float) this.m_useItem.itemTem.EffectTime;
        this.BaseAwake();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_FishFormationComeType, this, new NotifyCallBack(this.ClearFishMsg));
    }

    private void ClearFishMsg(object obj)
    {
        this.m_isDisable = true;
        // The payload must be a boxed int, which ClearFishLastTime turns into the lock length in
        // seconds.
        this.m_unUseTime = this.ClearFishLastTime((int) obj);
        FlyTween.Stop(base.gameObject);
        FlyTween.Remove(base.gameObject);
        this.m_cd.fillAmount = 1f;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(this.m_unUseTime).SetOnComplete(g => {
            this.CallOnComplete();
            // Clearing m_unUseTime when the forced cooldown ends marks that no formation lock is
            // left.
            this.m_unUseTime = 0f;
        }).Run();
    }

    private void CreateLabelObj(string name)
    {
        // Only one label exists at a time: any earlier clone is destroyed before the new one is
        // made.
        if (this.m_fixScreenLabelInstantiateObj != null)
        {
            UnityEngine.Object.DestroyObject(this.m_fixScreenLabelInstantiateObj.gameObject);
        }
        this.m_fixScreenLabelInstantiateObj = (Transform) UnityEngine.Object.Instantiate(this.m_fixScreenLabel);
        // The scene needs an object named "UI Root"; without it, obj2 is null and SetParent
        // throws.
        GameObject obj2 = GameObject.Find("UI Root");
        this.m_fixScreenLabelInstantiateObj.SetParent(obj2.transform);
        this.m_fixScreenLabelInstantiateObj.localPosition = new Vector3(0f, -230f, 0f);
        this.m_fixScreenLabelInstantiateObj.localScale = Vector3.one;
        // The localized TEXT_FIXSCREEN text is used as a format string, with the name as its
        // argument.
        this.m_fixScreenLabelInstantiateObj.Find("Label").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_FIXSCREEN"), name);
        // The clone removes itself after 3 seconds unless OnDisable or a later call destroys it
        // sooner.
        UnityEngine.Object.DestroyObject(this.m_fixScreenLabelInstantiateObj.gameObject, 3f);
    }

    private void OnDisable()
    {
        if (this.m_fixScreenLabelInstantiateObj != null)
        {
            UnityEngine.Object.DestroyObject(this.m_fixScreenLabelInstantiateObj.gameObject);
        }
    }

    private void OnEnable()
    {
        this.BaseOnEnable();
        // Clearing m_unUseTime on enable keeps a formation lock time from carrying over into the
        // next enable.
        this.m_unUseTime = 0f;
    }

    protected sealed override void OnUseProps(object obj)
    {
        JsonObject obj2 = (JsonObject) obj;
        int num = Convert.ToInt32(obj2["chairID"]);
        int num2 = Convert.ToInt32(obj2["itemID"]);
        // A use from another seat freezes the local pool for the same m_lastTime; own use does
        // this in UseItem instead.
        if (num != base.m_player.ChairId)
        {
            if (num2 == base.m_useItem.ItemId)
            {
                FishPoolMngr.Instance().ProsFixScreenBombDie(this.m_lastTime, Vector3.zero);
            }
        }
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

    private void UseItem()
    {
        // The freeze, centred at Vector3.zero, is applied at once, before the button locks and its
        // cooldown starts.
        FishPoolMngr.Instance().ProsFixScreenBombDie(this.m_lastTime, Vector3.zero);
        base.transform.GetComponent<BoxCollider>().enabled = false;
        FlyTween.Build(base.gameObject).SetOnValueChange(1f, 0f, new Action<float>(this.CallOnUpdate)).SetTotalTime(base.m_useItem.itemTem.ItemCD).SetOnComplete(g => this.CallOnComplete()).Run();
        this.ReFreshNum();
    }
}
