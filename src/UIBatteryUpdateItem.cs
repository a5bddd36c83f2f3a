/*
 * One entry in the gun-upgrade list. InitView stores a gun template and shows its multiplier.
 * ChangeView compares it with the current gun level and marks it Locked (already reached, or
 * costing zero stones) or UnLock (still purchasable). Clicking an UnLock entry totals the stones
 * for every level from the current one up to this entry. It then shows either a not-enough popup
 * or a confirm popup whose callback asks NuclearWarMgr to upgrade. Every entry listens for the
 * level-up message, so all of them re-evaluate together.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIBatteryUpdateItem : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    UILabel m_labPowerRage;//倍率

    [NguiBufField(new int[] { 1 })]
    UILabel m_labStoneNum;//强化石
    [NguiBufField(new int[] { 2 })]
    Transform m_tfUnLock;//解锁状态
    [NguiBufField(new int[] { 3 })]
    Transform m_tfLocked;//锁住状态
    [NguiBufField(new int[] { 4 })]
    Transform m_tfash;//灰色状态
    [NguiBufField(new int[] { 5 })]
    TweenPosition m_twIcon;

    private NuclearPaoStatus curStatus;
    private NuclearGunTemplate curNuclearGunTemplate;

    private void Awake()
    {
        // Fields tagged NguiBufField are filled here from this object, so this must run before any
        // of them is read.
        NguiBuf.Instance.DeSerilize(this,this.gameObject);

        Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp,this,ChangeView);
    }

    public void InitView(NuclearGunTemplate nuclearGun,NuclearPaoStatus status = NuclearPaoStatus.UnLock)
    {
        curNuclearGunTemplate = nuclearGun;
        m_labPowerRage.text = curNuclearGunTemplate.PowerMultiply.ToString();
        ChangeView(null);
    }

    public void ChangeView(object obj=null)
    {
        // Example: at gun level 3, templates 1 to 3 become Locked and templates from 4 up become
        // UnLock and show their cost.
        if (curNuclearGunTemplate.TemplateId <= Singleton<NuclearWarMgr>.Instance().GunLevel || curNuclearGunTemplate.StrongStoneNum == 0)
        {
            curStatus = NuclearPaoStatus.Locked;
        }
        else
        {
            curStatus = NuclearPaoStatus.UnLock;
            m_labStoneNum.text = curNuclearGunTemplate.StrongStoneNum.ToString();
        }
        // UnLock shows both the unlock and grey parts; Locked shows only the locked part.
        Utils.SetActive(m_tfUnLock,curStatus == NuclearPaoStatus.UnLock);
        Utils.SetActive(m_tfash,curStatus == NuclearPaoStatus.UnLock);
        Utils.SetActive(m_tfLocked, curStatus == NuclearPaoStatus.Locked);

        Utils.OnClickNoScale(m_tfUnLock, OnUpdataPao, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        if (curStatus == NuclearPaoStatus.Locked)
        {
            // The icon tween replays each time the entry is evaluated as Locked, including after
            // every level-up message.
            m_twIcon.Replay();
        }
    }

    /// <summary>
    /// Sums StrongStoneNum for levels nsmall+1 through nLarge inclusive. Example: nsmall 2 and
    /// nLarge 5 add levels 3, 4 and 5. If nLarge is not above nsmall, the result is 0.
    /// </summary>
    public int GetNeedStoneNum(int nsmall, int nLarge)
    {
        int istart = nsmall + 1;
        int num = 0;
        for (; istart <= nLarge; istart++)
        {
            num += TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[istart].StrongStoneNum;
        }
        return num;
    }

    private void OnUpdataPao(UnityEngine.Object obj)
    {
        if (curStatus == NuclearPaoStatus.UnLock)
        {
            // The cost covers every level in between, not just this one, because the upgrade jumps
            // from GunLevel straight to this template's id.
            int _curNeedNum = GetNeedStoneNum(Singleton<NuclearWarMgr>.Instance().GunLevel, curNuclearGunTemplate.TemplateId);

            if (Singleton<Bag>.Instance().GetItemNum(4206) < _curNeedNum) {
                PopObj pop;
                pop = new PopObj();
                pop.Type = PopType.Button1PopView;
                pop.TextKey = "TEXT_NUCLEARWAR_TIP_7";
                Singleton<UIPopsMgr>.Instance().CreatePop(pop);
            }
            else {
                PopObj pop;
                pop = new PopObj();
                pop.Type = PopType.Button2PopView;
                pop.TextKey = string.Format(Localization.Get("TEXT_NUCLEARWAR_TIP_5"), _curNeedNum, curNuclearGunTemplate.PowerMultiply);
                pop.CallBack = (o) =>
                {
                    JsonObject joItems = new JsonObject();
                    joItems.Add("4206", _curNeedNum);
                    // The request sends the current level, the target id and the stone count under
                    // key "4206". Its callback opens the success view and redraws this entry as
                    // Locked.
                    Singleton<NuclearWarMgr>.Instance().NuclearWarUpdate(Singleton<NuclearWarMgr>.Instance().GunLevel, curNuclearGunTemplate.TemplateId, joItems, (bool isSuc) =>
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPAOUPDATESUCC).GetComponent<UIPaoUpdateSucc>().initView(curNuclearGunTemplate.PowerMultiply);
                        curStatus = NuclearPaoStatus.Locked;
                        ChangeView();
                    });
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(pop);
            }
        }
    }
}
