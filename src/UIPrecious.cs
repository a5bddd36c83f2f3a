/*
 * Plays a two-wheel prize spin for a server-chosen item and multiplier, then shows the resulting
 * award. Init fills ten item slots and six multiplier labels from the JSON, works out the award
 * ahead of time and starts OnPlate. OnPlate spins the item wheel, and its tween completion starts
 * OnSmallPlate, whose arrow tween completion starts GetAward, which shows the popup and hides the
 * object. OnEnable and OnDisable hold the back action off while the object is active.
 */
using FrameWork;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPrecious : MonoBehaviour
{
    [NguiBufField(0)]
    private Transform mItemPar;
    [NguiBufField(1)]
    private Transform mRatePar;
    [NguiBufField(2)]
    private Transform mRateArrow;
    [NguiBufField(3)]
    private Transform mSmallButton;

    [NguiBufField(4)]
    private ParticleLayer mItemParStopParticleLayer;
    [NguiBufField(5)]
    private Animator mRateParStopAnimator;
    [NguiBufField(6)]
    private ParticleLayer mRateParStopParticleLayer;
    [NguiBufField(7)]
    private Transform mLightBefore;
    [NguiBufField(8)]
    private Transform mLightAfter;


    private List<Item> itemL = new List<Item>();
    private List<float> rateL = new List<float>();

    public const int ITEMNUM = 10;
    public const int RATENUM = 6;
    /// <summary>
    /// Easing for the item-wheel and arrow tweens, so each spin speeds up and then slows into its
    /// stop angle.
    /// </summary>
    static PercentToValue bli = FlyTween.EaseInOutQuad;

    static PercentToValue blj = FlyTween.EaseInOutQuad;
    /// <summary>
    /// Indices chosen by the server; they set both the stop angles and the award, so they must lie
    /// within 0 to 9 and 0 to 5.
    /// </summary>
    private int lastItemIndex;
    private int lastRateIndex;
    private Item lastAward;
    /// <summary>
    /// Set before the item-wheel tween starts, so only the first OnPlate after Init starts a spin.
    /// </summary>
    private bool isBeingDrawn;
    private bool isAutoFire;

    void Awake()
    {
        // Fills the NguiBufField fields from the object's hierarchy; Init relies on them.
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    IEnumerator OnPlate()
    {
        //转动前停留两秒
        yield return new WaitForSeconds(2);

        if (!isBeingDrawn)
        {
            isBeingDrawn = true;
            //结算大图
            float target = -1800 - 360 * lastItemIndex / ITEMNUM;
            MusicMngr.Instance().Play("Sounds/UISound/044_Crab_BigRoulette", false);
            FlyTween.Build(mItemPar.gameObject).FlyTweenSetType(FlyTweenType.LOCALROTATION)
                .SetTotalTime(3.6f).SetEndPos(new Vector3(0, 0, target)).SetPercentToValue(bli).SetOnComplete((g) =>
                {
                    StartCoroutine(OnSmallPlate());
                }).Run();
        }

    }

    IEnumerator OnSmallPlate()
    {
        //中间得物品效果发射
        mLightBefore.SetActive(false);
        mLightAfter.SetActive(true);
        mItemParStopParticleLayer.Replay();

        yield return new WaitForSeconds(1);

        //结算小图
        float target = 1800 + 360 * lastRateIndex / RATENUM;
        MusicMngr.Instance().Play("Sounds/UISound/045_Crab_SmallRoulette", false);
        //箭头运动
        FlyTween.Build(mRateArrow.gameObject).FlyTweenSetType(FlyTweenType.LOCALROTATION)
                .SetTotalTime(2.6f).SetEndPos(new Vector3(0, 0, target)).SetPercentToValue(blj).SetOnComplete((g) =>
                {
                    //停住箭头效果 比率放大 灯特效
                    mRatePar.Find("items" + lastRateIndex + "/Label").GetComponent<TweenScale>().Replay();
                    mRateParStopAnimator.SetActive(true);
                    mRateParStopParticleLayer.Replay();

                    //得到奖励
                    StartCoroutine(GetAward());
                    // StartCoroutine runs GetAward up to its first yield at once, so
                    // GetActionResult for PRECIOUS runs before this Delete.
                    Singleton<FishDeadActionMgr>.Instance().Delete(EN_FISH_DEAD_ACTION.PRECIOUS);
                }).Run();
    }

    /// <summary>
    /// Waits 1.5 seconds after the arrow stops, shows the award, turns auto fire back on if it was
    /// on when Init ran, then hides the panel, which also lets the back action work again.
    /// </summary>
    IEnumerator GetAward()
    {
        Singleton<FishDeadActionMgr>.Instance().GetActionResult(EN_FISH_DEAD_ACTION.PRECIOUS,null);
        yield return new WaitForSeconds(1.5f);
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(lastAward);

        if (isAutoFire)
        {
            Utils.Notify(UIGameMsgType.UINotify_AutoFire, true);
        }

        gameObject.SetActive(false);
    }

    public void Init(JsonObject js)
    {
        //初始化白塔特效
        mItemParStopParticleLayer.Stop();
        mRateParStopAnimator.SetActive(false);
        mRateParStopParticleLayer.Stop();

        //初始化光特效
        mLightBefore.SetActive(true);
        mLightAfter.SetActive(false);

        //初始化转盘位置
        mItemPar.rotation = mRateArrow.rotation = Quaternion.identity;
        itemL = new List<Item>();
        rateL = new List<float>();

        lastItemIndex = Utils.GetInt(js, "itemIndex", -1);
        lastRateIndex = Utils.GetInt(js, "beilvIndex", -1);

        Utils.GetArray(js, "beilvs").ForEach((j) =>
        {
            rateL.Add(Utils.GetFloat((JsonObject)j, "value"));
        });

        Utils.GetArray(js, "items").ForEach(j =>
        {
            itemL.Add(Item.CreateItemFromJson((JsonObject)j));
        });

        // Anything other than exactly ten items and six rates hides the panel before any index is
        // used, and no spin starts.
        if (itemL.Count != ITEMNUM || rateL.Count != RATENUM)
        {
            gameObject.SetActive(false);
            return;
        }

        //初始化大转盘
        Utils.ForEach(ITEMNUM, (i) =>
        {
            mItemPar.Find("items" + i + "/UIItemIcon").GetComponent<UIItemIcon>().Set(itemL[i], false);
        });

        //初始化小转盘
        Utils.ForEach(RATENUM, (i) =>
        {
            UILabel label = mRatePar.Find("items" + i + "/Label").GetComponent<UILabel>();
            label.text = string.Format(Localization.Get("TEXT_XNUM_01"), rateL[i]);
            label.fontSize = 25;
            label.color = Color.white;
            label.effectStyle = UILabel.Effect.Outline;
            // Rates of 5 and 10 get an outlined label with its own gradient colours; every other
            // rate is drawn smaller, in one flat colour with no outline.
            if (rateL[i] == 5)
            {
                label.effectColor = NGUIMath.HexToColor(0x0072ffff);
                label.gradientTop = NGUIMath.HexToColor(0x4edcffff);
                label.gradientBottom = NGUIMath.HexToColor(0x9efff0ff);
            }
            else if (rateL[i] == 10)
            {
                label.effectColor = NGUIMath.HexToColor(0xff4200ff);
                label.gradientTop = NGUIMath.HexToColor(0xffbb51ff);
                label.gradientBottom = NGUIMath.HexToColor(0xfffb85ff);
            }
            else
            {
                label.fontSize = 20;
                label.effectStyle = UILabel.Effect.None;
                label.color = NGUIMath.HexToColor(0xfeddffff);
            }
        });

        // The award count is the item count times the rate, truncated by the int cast: 3 items at
        // rate 1.5 give 4.5, which becomes 4.
        lastAward = new Item(itemL[lastItemIndex].ItemTemplateId, (int)(itemL[lastItemIndex].Num * rateL[lastRateIndex]));

        isBeingDrawn = false;

        isAutoFire = Utils.GetBool(js, "isAutoFire", false);

        StartCoroutine(OnPlate());

    }

    private void OnEnable()
    {
        // Blocks the back action while the spin runs; OnDisable releases it when GetAward or a
        // failed Init hides the object.
        MonoSingleton<BackEventMgr>.Instance().StopBack = true;
    }

    private void OnDisable()
    {
        MonoSingleton<BackEventMgr>.Instance().StopBack = false;
    }
}
