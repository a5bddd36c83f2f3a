/*
 * One prop button in a level. It shows the prop icon, the owned count or the purchase price, and a
 * DragonBones bubble animation. SetInfo binds it to a prop once. A click during PLAYING must pass
 * the per-prop cooldown and state checks; it then plays the touch effect and starts the use, after
 * which AfterUse applies the prop's effect and shows its hint. Bag-change and used-up
 * notifications refresh the count and hide the hint.
 */
using FrameWork;
using UnityEngine;

namespace PopGame
{
    public class PopToolsItem : MonoBehaviour
    {
        private UIPart self;
        //道具Icon
        private UISprite mIcon;
        //道具价格
        private UILabel mSpend;
        //剩余道具
        private UILabel mNum;
        //动画组件
        private DragonBones.UnityArmatureComponent UAC;
        private UseItem mUseItem;
        private ParticleLayer mPartic;
        /// <summary>
        /// Time.time of the last accepted click. Every prop kind uses it for the cooldown checks.
        /// </summary>
        private float mTime;
        private Transform mBg;
        private UILabel mTips;

        void Awake()
        {
            self = transform.GetComponent<UIPart>();
            mIcon = self.Get<UISprite>(PopToolsItemEnum.mIcon);
            mSpend = self.Get<UILabel>(PopToolsItemEnum.mSpend);
            mNum = self.Get<UILabel>(PopToolsItemEnum.mNum);
            UAC = self.Get<DragonBones.UnityArmatureComponent>(PopToolsItemEnum.UAC);
            mPartic = self.Get<ParticleLayer>(PopToolsItemEnum.mPartic);
            mBg = self.Get(PopToolsItemEnum.mBg);
            mTips = self.Get<UILabel>(PopToolsItemEnum.mTips);

            // When the one-shot intro or touch animation completes, the bubble switches to
            // Bubble_Idle.
            UAC.AddEventListener(DragonBones.EventObject.COMPLETE, ShowInfo);

            Utils.OnClick(transform, OnUseItem, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.Register(UIGameMsgType.UINotify_New_Item, this, BagHasChange);
            Utils.Register(UIGameMsgType.UINotify_PopGame_UsedUp, this, Reset);
        }

        void BagHasChange(object obj)
        {
            RefreshNum();
        }

        /// <summary>
        /// Clicks outside PLAYING only show TEXT_ITEM_ERROR_18.
        /// </summary>
        public void OnUseItem(GameObject go)
        {
            if (Singleton<PopGameMgr>.Instance().main.status == StutasType.PLAYING)
            {
                switch (mUseItem.ItemId)
                {
                    case 4016:
                        // Prop 4016 is refused within 1 second of the last accepted click: a last
                        // click at 10.0 and this one at 10.8 gives 0.8 <= 1. It is also refused
                        // while a color change or a bomb is pending.
                        if (Time.time - mTime <= 1)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("PROPHINT_010");
                            return;
                        }
                        if (Singleton<PopGameMgr>.Instance().IsChangingColor || Singleton<PopGameMgr>.Instance().IsBoomItem)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_17");
                            return;
                        }
                        break;
                    case 4019:
                        // 4019 uses the same 1-second and pending-state checks as 4016.
                        if (Time.time - mTime <= 1)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("PROPHINT_010");
                            return;
                        }
                        if (Singleton<PopGameMgr>.Instance().IsChangingColor || Singleton<PopGameMgr>.Instance().IsBoomItem)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_17");
                            return;
                        }
                        break;
                    case 4017:
                        // 4017 needs a 3-second gap but does not check the color-change or bomb
                        // flags.
                        if (Time.time - mTime <= 3)
                        {
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("PROPHINT_010");
                            return;
                        }
                        break;
                }
                // Every prop that gets this far resets the cooldown clock, including 4015 and
                // unlisted ids, which have no check of their own.
                mTime = Time.time;
                UAC.animation.Play("Bubble_Touch", 1);
                mPartic.Replay();
                // AfterUse was handed to the UseItem as its callback in SetInfo.
                mUseItem.StartUse(null, true, 1);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_18");
            }
        }

        private void Reset(object o)
        {
            // The message carries a prop id; only the button for that prop hides its hint and
            // background.
            if (o == null) return;
            if ((int)o == mUseItem.ItemId)
            {
                Utils.SetActive(mBg, false);
                Utils.SetActive(mTips, false);
            }
        }

        void OnEnable()
        {
            // mUseItem is null until SetInfo runs, so the first enable does nothing. Later
            // re-enables clear the hint, replay the intro and refresh the count.
            if (mUseItem != null)
            {
                Reset(mUseItem.ItemId);
                UAC.animation.Play("Bubble_Into", 1);
                RefreshNum();
            }
        }

        /// <summary>
        /// 初始化道具
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="goodsId"></param>
        public void SetInfo(int itemId, int goodsId)
        {
            // Only the first call builds the UseItem and plays the intro; later calls keep it and
            // only refresh the icon and count.
            if (mUseItem == null)
            {
                mUseItem = new UseItem(itemId, goodsId, AfterUse, null);
                UAC.animation.Play("Bubble_Into", 1);
            }

            mIcon.spriteName = mUseItem.itemTem.Icon;
            mIcon.MakePixelPerfect();
            RefreshNum();
        }

        private void AfterUse()
        {
            // 4015 adds the template's Addition to the remaining steps. 4016 and 4019 raise the
            // shared IsChangingColor and IsBoomItem flags, 4017 rebuilds the board, and each of
            // these three shows its hint. Any other id returns without a refresh.
            switch (mUseItem.ItemId)
            {
                case 4015:
                    Singleton<PopGameMgr>.Instance().main.LeftStep += mUseItem.itemTem.Addition;
                    break;
                case 4016:
                    Utils.SetActive(mTips, true);
                    Utils.SetActive(mBg, true);
                    mTips.text = Localization.Get("PROPHINT_002");
                    Singleton<PopGameMgr>.Instance().IsChangingColor = true;
                    break;
                case 4017:
                    Utils.SetActive(mTips, true);
                    Utils.SetActive(mBg, true);
                    mTips.text = Localization.Get("PROPHINT_003");
                    Singleton<PopGameMgr>.Instance().main.ReBuildMap();
                    break;
                case 4019:
                    Utils.SetActive(mTips, true);
                    Utils.SetActive(mBg, true);
                    mTips.text = Localization.Get("PROPHINT_001");
                    Singleton<PopGameMgr>.Instance().IsBoomItem = true;
                    break;
                default:
                    return;
            }
            RefreshNum();
        }

        void ShowInfo(string type, DragonBones.EventObject eventObject)
        {
            if (eventObject.animationState.name == "Bubble_Touch")
            {
                UAC.animation.Play("Bubble_Idle", -1);
            }
            else if (eventObject.animationState.name == "Bubble_Into")
            {
                UAC.animation.Play("Bubble_Idle", -1);
            }
        }

        void RefreshNum()
        {
            int num = Singleton<Bag>.Instance().GetItemNum(mUseItem.ItemId);
            // With none owned, the price label replaces the count. Owning 0 shows X followed by
            // the goods' CostItemNums, and owning 3 shows X3.
            Utils.SetActive(mSpend, num <= 0);
            Utils.SetActive(mNum, num > 0);
            mNum.text = string.Format("X{0}", num);
            mSpend.text = string.Format("X{0}", mUseItem.goodTem.CostItemNums);
        }
    }
}
