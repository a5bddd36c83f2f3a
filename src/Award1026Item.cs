/*
 * Shows one award row: a prize-tier label for ranks 1 to 3 (empty for any other rank), the item
 * count and its icon.
 */
using UnityEngine;
public class Award1026Item : MonoBehaviour {

    [SerializeField]
    private UILabel mRank;
    [SerializeField]
    private UILabel mNum;
    [SerializeField]
    private UISprite mIcon;

    public void Init(int index, Item item, int Rank)
    {
        if (Rank == 1)
        {
            mRank.text = "一等奖";
        }
        else if(Rank == 2)
        {
            mRank.text = "二等奖";
        }
        else if(Rank == 3)
        {
            mRank.text = "三等奖";
        }
        else
        {
            mRank.text = string.Empty;
        }
        mNum.text = item.Num.ToString();

        Utils.SetIcon(mIcon, item);
    }
}
