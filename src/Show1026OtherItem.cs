/*
 * Fills one combo row in the showcase from ComboAwardList[index]: the same fish image twice, the
 * combo award's icon and count, and the combo lucky value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Show1026OtherItem : MonoBehaviour
{
    [SerializeField]
    private UISprite mFishIconOne;
    [SerializeField]
    private UISprite mFishIconTwo;
    [SerializeField]
    private UISprite mAward;
    [SerializeField]
    private UILabel mAwardNum;
    [SerializeField]
    private UILabel mLucky;
    /// <summary>
    /// Fish sprite by card id minus one, so CardId "3" gives "mafu"; the id must parse to 1 through
    /// 10.
    /// </summary>
    private List<string> mFishIconList = new List<string> { "xiaochou", "haigui", "mafu", "silvershark", "goldshark", "whale", "hetun", "toad", "eyu", "dragon" };

    private void Start()
    {
    }

    public void Init(int index)
    {
        Active1026AwardItem item = Singleton<Activity1026Info>.Instance().ComboAwardList[index];
        this.mFishIconOne.spriteName = this.mFishIconList[Utils.TryParseInt(item.CardId) - 1];
        this.mFishIconTwo.spriteName = this.mFishIconList[Utils.TryParseInt(item.CardId) - 1];
        Utils.SetIcon(this.mAward, item.ComboAward, 0x22);
        this.mAwardNum.text = item.ComboAward.Num.ToString();
        this.mLucky.text = item.ConmboLuckyValue;
    }

    private void Update()
    {
    }
}
