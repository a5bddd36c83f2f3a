/*
 * A popup that offers extra steps for a pop-game challenge by spending item 4015 through a UseItem
 * built with goods 30050. Awake binds the UIPart slots and then calls initData, which fills the
 * description, cost icon and cost count from the UseItem's templates. A click on the buy button
 * starts the use, and the canBuy flag blocks a second start until a UseItem callback or a
 * re-enable clears the flag. A successful use adds the item's Addition to the main game's LeftStep
 * and hides the popup, while closing reports the challenge as failed.
 */
using UnityEngine;
using System;
using PopGame;


public class PopChallengeBuySteps : MonoBehaviour
{

    UIPart self;

    /// <summary>
    /// 描述
    /// </summary>
    UILabel mDes;
    /// <summary>
    /// 消耗品图标
    /// </summary>
    UISprite mExpendSp;
    /// <summary>
    /// 消耗品数量
    /// </summary>
    UILabel mExpendLb;
    /// <summary>
    /// 关闭
    /// </summary>
    Transform mClose;
    /// <summary>
    /// 使用
    /// </summary>
    Transform mBtn;


    UseItem mUseItem;

    /// <summary>
    /// Cleared when a use starts and set back by either UseItem callback, by AfterUse or by
    /// OnEnable, so repeated clicks start at most one use at a time.
    /// </summary>
    bool canBuy;
    // Use this for initialization
    void Awake()
    {
        self = transform.GetComponent<UIPart>();
        mDes = self.Get<UILabel>(0);
        mBtn = self.Get(1);
        mExpendSp = self.Get<UISprite>(2);
        mExpendLb = self.Get<UILabel>(3);
        mClose = self.Get(4);
        canBuy = true;
        initData();
        Utils.OnClick(mClose, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mBtn, OnBuyStep, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        // The popup is hidden with SetActive rather than destroyed, so the guard is re-armed each
        // time it is shown again.
        canBuy = true;
    }

    private void initData()
    {
        // The final lambda only re-arms the button, which lets the player click again after
        // UseItem invokes that callback instead of AfterUse.
        mUseItem = new UseItem(4015, 30050, AfterUse, () => { canBuy = true; });
        mDes.text = string.Format(Localization.Get("TEXT_POP_STEP_OVER"), mUseItem.itemTem.Addition);
        mExpendSp.spriteName = mUseItem.itemTem.Icon;
        mExpendLb.text = string.Format("X{0}", mUseItem.goodTem.CostItemNums);
    }

    void AfterUse()
    {
        // Only id 4015 is handled, and any other id leaves canBuy false and the popup open.
        switch (mUseItem.ItemId)
        {
            case 4015:
                Singleton<PopGameMgr>.Instance().main.LeftStep += mUseItem.itemTem.Addition;
                Debuger.Log("步数++++++++++++++++" + Singleton<PopGameMgr>.Instance().main.LeftStep);
                canBuy = true;
                Utils.SetActive(transform, false);
                break;
        }

    }
    private void OnClose(object obj)
    {
        // Closing without buying shows the failed view first and then hides this popup.
        Singleton<PopGameMgr>.Instance().ShowChallengeFailed();
        Utils.SetActive(transform, false);
    }

    private void OnBuyStep(UnityEngine.Object obj)
    {
        if (canBuy)
        {
            canBuy = false;
            mUseItem.StartUse();
        }
    }
}
