/*
 * Drives one card in the flip-card grid: it shows a position's lucky value, award count and card
 * image, and turns taps into a single-card flip request. Init reads its position from the shared
 * Activity1026Info singleton, while InitShowView fills the same visuals from a given award item
 * for display only. A flip can start from a tap or from the activity flip-card notification. Every
 * card receives that notification, and only the card whose position id matches acts on it.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;

public class FlipCard1026Item : MonoBehaviour
{
    [SerializeField]
    private UISprite mFish;
    [SerializeField]
    private UILabel mLuckyValue;
    [SerializeField]
    private UILabel mAwardNum;
    [SerializeField]
    private Transform mUnFlipBg;
    /// <summary>
    /// Card images by card id, where id 1 uses entry 0, so CardId "3" shows "img_kapai_03"; CardId
    /// must parse to 1 through 10.
    /// </summary>
    private List<string> mFishIconList = new List<string> { { "img_kapai_01" }, { "img_kapai_02" }, { "img_kapai_03" }, { "img_kapai_04" }, { "img_kapai_05" }, { "img_kapai_06" }, { "img_kapai_07" }, { "img_kapai_08" }, { "img_kapai_09" }, { "img_kapai_10" } };
    private Utils.SimplePool<Transform> mStarPool;
    private int mPositionId;

    private void Awake()
    {
        Utils.OnClick(base.transform, new UIEventListener.VoidDelegate(this.OnFlipCard), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Activity_FlipCard, this, new NotifyCallBack(this.OnFlipOneBtn));
    }

    private void InitCard(Active1026AwardItem cardInfo)
    {
        this.mLuckyValue.text = cardInfo.LuckyValue;
        this.mAwardNum.text = cardInfo.Award.Num.ToString();
        this.mFish.spriteName = this.mFishIconList[Utils.TryParseInt(cardInfo.CardId) - 1];
    }

    public void Init(int index)
    {
        Active1026AwardItem item = Singleton<Activity1026Info>.Instance().Position[index];
        // A flipped position (Status true) stops taking taps and hides its face-down cover; an
        // unflipped one takes taps and shows the cover.
        if (item.Status)
        {
            base.transform.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            base.transform.GetComponent<BoxCollider>().enabled = true;
        }
        Utils.SetActive(this.mUnFlipBg, !item.Status);
        // Stored so both the tap handler and the notification filter use the server position id
        // rather than the grid index.
        this.mPositionId = item.PositionId;
        this.InitCard(item);
    }

    public void InitShowView(Active1026AwardItem cardInfo)
    {
        base.transform.GetComponent<BoxCollider>().enabled = false;
        this.InitCard(cardInfo);
    }

    private void OnFlipCard(GameObject go)
    {
        // Once every card is flipped, a popup is shown instead of sending a flip request.
        if (Singleton<Activity1026Info>.Instance().IsFlipAllCard)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("刷新后再进行翻牌", new string[0]);
        }
        else
        {
            Singleton<Activity1026Info>.Instance().RequestFlipCard(Active1026FlipType.ONCE, this.mPositionId, delegate (bool result, List<Item> awardList)
            {
            });
        }
    }

    private void OnFlipOneBtn(object obj)
    {
        // Every card gets this broadcast with a position id boxed as an int, and only the card
        // holding that id runs the flip.
        if (this.mPositionId == ((int) obj))
        {
            this.OnFlipCard(null);
        }
    }
}
