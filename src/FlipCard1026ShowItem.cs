/*
 * Shows one prize panel on the showcase page, chosen by Init's rank argument. With 1 or 2 it fills
 * a matched pair of cards with the first or second award from the Activity1026Info singleton. With
 * 3 it fills a scrolling grid with one Show1026OtherItem per combo award, and any other value
 * leaves the panel unchanged. The pair panels reuse FlipCard1026Item.InitShowView, which fills the
 * card visuals and turns off taps.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlipCard1026ShowItem : MonoBehaviour
{
    [SerializeField]
    private List<FlipCard1026Item> mFlipCard1026ItemList;
    [SerializeField]
    private UILabel mLucky;
    [SerializeField]
    private UILabel mAwardNum;
    [SerializeField]
    private UISprite mAwardIcon;
    [SerializeField]
    private UILabel mGetPersonNum;
    [SerializeField]
    private UILabel mTitle;
    [SerializeField]
    private UIGrid mGrid;
    [SerializeField]
    private Transform mShow1026OtherItem;
    /// <summary>
    /// Created on first use in InitOther, since Awake does nothing.
    /// </summary>
    private Utils.SimplePool<Show1026OtherItem> mShow1026OtherPool;

    private void Awake()
    {
    }

    public void Init(int rank)
    {
        switch (rank)
        {
            case 1:
                this.InitOne();
                break;

            case 2:
                this.InitTwo();
                break;

            case 3:
                this.InitOther();
                break;
        }
    }

    private void InitOne()
    {
        // Both cards get the same award, showing the matched pair that earns the combo prize; the
        // title, combo lucky value and combo award all come from that one award item.
        this.mFlipCard1026ItemList[0].InitShowView(Singleton<Activity1026Info>.Instance().FirstAward);
        this.mFlipCard1026ItemList[1].InitShowView(Singleton<Activity1026Info>.Instance().FirstAward);
        this.mTitle.text = Singleton<Activity1026Info>.Instance().FirstAward.Name;
        this.mLucky.text = Singleton<Activity1026Info>.Instance().FirstAward.ConmboLuckyValue;
        this.mAwardNum.text = Singleton<Activity1026Info>.Instance().FirstAward.ComboAward.Num.ToString();
        Utils.SetIcon(this.mAwardIcon, Singleton<Activity1026Info>.Instance().FirstAward.ComboAward, -1);
        // The card id string is parsed to an int and used as the key into ComboPlayerNum for the
        // count of players who got this combo.
        int combId = Utils.TryParseInt(Singleton<Activity1026Info>.Instance().FirstAward.CardId);
        this.mGetPersonNum.text = Singleton<Activity1026Info>.Instance().ComboPlayerNum[combId].ToString();
    }

    private void InitOther()
    {
        if (this.mShow1026OtherPool == null)
        {
            this.mShow1026OtherPool = new Utils.SimplePool<Show1026OtherItem>(this.mShow1026OtherItem);
        }
        // Clears earlier rows so that showing the page again rebuilds the list instead of adding
        // to it.
        this.mShow1026OtherPool.DestoryAll();
        for (int i = 0; i < Singleton<Activity1026Info>.Instance().ComboAwardList.Count; i++)
        {
            Show1026OtherItem item = this.mShow1026OtherPool.Create(i, this.mGrid.transform, Vector3.zero, i.ToString());
            item.Init(i);
            Utils.SetActive(item, true);
        }
        this.mGrid.Reposition();
        // After the rows are laid out, the scroll view is reset to its start; the grid's parent
        // must carry a UIScrollView.
        this.mGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    private void InitTwo()
    {
        // Same steps as InitOne, fed from SecondAward.
        this.mFlipCard1026ItemList[0].InitShowView(Singleton<Activity1026Info>.Instance().SecondAward);
        this.mFlipCard1026ItemList[1].InitShowView(Singleton<Activity1026Info>.Instance().SecondAward);
        this.mTitle.text = Singleton<Activity1026Info>.Instance().SecondAward.Name;
        this.mLucky.text = Singleton<Activity1026Info>.Instance().SecondAward.ConmboLuckyValue;
        this.mAwardNum.text = Singleton<Activity1026Info>.Instance().SecondAward.ComboAward.Num.ToString();
        Utils.SetIcon(this.mAwardIcon, Singleton<Activity1026Info>.Instance().SecondAward.ComboAward, -1);
        int combId = Utils.TryParseInt(Singleton<Activity1026Info>.Instance().SecondAward.CardId);
        this.mGetPersonNum.text = Singleton<Activity1026Info>.Instance().ComboPlayerNum[combId].ToString();
    }

    private void Update()
    {
    }
}
