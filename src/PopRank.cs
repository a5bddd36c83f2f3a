/*
 * Renders one PopGameRank entry: a medal sprite for ranks 1 to 3, the rank number or an unranked
 * label, the nickname and the score.
 */
using PopGame;
using UnityEngine;

public class PopRank : MonoBehaviour
{
    private UISprite mTitleBg;
    private UILabel mRankNum;
    private UILabel mPlayerName;
    private UILabel mScore;

    void Awake()
    {
        // Children are looked up by the names title, Rank, PlayerName and Score.
        mTitleBg = transform.Find("title").GetComponent<UISprite>();
        mRankNum = transform.Find("Rank").GetComponent<UILabel>();
        mPlayerName = transform.Find("PlayerName").GetComponent<UILabel>();
        mScore = transform.Find("Score").GetComponent<UILabel>();
    }

    public void InitPopRankData(PopGameRank rankData)
    {
        // The medal is turned on first, so a row that hid it earlier shows it again for ranks 1 to
        // 3.
        Utils.SetActive(mTitleBg, true);
        switch (rankData.rank)
        {
            case 1:
                mTitleBg.spriteName = "icon_jiangpai_01";
                break;
            case 2:
                mTitleBg.spriteName = "icon_jiangpai_02";
                break;
            case 3:
                mTitleBg.spriteName = "icon_jiangpai_03";
                break;
            default:
                Utils.SetActive(mTitleBg, false);
                break;
        }
        // A rank of 0 or less, such as the -1 set by PopGameRank.Clear, shows the
        // TEXT_LABEL_RANK01 key.
        if (rankData.rank > 0)
        {
            mRankNum.text = rankData.rank.ToString();
        }
        else
        {
            mRankNum.text = "TEXT_LABEL_RANK01";
        }
        mPlayerName.text = rankData.nickName;
        mScore.text = rankData.score.ToString();
    }
}
