/*
 * Drives a gun-forging popup: a horizontal carousel of every owned or unowned gun, a stats panel
 * for the gun centred in it, and two tabs that switch between a skill-forge panel and an award
 * panel. Awake caches the UI nodes, builds one carousel item per entry of the Equipments
 * singleton's Data, and hooks clicks and notifications. Centring an item, by drag, by the arrow
 * buttons or by code, rotates the carousel, sets mCurEquipmentID from the item's name and
 * re-renders. Every refresh path reads the current gun as Data[mCurEquipmentID], so that ID must
 * stay a valid key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

/// <summary>
/// /装备打造界面
/// </summary>
public class UIForgeView : UIPopView
{
    /// <summary>
    /// Set to the Equipments singleton's Data in InitViewFromTemplate, so it holds the same
    /// dictionary the refresh paths index with mCurEquipmentID.
    /// </summary>
    private Dictionary<int, Equipment> mEquipmentList = new Dictionary<int, Equipment>();

    private Dictionary<int, GameObject> mEquipmentTrans = new Dictionary<int, GameObject>();

    /// <summary>
    /// Upgrade cost of the current gun, rebuilt on each InitEquipmentData call; only element 0
    /// drives the cost display, and RechargeSucess reads it later.
    /// </summary>
    private List<Item> mLevelUpEquipment = new List<Item>();

    [HideInInspector]
    public Equipment mEquipment;

    private UILabel mUILabelName;

    //装备名称

    private UILabel mUILabelCurLevel;

    //装备当前等级

    private Transform mEquipmentBtn;

    //装备按钮

    private Transform mHasEquipmentBtn;

    //已装备或者查看已装备

    private UILabel mUILabelSpeed;

    //装备速度加成

    private UILabel mUILabelCrit;

    //暴击率加成

    private UILabel mUILabelExperienceGet;

    //经验加成

    private UILabel mUILabelRankScore;

    //段位加成

    private UILabel mUILabelFishKingRate;

    //捕鱼王概率加成

    private UILabel mUILabelGetBoomProb;

    //爆炸概率加成

    private UILabel mUILabelForeNextLevel;
    //下一级技能提升

    private UILabel mUILabelNextLevel;

    //装备下一级提升

    private UISprite mUISpriteSpendIcon;

    //升级道具消耗图标
    private UILabel mUILabelSpendCount;

    //升级道具消耗数量
    private UISlider mSpendSclider;

    //升级道具满足度
    private UISprite mUISpriteLevelUpBtn;

    //升级按钮
    private UILabel mUILabelLevelUpName;

    //升级按钮按钮

    private UILabel mSpeedLabelNext;

    private UILabel mExperienceGetNext;
    private UILabel mUILabelCritNext;
    private UILabel mUILabelRankScoreNext;
    private UILabel mUILabelFishKingRateNext;
    private UILabel mUILabelGetBoomProbNext;

    private UILabel mSpeedLabel, mExprienceLabel, mCritLabel, mRankLabel, mFishKingLabel, mGetBoomLabel;

    private UILabel mFightNumLabel; //战斗力

    private UIGrid mGrid;

    private UIGrid mStarGrid;

    private Transform mLeftBtn, mRightBtn;

    private Transform mCloseBtn;

    private Transform mForgeBtnNew;

    private Transform mAwardBtnNew;

    private Transform mOpenForgeBtn;

    private UILabel mOpenForgeBtnLb;

    private Transform mOpenAwardBtn;

    private UILabel mOpenAwardBtnLb;

    private UICenterOnChild mCenter;

    /// <summary>
    /// Gun template ID of the centred item, taken from the carousel child's name or from
    /// ToEquipmentFormTemID; used as the key into Data and mEquipmentDic.
    /// </summary>
    private int mCurEquipmentID;

    /// <summary>
    /// 装备列表
    /// </summary>
    private Dictionary<int, Transform> mEquipmentDic = new Dictionary<int, Transform>();

    /// <summary>
    /// Star template that mStarPool creates from.
    /// </summary>
    public Transform mStar;

    private Utils.SimplePool<Transform> mStarPool;

    private SkillForgeItem mForginItem;

    private Transform mForginItemT;

    private Transform mForginAward;

    private Transform mIsEquipment;

    /// <summary>
    /// Scale tweens on the six "next level" labels, replayed together when a stat refresh comes
    /// from a notification.
    /// </summary>
    private List<TweenScale> mProLsit = new List<TweenScale>();

    private Transform mRightBottom;

    private Transform mRightBottomOther;

    private Transform mRightBottomOtherBtn;

    /// <summary>
    /// Enabled only while the current gun's full upgrade cost is met; InitEquipmentData turns it
    /// off first on every pass.
    /// </summary>
    private Animator mEquipmentLevelUpAM;

    private ParticleLayer mEquipmentLevelPl;

    private void Awake()
    {
        // Every lookup here uses a fixed hierarchy path, so renaming or moving a node in the
        // prefab makes Find return null and the GetComponent call that follows it throw.
        mUILabelName = transform.Find("Equipment/Top/PriName").GetComponent<UILabel>();
        mUILabelCurLevel = transform.Find("Equipment/Top/PriCurLevel").GetComponent<UILabel>();
        mEquipmentBtn = transform.Find("Equipment/Top/PriEquipment").transform;
        mHasEquipmentBtn = transform.Find("Equipment/Top/PriHasEquipment").transform;

        mUILabelSpeed = transform.Find("Equipment/Bottom/Property/Speed/PriSpeed").GetComponent<UILabel>();
        mUILabelCrit = transform.Find("Equipment/Bottom/Property/crit/PriCrit").GetComponent<UILabel>();
        mUILabelExperienceGet = transform.Find("Equipment/Bottom/Property/Experience/PriExperienceGet").GetComponent<UILabel>();
        mUILabelRankScore = transform.Find("Equipment/Bottom/Property/Rank/PriRankScore").GetComponent<UILabel>();
        mUILabelFishKingRate = transform.Find("Equipment/Bottom/Property/FishKing/PriFishKingRate").GetComponent<UILabel>();
        mUILabelGetBoomProb = transform.Find("Equipment/Bottom/Property/GetBoom/PriGetBoomProb").GetComponent<UILabel>();
        mUILabelForeNextLevel = transform.Find("ForgeItem/SkillContent/Other/NextForeLevel/PriForeNextLevel").GetComponent<UILabel>();

        mUILabelNextLevel = transform.Find("Equipment/Bottom/RightBottom/Level/PriNextLevel").GetComponent<UILabel>();
        mUISpriteSpendIcon = transform.Find("Equipment/Bottom/RightBottom/PriSpendIcon").GetComponent<UISprite>();
        mUILabelSpendCount = transform.Find("Equipment/Bottom/RightBottom/PriSpendIcon/PriSpendCount").GetComponent<UILabel>();
        mSpendSclider = transform.Find("Equipment/Bottom/RightBottom/PriSpendIcon/SpendSlider").GetComponent<UISlider>();
        mUISpriteLevelUpBtn = transform.Find("Equipment/Bottom/RightBottom/PriLevelUpBtn/PriLevelUpBtn").GetComponent<UISprite>();
        mUILabelLevelUpName = transform.Find("Equipment/Bottom/RightBottom/PriLevelUpBtn/PriLevelUpBtn/PriLevelUpName").GetComponent<UILabel>();

        mRightBottom = transform.Find("Equipment/Bottom/RightBottom");
        mRightBottomOther = transform.Find("Equipment/Bottom/RightBottomOther");
        mRightBottomOtherBtn = transform.Find("Equipment/Bottom/RightBottomOther/Button");

        mCloseBtn = transform.Find("Bnts/Close").transform;
        mOpenForgeBtn = transform.Find("Bnts/ForgeBtn").transform;
        mOpenForgeBtnLb = mOpenForgeBtn.Find("Label").GetComponent<UILabel>();
        mForgeBtnNew = mOpenForgeBtn.Find("new");
        mOpenAwardBtn = transform.Find("Bnts/AwardBtn").transform;
        mOpenAwardBtnLb = mOpenAwardBtn.Find("Label").GetComponent<UILabel>();
        mAwardBtnNew = mOpenAwardBtn.Find("new");

        mGrid = transform.Find("Equipment/Mid/PaoTai/PriGrid").GetComponent<UIGrid>();
        mCenter = transform.Find("Equipment/Mid/PaoTai/PriGrid").GetComponent<UICenterOnChild>();

        mLeftBtn = transform.Find("Equipment/Mid/PriLeftBtn").transform;
        mRightBtn = transform.Find("Equipment/Mid/PriRightBtn").transform;

        mSpeedLabel = transform.Find("Equipment/Bottom/Property/Speed").GetComponent<UILabel>();
        mExprienceLabel = transform.Find("Equipment/Bottom/Property/Experience").GetComponent<UILabel>();
        mCritLabel = transform.Find("Equipment/Bottom/Property/crit").GetComponent<UILabel>();
        mRankLabel = transform.Find("Equipment/Bottom/Property/Rank").GetComponent<UILabel>();
        mFishKingLabel = transform.Find("Equipment/Bottom/Property/FishKing").GetComponent<UILabel>();
        mGetBoomLabel = transform.Find("Equipment/Bottom/Property/GetBoom").GetComponent<UILabel>();
        mStarGrid = transform.Find("Equipment/Top/Star").GetComponent<UIGrid>();

        mSpeedLabelNext = transform.Find("Equipment/Bottom/Property/Speed/PriSpeedNext").GetComponent<UILabel>();
        mExperienceGetNext = transform.Find("Equipment/Bottom/Property/Experience/PriExperienceGetNext").GetComponent<UILabel>();
        mUILabelCritNext = transform.Find("Equipment/Bottom/Property/crit/PriCritNext").GetComponent<UILabel>();
        mUILabelRankScoreNext = transform.Find("Equipment/Bottom/Property/Rank/PriRankScoreNext").GetComponent<UILabel>();
        mUILabelFishKingRateNext = transform.Find("Equipment/Bottom/Property/FishKing/PriFishKingRateNext").GetComponent<UILabel>();
        mUILabelGetBoomProbNext = transform.Find("Equipment/Bottom/Property/GetBoom/PriGetBoomProbNext").GetComponent<UILabel>();
        mForginItem = transform.Find("ForgeItem").GetComponent<SkillForgeItem>();
        mForginItemT = transform.Find("ForgeItem");
        mForginAward = transform.Find("ForgeAward");
        mEquipmentLevelUpAM = transform.Find("Equipment/Bottom/RightBottom/PriLevelUpBtn/PriLevelUpBtn").GetComponent<Animator>();
        mEquipmentLevelPl = transform.Find("Equipment/Bottom/RightBottom/PriLevelUpBtn/PriLevelUpBtn/VFX_SJicon").GetComponent<ParticleLayer>();

        mIsEquipment = transform.Find("Equipment/Top/equipped/Sprite");

        mFightNumLabel = transform.Find("Equipment/Top/Fighting/FightNum").GetComponent<UILabel>();

        mProLsit.Add(mSpeedLabelNext.transform.GetComponent<TweenScale>());
        mProLsit.Add(mExperienceGetNext.transform.GetComponent<TweenScale>());
        mProLsit.Add(mUILabelCritNext.transform.GetComponent<TweenScale>());
        mProLsit.Add(mUILabelRankScoreNext.transform.GetComponent<TweenScale>());
        mProLsit.Add(mUILabelFishKingRateNext.transform.GetComponent<TweenScale>());
        mProLsit.Add(mUILabelGetBoomProbNext.transform.GetComponent<TweenScale>());
        // The pool is built from the mStar template; SetStar draws from it.
        mStarPool = new Utils.SimplePool<Transform>(mStar);
        GetLocationDes();

        // Order matters: InitViewFromTemplate fills mEquipmentList, which InstantiateEquipment
        // iterates, and onCenter is hooked only after the carousel items exist.
        InitViewFromTemplate();
        EventLisenter();
        InstantiateEquipment();
        RegisterNotif();
        mCenter.onCenter = OnCenter;
        // Passing null opens the forge tab without the RefreshSkillData call that a real click
        // makes, because no gun has been centred yet.
        mOpenForgeView(null);
    }

    private void GetLocationDes()
    {
        mSpeedLabel.text = Localization.Get("UID_GUNDESC_1");
        mExprienceLabel.text = Localization.Get("UID_GUNDESC_2");
        mCritLabel.text = Localization.Get("UID_GUNDESC_3");
        mRankLabel.text = Localization.Get("UID_GUNDESC_4");
        mFishKingLabel.text = Localization.Get("UID_GUNDESC_5");
        mGetBoomLabel.text = Localization.Get("UID_GUNDESC_6");
    }

    /// <summary>
    /// 注册通知
    /// </summary>
    private void RegisterNotif()
    {
        // A notification that passes a non-null argument makes RefreshEquipmentData and
        // RefreshSkillData replay the "next level" tweens; RefreshNews handles both award
        // notifications.
        Utils.Register(UIGameMsgType.UINotify_Equipment_Level_Change, this, RefreshEquipmentData);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Skill_LevelUp, this, RefreshSkillData);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, RechargeSucess);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_SkillUp, this, RefreshNews);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_LevelUp, this, RefreshNews);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Equipment_State, this, OnFreshState);
    }

    private void RefreshNews(object obj)
    {
        // Shows the tab's "new" marker whenever the current gun can level up or forge, and the
        // award tab's marker when it has awards to collect.
        Utils.SetActive(mForgeBtnNew, Singleton<Equipments>.Instance().EuipmentCanLevelUpOrForge(Singleton<Equipments>.Instance().Data[mCurEquipmentID]) != EquipmentStates.NOT_LEVELUPANDFORGE);
        Utils.SetActive(mAwardBtnNew, Singleton<Equipments>.Instance().CanGetAwards(Singleton<Equipments>.Instance().Data[mCurEquipmentID]));
    }

    private IEnumerator ShowCanEnter()
    {
        // Waits until the end of the frame before centring; NGUI's CenterOn then calls onCenter,
        // which runs the full refresh through OnCenter.
        yield return new WaitForEndOfFrame();
        mCenter.CenterOn(mEquipmentDic[mCurEquipmentID]);
    }

    #region 事件监听

    private void SelectEquipmentR(GameObject obj)
    {
        // Centres the child at sibling index 1, the neighbour just before the middle slot;
        // OnCenter then rotates the row so that item ends up at index 2.
        mCenter.CenterOn(mCenter.transform.GetChild(1));
    }

    private void SelectEquipmentL(GameObject obj)
    {
        // Centres the child at sibling index 3, the neighbour just after the middle slot; the
        // rotation in CenterOnTarget then brings it to index 2.
        mCenter.CenterOn(mCenter.transform.GetChild(3));
    }

    /// <summary>
    /// 装备或者取消装备
    /// </summary>
    private void ToEquipment(object obj)
    {
        var equipment = Singleton<Equipments>.Instance().Data[mCurEquipmentID];

        // Only an owned gun that is not equipped (AlreadyHava) can be equipped from here; for an
        // unowned gun this only logs.
        if (equipment.EquipmentState == EquipmentState.NotHave)
        {
            Debuger.Log("EquipmentState.NotHave");
        }
        else if (equipment.EquipmentState == EquipmentState.AlreadyHava)
        {
            Singleton<Equipments>.Instance().ChangeEquipment(equipment.GunTemplate.ID,
                st =>
                {
                    // The callback's first element is cast to the new state, and the carousel then
                    // centres on whatever gun Self now has equipped.
                    SetState((EquipmentState)st[0]);
                    mCenter.CenterOn(mEquipmentDic[Singleton<GameMgr>.Instance().Self.Equipment.GunTemplate.ID]);
                });
        }
    }

    /// <summary>
    /// 查看已装备的装备
    /// </summary>
    private void ToGetHasEquipment(object obj)
    {
        // Centres the carousel on the gun Self has equipped, which triggers OnCenter and a full
        // refresh for that gun.
        mCenter.CenterOn(mEquipmentDic[Singleton<GameMgr>.Instance().Self.Equipment.GunTemplate.ID]);
    }

    private void UpEquipmentLevel(GameObject obj)
    {
        // No callback is passed; the display refreshes when the level-change notification arrives.
        Singleton<Equipments>.Instance().EquipmentsLevelUp(mCurEquipmentID, null);
    }

    private void ToBuyEquipment(GameObject obj)
    {
        Singleton<Equipments>.Instance().BuyEquipment(mCurEquipmentID, st =>
        {
            // Applies the state returned in the callback's first element, swapping the purchase
            // panel for the upgrade panel when the purchase succeeds.
            SetState((EquipmentState)st[0]);
        });
    }

    #endregion 事件监听

    #region View界面相关方法

    private void OnCenter(GameObject centeredObject)
    {
        // Marks only the centred item as selected and all the others as unselected.
        mEquipmentDic.ForEach((k, v) =>
        {
            if (centeredObject == v.gameObject)
            {
                v.GetComponent<ForgeGunItem>().Selceted();
            }
            else
            {
                v.GetComponent<ForgeGunItem>().UnSelceted();
            }
        });

        CenterOnTarget();
    }

    private void CenterOnTarget()
    {
        // Rotates the carousel until the centred item sits at sibling index 2, so the row always
        // has neighbours on both sides. Example with five items centred at index 4: child 0 is
        // moved after the last item, one cellWidth further right, which leaves the centre at index
        // 3, then once more to reach index 2. This assumes the grid holds at least three items so
        // that index 2 exists.
        var TrueCenteredObject = mCenter.centeredObject.transform;

        while (TrueCenteredObject.GetSiblingIndex() != 2)
        {
            int index = TrueCenteredObject.GetSiblingIndex();
            if (index > 2)
            {
                mCenter.transform.GetChild(0).localPosition = mCenter.transform.GetChild(mCenter.transform.childCount - 1).localPosition + new Vector3(mGrid.cellWidth, 0, 0);
                mCenter.transform.GetChild(0).SetAsLastSibling();
            }
            else
            {
                // Mirror case: the last child is placed one cellWidth before the first and becomes
                // the first sibling, which moves the centred item one index to the right.
                mCenter.transform.GetChild(mCenter.transform.childCount - 1).localPosition = mCenter.transform.GetChild(0).localPosition - new Vector3(mGrid.cellWidth, 0, 0);
                mCenter.transform.GetChild(mCenter.transform.childCount - 1).SetAsFirstSibling();
            }
        }
        // Carousel items are named by template ID in InstantiateEquipment, so the name parses back
        // to the Data key.
        mCurEquipmentID = Utils.TryParseInt(TrueCenteredObject.name);
        RefreshEquipmentData(null);
        RefreshAwardData();
    }

    private void InitViewFromTemplate()
    {
        mEquipmentList = Singleton<Equipments>.Instance().Data;
    }

    private void EventLisenter()
    {
        Utils.OnClick(mCloseBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mOpenAwardBtn, mOpenAwardView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mOpenForgeBtn, mOpenForgeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(mLeftBtn, SelectEquipmentR, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(mRightBtn, SelectEquipmentL, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(mEquipmentBtn, ToEquipment, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mHasEquipmentBtn, ToGetHasEquipment, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // The click goes to the parent of the level-up sprite, so the whole button area responds.
        Utils.OnClick(mUISpriteLevelUpBtn.parent.transform, UpEquipmentLevel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(mRightBottomOtherBtn.transform, ToBuyEquipment, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void InitEquipmentData(Equipment equipment, bool isFormNotif = false)
    {
        mLevelUpEquipment.Clear();
        // Clears the cost list first, so an unowned gun (which returns early below) leaves it
        // empty and RechargeSucess then does nothing.
        SetStar(equipment.GunTemplate.star);
        // Speed is shown as 550 minus the stat, e.g. speed 400 gives "150".
        mUILabelSpeed.text = (550 - equipment.Attitude.speed).ToString();
        mUILabelCrit.text = Utils.TryParsePerCent(equipment.Attitude.critical);
        mUILabelExperienceGet.text = Utils.TryParsePerCent(equipment.Attitude.expAdd);
        mUILabelRankScore.text = Utils.TryParsePerCent(equipment.Attitude.socreAdd);
        mUILabelGetBoomProb.text = Utils.TryParsePerCent(equipment.Attitude.dropAdd);
        mUILabelFishKingRate.text = equipment.Attitude.maxLimitAdd.ToString();

        // Combat power is the stat battle points plus the skill battle points.
        mFightNumLabel.text = (equipment.Attitude.battlePoint + equipment.SKill.battlePoint).ToString();

        var temp = string.Empty;

        // Speed gain is current minus next, the reverse of the other stats, matching the inverted
        // display above: speed 400 with next level 380 shows a gain of "20".
        mSpeedLabelNext.text = equipment.NextLevelAttitude != null ? (equipment.Attitude.speed - equipment.NextLevelAttitude.speed).ToString() : temp;

        mExperienceGetNext.text = equipment.NextLevelAttitude != null ? Utils.TryParsePerCent(equipment.NextLevelAttitude.expAdd - equipment.Attitude.expAdd) : temp;
        mUILabelCritNext.text = equipment.NextLevelAttitude != null ? Utils.TryParsePerCent(equipment.NextLevelAttitude.critical - equipment.Attitude.critical) : temp;
        mUILabelRankScoreNext.text = equipment.NextLevelAttitude != null ? Utils.TryParsePerCent(equipment.NextLevelAttitude.socreAdd - equipment.Attitude.socreAdd) : temp;
        mUILabelFishKingRateNext.text = equipment.NextLevelAttitude != null ? (equipment.NextLevelAttitude.maxLimitAdd - equipment.Attitude.maxLimitAdd).ToString() : temp;
        mUILabelGetBoomProbNext.text = equipment.NextLevelAttitude != null ? Utils.TryParsePerCent(equipment.NextLevelAttitude.dropAdd - equipment.Attitude.dropAdd) : temp;

        // At max level there is no NextLevelAttitude, so all six gain labels are hidden; otherwise
        // each is shown only when its gain is nonzero.
        if (equipment.NextLevelAttitude == null)
        {
            Utils.SetActive(mSpeedLabelNext, false);
            Utils.SetActive(mExperienceGetNext, false);
            Utils.SetActive(mUILabelCritNext, false);
            Utils.SetActive(mUILabelRankScoreNext, false);
            Utils.SetActive(mUILabelFishKingRateNext, false);
            Utils.SetActive(mUILabelGetBoomProbNext, false);
        }
        else
        {
            Utils.SetActive(mSpeedLabelNext, equipment.Attitude.speed - equipment.NextLevelAttitude.speed != 0 ? true : false);
            Utils.SetActive(mExperienceGetNext, equipment.NextLevelAttitude.expAdd - equipment.Attitude.expAdd != 0 ? true : false);
            Utils.SetActive(mUILabelCritNext, equipment.NextLevelAttitude.critical - equipment.Attitude.critical != 0 ? true : false);
            Utils.SetActive(mUILabelRankScoreNext, equipment.NextLevelAttitude.socreAdd - equipment.Attitude.socreAdd != 0 ? true : false);
            Utils.SetActive(mUILabelFishKingRateNext, equipment.NextLevelAttitude.maxLimitAdd - equipment.Attitude.maxLimitAdd != 0 ? true : false);
            Utils.SetActive(mUILabelGetBoomProbNext, equipment.NextLevelAttitude.dropAdd - equipment.Attitude.dropAdd != 0 ? true : false);

            if (isFormNotif)
            {
                mProLsit.ForEach(p => p.Replay());
            }
        }

        // At max level the level line formats one value; below it, the current level and the one
        // after it.
        if (equipment.EquipmentLevel == equipment.GunTemplate.maxLevel)
        {
            mUILabelNextLevel.text = string.Format(Localization.Get("TEXT_EUQIPGOW_12"), equipment.EquipmentLevel);
        }
        else
        {
            mUILabelNextLevel.text = string.Format(Localization.Get("TEXT_EUQIPGOW_13"), equipment.EquipmentLevel, equipment.EquipmentLevel + 1);
        }

        mUILabelCurLevel.text = string.Format(Localization.Get("TEXT_BACKSLASH"), equipment.EquipmentLevel, equipment.GunTemplate.maxLevel);

        mUILabelName.text = equipment.IemTemplate.Name;

        // The "view equipped" button shows for any state except NotHave and AlreadyHava, the equip
        // button only for AlreadyHava, and the check just after this forces "view equipped"
        // whenever this gun is the one Self has equipped.
        Utils.SetActive(mHasEquipmentBtn, equipment.EquipmentState != EquipmentState.NotHave && equipment.EquipmentState != EquipmentState.AlreadyHava ? true : false);
        Utils.SetActive(mEquipmentBtn, equipment.EquipmentState == EquipmentState.AlreadyHava ? true : false);
        if (Singleton<GameMgr>.Instance().Self.Equipment == equipment)
        {
            Utils.SetActive(mHasEquipmentBtn, true);
            Utils.SetActive(mEquipmentBtn, false);
        }

        if (mCurEquipmentID == Singleton<GameMgr>.Instance().Self.Equipment.GunTemplate.ID)
            Utils.SetActive(mIsEquipment, true);
        else
            Utils.SetActive(mIsEquipment, false);
        // SetState runs before the cost check because it sets the button label; a fully met cost
        // below overrides that label.
        SetState(equipment.EquipmentState);
        mEquipmentLevelUpAM.enabled = false;
        mEquipmentLevelPl.Stop();
        if (equipment.EquipmentState == EquipmentState.NotHave)
        {
            return;
        }
        if (equipment.NextLevelAttitude != null)
        {
            Utils.SetActive(mUILabelSpendCount, true);
            // Builds the cost list from the upgrade map, parsing each key as an item template ID
            // and each value as a count.
            equipment.NextLevelAttitude.upgrade.ForEach((k, v) =>
            {
                mLevelUpEquipment.Add(new Item(Utils.TryParseInt(k), Utils.TryParseInt(v)));
            });

            if (mLevelUpEquipment.Count > 0)
            {
                mUISpriteSpendIcon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mLevelUpEquipment[0].ItemTemplateId].Icon;
                // For each currency, count is the smaller of what the player holds and what is
                // needed, and the slider shows count over the amount needed. Example: 300 held
                // against 500 needed gives 0.6 and no glow; 800 held caps at 500, giving 1.0,
                // which turns on the animator and the particles.
                int count = 0;
                // Template 1001 is measured against Self.Money, 2001 against Self.Diamond, and any
                // other item against its count in the Bag.
                if (mLevelUpEquipment[0].ItemTemplateId == 1001)
                {
                    mUILabelSpendCount.text = string.Format(Localization.Get("TEXT_BACKSLASH"),
                                                            Singleton<GameMgr>.Instance().Self.Money, mLevelUpEquipment[0].Num);
                    count = Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Money) > mLevelUpEquipment[0].Num ? mLevelUpEquipment[0].Num
                                : Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Money);
                    mSpendSclider.value = count / (float)mLevelUpEquipment[0].Num;
                    if ((float)count / mLevelUpEquipment[0].Num >= 1)
                    {
                        mEquipmentLevelUpAM.enabled = true;
                        mEquipmentLevelPl.Replay();
                        mUILabelLevelUpName.text = "TEXT_EUQIPGOW_14";
                    }
                }
                else if (mLevelUpEquipment[0].ItemTemplateId == 2001)
                {
                    mUILabelSpendCount.text = string.Format(Localization.Get("TEXT_BACKSLASH"),
                                                                Singleton<GameMgr>.Instance().Self.Diamond, mLevelUpEquipment[0].Num);
                    count = Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Diamond) > mLevelUpEquipment[0].Num ? mLevelUpEquipment[0].Num
                        : Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Diamond);
                    mSpendSclider.value = count / (float)mLevelUpEquipment[0].Num;
                    if ((float)count / mLevelUpEquipment[0].Num >= 1)
                    {
                        mEquipmentLevelUpAM.enabled = true;
                        mEquipmentLevelPl.Replay();
                        mUILabelLevelUpName.text = "TEXT_EUQIPGOW_14";
                    }
                }
                else
                {
                    if (Singleton<Bag>.Instance().GetItemNum(mLevelUpEquipment[0].ItemTemplateId) >= 0)
                    {
                        mUILabelSpendCount.text = string.Format(Localization.Get("TEXT_BACKSLASH"),
                                                                Singleton<Bag>.Instance().GetItemNum(mLevelUpEquipment[0].ItemTemplateId), mLevelUpEquipment[0].Num);
                        count = Singleton<Bag>.Instance().GetItemNum(mLevelUpEquipment[0].ItemTemplateId) > mLevelUpEquipment[0].Num ? mLevelUpEquipment[0].Num
                            : Singleton<Bag>.Instance().GetItemNum(mLevelUpEquipment[0].ItemTemplateId);
                        mSpendSclider.value = count / (float)mLevelUpEquipment[0].Num;
                        if ((float)count / mLevelUpEquipment[0].Num >= 1)
                        {
                            mEquipmentLevelUpAM.enabled = true;
                            mEquipmentLevelPl.Replay();
                            mUILabelLevelUpName.text = "TEXT_EUQIPGOW_14";
                        }
                    }
                }
            }
        }
        else
        {
            // At max level the cost count is hidden and the slider is shown full.
            Utils.SetActive(mUILabelSpendCount, false);
            mSpendSclider.value = 1;
        }
    }

    public void ToEquipmentFormTemID(int GunId)
    {
        // Ignored while the view is inactive; when Check rejects the ID, the whole view is closed
        // instead.
        if (!this.gameObject.activeInHierarchy)
            return;
        if (Singleton<Equipments>.Instance().Check(GunId))
        {
            mCurEquipmentID = GunId;
            // The coroutine centres on the new ID, which refreshes the display through OnCenter.
            StartCoroutine(ShowCanEnter());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="obj"></param>
    private void RefreshEquipmentData(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        // A non-null argument, as from a notification, replays the gain tweens;
        // RefreshSkillData(null) then updates the markers, skill panel and award panel.
        InitEquipmentData(Singleton<Equipments>.Instance().Data[mCurEquipmentID], obj != null);
        RefreshSkillData(null);
    }

    private void RefreshAwardData()
    {
        if (!mForginAward.gameObject.activeInHierarchy)
            return;
        mForginAward.GetComponent<ForgeAward>().InitForgeAwardView(Singleton<Equipments>.Instance().Data[mCurEquipmentID]);
    }

    private void RefreshSkillData(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        RefreshNews(null);
        if (obj != null)
        {
            // When called from a notification, the stats are redrawn first without tweens, and
            // only the skill panel animates.
            InitEquipmentData(Singleton<Equipments>.Instance().Data[mCurEquipmentID]);
        }
        InitSkillData(Singleton<Equipments>.Instance().Data[mCurEquipmentID], obj != null);
        RefreshAwardData();
    }

    private void RechargeSucess(object obj)
    {
        // Only when the current cost is item 2001 are the count text and slider redrawn against
        // the new Diamond total; the level-up glow is not re-evaluated here.
        if (mLevelUpEquipment.Count > 0 && mLevelUpEquipment[0].ItemTemplateId == 2001)
        {
            mUILabelSpendCount.text = string.Format(Localization.Get("TEXT_BACKSLASH"),
                Singleton<GameMgr>.Instance().Self.Diamond, mLevelUpEquipment[0].Num);
            int count = Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Diamond) > mLevelUpEquipment[0].Num ? mLevelUpEquipment[0].Num
                : Utils.TryParseInt(Singleton<GameMgr>.Instance().Self.Diamond);
            mSpendSclider.value = count / (float)mLevelUpEquipment[0].Num;
        }
    }

    private void OnFreshState(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        // Notifications without a payload are ignored.
        if (obj == null)
            return;
        RefreshEquipmentData(null);
    }

    private void InstantiateEquipment()
    {
        mEquipmentDic.Clear();
        // Creates one carousel item per gun, parented under the grid. Dictionary.Add throws if two
        // entries share a template ID.
        foreach (var eq in mEquipmentList.Values)
        {
            var gun = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(eq.GunTemplate.gunPath).Clone(mGrid.transform, Vector3.zero);
            // The UIBarrel component is removed at once and replaced by ForgeGunItem, so OnCenter
            // can call Selceted and UnSelceted on every item.
            UnityEngine.Object.DestroyImmediate(gun.GetComponent<UIBarrel>());
            gun.gameObject.AddComponent<ForgeGunItem>();
            gun.transform.name = eq.GunTemplate.ID.ToString();
            // The collider, the plus and minus gun nodes and any rage slider are switched off, so
            // the copy serves only as a display item.
            gun.GetComponent<BoxCollider>().enabled = false;
            gun.localScale = Vector3.one * 0.9f;
            gun.SetActive(true);
            gun.Find("PlussGun").SetActive(false);
            gun.Find("RedusGun").SetActive(false);
            if (gun.GetComponentInChildren<UIRageSkillSlider>())
            {
                gun.GetComponentInChildren<UIRageSkillSlider>().SetActive(false);
            }
            mEquipmentDic.Add(eq.GunTemplate.ID, gun);
        }
        // Lays out the new children so UICenterOnChild can centre them.
        mGrid.Reposition();
    }

    /// <summary>
    /// 初始化装备技能数据
    /// </summary>
    private void InitSkillData(Equipment eq, bool isFormNotif = false)
    {
        // Skipped while the forge tab is hidden; opening the tab by click calls RefreshSkillData,
        // which fills it then.
        if (!mForginItemT.gameObject.activeInHierarchy)
            return;
        mForginItem.InitSkillForgeData(eq, isFormNotif);
    }

    #endregion View界面相关方法

    private void mOpenAwardView(object obj)
    {
        // Switches to the award tab and swaps the tab tints, then fills the award panel for the
        // current gun straight away.
        mForginItemT.SetActive(false);
        mForginAward.SetActive(true);
        mOpenForgeBtn.GetComponent<UISprite>().color = new Color32(166, 182, 181, 255);
        mOpenForgeBtnLb.color = Color.white;
        mOpenAwardBtn.GetComponent<UISprite>().color = Color.white;
        mOpenAwardBtnLb.color = new Color32(255, 248, 4, 255);
        mForginAward.GetComponent<ForgeAward>().InitForgeAwardView(Singleton<Equipments>.Instance().Data[mCurEquipmentID]);
    }

    private void mOpenForgeView(object obj)
    {
        // Shows the forge tab with the opposite tints; the skill data refresh runs only when
        // called with a non-null argument, as from a click.
        mForginItemT.SetActive(true);
        mForginAward.SetActive(false);
        mOpenForgeBtn.GetComponent<UISprite>().color = Color.white;
        mOpenAwardBtnLb.color = Color.white;
        mOpenAwardBtn.GetComponent<UISprite>().color = new Color32(166, 182, 181, 255);
        mOpenForgeBtnLb.color = new Color32(255, 248, 4, 255);
        if (obj == null)
            return;
        RefreshSkillData(null);
    }

    private void SetStar(int level)
    {
        // Hides every existing star, then requests one from the pool per star of the gun, and lays
        // out the grid again.
        mStarGrid.GetChildList().ForEach(p => p.SetActive(false));
        for (int i = 0; i < level; i++)
        {
            mStarPool.Create(i.ToString(), mStarGrid.transform, Vector3.zero);
        }
        mStarGrid.Reposition();
    }

    private void SetState(EquipmentState state)
    {
        // Both bottom panels are hidden first, so any state other than the three handled here
        // shows neither.
        Utils.SetActive(mRightBottom, false);
        Utils.SetActive(mRightBottomOther, false);
        for (EquipmentState i = EquipmentState.NotHave; i <= EquipmentState.AlreadyHava; i++)
        {
            // An owned gun, equipped or not, gets the upgrade panel, with its button label key
            // chosen by whether a next level exists.
            if (state == EquipmentState.Equipped || state == EquipmentState.AlreadyHava)
            {
                Utils.SetActive(mRightBottom, true);
                if (mEquipmentList[mCurEquipmentID].NextLevelAttitude == null)
                {
                    mUILabelLevelUpName.text = "TEXT_EUQIPGOW_07";
                }
                else
                {
                    mUILabelLevelUpName.text = "TEXT_EUQIPGOW_15";
                }
            }
            else if (state == EquipmentState.NotHave)
            {
                // An unowned gun gets the purchase panel, whose button shows the template's
                // approach text.
                Utils.SetActive(mRightBottomOther, true);
                mRightBottomOther.Find("Button/Name").GetComponent<UILabel>().text = mEquipmentList[mCurEquipmentID].GunTemplate.approach;
            }
        }
    }
}
