/*
 * Collapsible upgrade bar for the nuclear gun. SetInfomation fills the slider, text and particles
 * for the next level. OpenOrClose plays the background and content tweens forward and starts a
 * five-second close timer. Item messages refresh the bar and open it whenever the next level
 * becomes affordable. m_OpenTimes counts pending timers so that only the last one closes the bar.
 * Close, OnDisable and the room-return message stop the timers and close it at once. Clicking
 * upgrades when affordable; otherwise it opens the full upgrade screen.
 */
using FrameWork;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UINucGunUpBtn : MonoBehaviour {

    [SerializeField]
    UILabel m_labDesc;
    [SerializeField]
    UILabel m_silderLabel;

    [SerializeField]
    ParticleSystem m_ptcNew;
    [SerializeField]
    ParticleSystem m_ptcLight;
    [SerializeField]
    TweenWidth m_tweenBg;
    [SerializeField]
    TweenAlpha m_tweenContent;

    [SerializeField]
    Transform m_tfOpen;

    [SerializeField]
    Transform m_tfUpdate;

    [SerializeField]
    Transform m_tfAllLock;
    [SerializeField]
    Transform m_tfLockPart;
    Player m_player = Singleton<GameMgr>.Instance().Self;
    //进度条
    [SerializeField]
    UISlider m_uiSlider;

    bool m_isBarOpen;
    bool m_isAllUnlock;

    /// <summary>
    /// Number of opens whose close timer has not finished yet.
    /// </summary>
    int m_OpenTimes;
	// Use this for initialization
	void Awake () {
        m_OpenTimes = 0;
        Utils.OnClick(m_tfOpen, (GameObject go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfUpdate, ClickLotteryBar, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_New_Item, this, ResetInfo);
        Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp, this, OnChangePaoLevel);

        m_isBarOpen = false;
        // Returning from a room popup closes the bar immediately.
        Utils.Register(UIGameMsgType.UINotify_RegularRoomPopReturn, this, Close);
    }

    void Close(object obj = null)
    {
        // Stopping by name works because OpenOrClose starts the coroutine by name.
        this.StopCoroutine("CloseLotteryBar");
        CloseBar();
    }
    private void OnChangePaoLevel(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        int index = Singleton<NuclearWarMgr>.Instance().GunLevel;
        // The level is compared with the template count, so ids 1..Count are taken as the whole
        // range. At or past that count, the all-unlocked view replaces the partial one. Otherwise
        // the text shows the next multiplier and stones owned versus needed, and the slider is
        // left unchanged.
        if (index >= TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.Count)
        {
            m_isAllUnlock = true;
            Utils.SetActive(m_tfAllLock, m_isAllUnlock);
            Utils.SetActive(m_tfLockPart.transform, !m_isAllUnlock);
        }
        else
        {
            m_labDesc.text = string.Format("点击解锁{0}倍", TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[index + 1].PowerMultiply);
            m_silderLabel.text = string.Format("{0}/{1}", Singleton<Bag>.Instance().GetItemNum(4206), TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[index + 1].StrongStoneNum);
        }
    }

    /// <summary>
    /// Each call increments m_OpenTimes and starts its own timer. Example: opens at 0 s and 2 s
    /// give a count of 2. At 5 s the count drops to 1 and the bar stays open; at 7 s it reaches 0
    /// and the bar closes.
    /// </summary>
    void OpenOrClose(GameObject go)
    {
        SetInfomation();
        m_isBarOpen = true;
        m_tweenBg.enabled = true;
        m_tweenContent.enabled = true;
        m_tweenBg.PlayForward();
        m_tweenContent.PlayForward();
        this.StartCoroutine("CloseLotteryBar");

        m_OpenTimes++;

        // The light particle is turned on only when an upgrade is affordable; CloseBar turns it
        // off.
        if(CheckCanUpdate())
        {
            Utils.SetActive(m_ptcLight, true);
            m_ptcLight.Play();
        }
    }


    private void ResetInfo(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        SetInfomation();
        // New items that make the next level affordable open the bar automatically.
        if(CheckCanUpdate())
        {
            OpenOrClose(null);
        }
    }

    void OnEnable()
    {
        ResetInfo(null);
    }


    private bool CheckCanUpdate()
    {
        bool isCan = false;
        int index = Singleton<NuclearWarMgr>.Instance().GunLevel + 1;
        if (TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.CheckID(index) &&
            Singleton<Bag>.Instance().GetItemNum(4206) >= TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[index].StrongStoneNum)
        {
            isCan = true;
        }
        return isCan;
    }

    void SetInfomation()
    {
        m_isAllUnlock = Singleton<NuclearWarMgr>.Instance().GunLevel >= TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.Count;
        Utils.SetActive(m_tfAllLock, m_isAllUnlock);
        Utils.SetActive(m_tfLockPart, !m_isAllUnlock);

        bool isCan = CheckCanUpdate();//是否可升级

        if ( !m_isAllUnlock && TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.CheckID(Singleton<NuclearWarMgr>.Instance().GunLevel + 1))
        {
            NuclearGunTemplate nuclearGun = TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().GunLevel + 1];
            // When affordable, the slider is pinned full. Otherwise it is owned/needed clamped to
            // 0..1; for example, 30 of 120 gives 0.25. The label still shows the real count, such
            // as 150/120.
            int _curOwn = isCan ? nuclearGun.StrongStoneNum : Singleton<Bag>.Instance().GetItemNum(4206);
            m_uiSlider.value = Mathf.Clamp( (float)_curOwn / nuclearGun.StrongStoneNum,0f,1f);
            m_labDesc.text = string.Format("点击解锁{0}倍", nuclearGun.PowerMultiply);
            m_silderLabel.text = string.Format("{0}/{1}", Singleton<Bag>.Instance().GetItemNum(4206), nuclearGun.StrongStoneNum);
            if (isCan)
            {
                Utils.SetActive(m_ptcNew, true);
                m_ptcNew.Play();
            }
            else 
            {
                Utils.SetActive(m_ptcNew, false);
            }

        }

    }

    void ClickLotteryBar(GameObject go)
    {
        // Once every level is unlocked, clicks do nothing.
        if (!m_isAllUnlock)
        {
            if (CheckCanUpdate())
            {
                OnUpdataPao();
            }
            else
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
            }
        }
    }
    

    private void OnUpdataPao()
    {
        // Here the cost covers only the single next level, computed by NuclearWarMgr's own
        // GetNeedStoneNum.
        int _curNeedNum = Singleton<NuclearWarMgr>.Instance().GetNeedStoneNum( Singleton<NuclearWarMgr>.Instance().GunLevel,
            Singleton<NuclearWarMgr>.Instance().GunLevel + 1);
        NuclearGunTemplate curNuclearGunTemplate = FrameWork.TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().GunLevel + 1];

        if (Singleton<Bag>.Instance().GetItemNum(4206) < _curNeedNum)
        {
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
            // On confirm, the stones are sent under key "4206" with the current and target level.
            // The callback only opens the success view.
            pop.CallBack = (o) =>
            {
                JsonObject joItems = new JsonObject();
                joItems.Add("4206",_curNeedNum);
                Singleton<NuclearWarMgr>.Instance().NuclearWarUpdate(Singleton<NuclearWarMgr>.Instance().GunLevel, curNuclearGunTemplate.TemplateId, joItems, (bool isSuc) =>
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPAOUPDATESUCC).GetComponent<UIPaoUpdateSucc>().initView(curNuclearGunTemplate.PowerMultiply);
                });
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        }
    }

    IEnumerator CloseLotteryBar()
    {
        yield return new WaitForSeconds(5f);
        // Each finished timer decrements the count, and only the one reaching zero closes the bar,
        // so an older timer never cuts a newer open short.
        m_OpenTimes--;
        if(m_OpenTimes == 0)
        {
            CloseBar();
        }
    }

    void CloseBar()
    {
        m_isBarOpen = false;
        // Clearing the counter makes the next open start from zero.
        m_OpenTimes = 0;
        m_tweenBg.PlayReverse();
        m_tweenContent.PlayReverse();
        Utils.SetActive(m_ptcLight, false);
    }

    void OnDisable()
    {
        // Timers are stopped before closing, so a re-enabled bar starts closed with a zero count.
        this.StopCoroutine("CloseLotteryBar");
        CloseBar();
    }

}
