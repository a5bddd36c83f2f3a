/*
 * Fills one leaderboard row from a RankItem: the name, the pop-game score, and a rank that gets a
 * medal sprite for places 1 to 3.
 */
using FrameWork;
using UnityEngine;


public class PopRankItem : MonoBehaviour
{
    private UILabel mRank;
    private UISprite mPlayerIcon;
    private UILabel mPlayerVipLevel;
    private UILabel mPlayerName;
    private UILabel mPlayerScore;
    private UISprite mRankBG;
    void Awake()
    {
        mRank = transform.Find("rank").GetComponent<UILabel>();
        // The medal sprite is the title child under rank.
        mRankBG = transform.Find("rank/title").GetComponent<UISprite>();
        mPlayerName = transform.Find("PlayerName").GetComponent<UILabel>();
        mPlayerScore = transform.Find("Score").GetComponent<UILabel>();
    }

    /// <summary>
    /// ranking defaults to 0, which falls to the default branch: the label shows 0 and the medal is
    /// hidden.
    /// </summary>
    public void InitPopRankItem(RankItem item, int ranking = 0)
    {
        mPlayerName.text = item.Name;
        mPlayerScore.text = item.PopGameScore.ToString();

        SetPopRankItem(item, ranking);
    }

    void SetPopRankItem(RankItem item, int ranking = 0)
    {
        switch (ranking)
        {
            case 1:
                mRank.text = "1";
                mRankBG.spriteName = "icon_jiangpai_01";
                break;
            case 2:
                mRank.text = "2";
                mRankBG.spriteName = "icon_jiangpai_02";
                break;
            case 3:
                mRank.text = "3";
                mRankBG.spriteName = "icon_jiangpai_03";
                break;
            default:
                // Ranks other than 1 to 3 show their number without a medal, so 7 gives "7".
                mRank.text = string.Format("{0}", ranking);
                Utils.SetActive(mRankBG.transform, false);
                break;
        }
    }

}
