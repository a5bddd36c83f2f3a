/*
 * One row of an expanded ranking list. MRExpandPlayerInfo bundles a RankItem with the player's
 * rank and the prize pool value. InitMrExpandPlayerItem fills the row from that bundle: a medal
 * sprite for ranks 1–3, an achievement icon looked up by the item's ItemNum, a VIP label, the best
 * score, and a different background when the row's rank equals the caller's myRank. It ends with
 * SetPlayerAwardPoolData, which works out this rank's share of the pool from AwardRankTemplate
 * 1001.
 */
using UnityEngine;


 public class MRExpandPlayerInfo
    {
        public RankItem Item;
        public int Rank;
        public int PoolValue;
        public MRExpandPlayerInfo(RankItem item,int rank,int poolValue)
        {
            Item = item;
            Rank = rank;
            PoolValue = poolValue;
        }

    }

public class mRExpandPlayerItem : MonoBehaviour
{


    UIPart self;
    UISprite mRankingSP;
    UILabel mRank;
    UISprite mIcon;
    UISprite mAchaieveIcon;
    UILabel mVip;
    UILabel mPlayerName;
    UILabel mOnceTopScore;
    UILabel mCurScore;
    UISprite mBG;
    private MRExpandPlayerInfo mPlayerInfo;
    private void Awake()
    {
        self = transform.GetComponent<UIPart>();
        mRankingSP = self.Get<UISprite>(1);
        mRank = self.Get<UILabel>(2);
        mIcon = self.Get<UISprite>(3);
        mAchaieveIcon = self.Get<UISprite>(4);
        mVip = self.Get<UILabel>(5);
        mPlayerName = self.Get<UILabel>(6);
        mOnceTopScore = self.Get<UILabel>(7);
        mCurScore = self.Get<UILabel>(8);
        mBG = self.Get<UISprite>(9);
    }

    public void InitMrExpandPlayerItem(MRExpandPlayerInfo playerInfo, int myRank)
    {
        mPlayerInfo = playerInfo;
        // Only ranks 1–3 get a medal sprite, and every other rank hides the sprite object.
        if (playerInfo.Rank == 1)
        {
            mRankingSP.spriteName = "Mingci_1";
        }
        else if (playerInfo.Rank == 2)
        {
            mRankingSP.spriteName = "Mingci_2";
        }
        else if (playerInfo.Rank == 3)
        {
            mRankingSP.spriteName = "Mingci_3";
        }
        else
        {
            Utils.SetActive(mRankingSP, false);
        }
        mRank.text = playerInfo.Rank.ToString();
        mIcon.GetComponent<UISprite>().spriteName = Utils.GetFaceId(playerInfo.Item.FaceID);
        var itemTem = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[(int)playerInfo.Item.ItemNum];

        // When the lookup by ItemNum yields null, the achievement icon is hidden rather than left
        // with an old sprite.
        if (itemTem == null)
        {
            Utils.SetActive(mAchaieveIcon, false);
        }
        else
        {
            Utils.SetActive(mAchaieveIcon, true);
            mAchaieveIcon.spriteName = itemTem.FaceIcon;
        }
        if (playerInfo.Item.Vip == 0)
        {
            Utils.SetActive(mVip, false);
        }
        else
        {
            mVip.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), playerInfo.Item.Vip);
        }
        mPlayerName.text = playerInfo.Item.Name;
        mOnceTopScore.text = Utils.FormartGoldNum((ulong)playerInfo.Item.MaxScore);
        // The rank comparison marks the viewer's own row by swapping the background sprite.
        if (playerInfo.Rank == myRank)
        {
            mBG.spriteName = "img_kuang_05_01";
        }
        SetPlayerAwardPoolData();

    }

/// <summary>
/// Every AwardRate key must have the form "low-high", because each key is split on '-' and both
/// parts are read. The bounds of all keys are flattened into one array and sorted, and each
/// consecutive pair is then treated as a range, which matches the keys only when the ranges do not
/// overlap. The rate is looked up again with the rebuilt key "low-high", and the pool share is
/// floored and split evenly over the ranks in the range using integer division. For example, with
/// keys "1-1", "2-3" and "4-10", the sorted array is [1,1,2,3,4,10]; rank 3 falls in (2,3), so a
/// pool of 1000 at rate 0.5 gives 500/2 = 250. A rank inside no range leaves mCurScore unchanged.
/// </summary>
private void SetPlayerAwardPoolData()
    {
        AwardRankTemplate tem = FrameWork.TemplateMgr<AwardRankTemplateMgr, AwardRankTemplate>.Dic[1001];
        int index = 0;
        int[] arr = new int[tem.AwardRate.Keys.Count*2];
        //将所有的奖励的KEY拆分成前后两个ID存入arr用来array排序
        foreach (string item in tem.AwardRate.Keys)
        {
            string[] accod = item.Split('-');

            for (int i = 0; i < 2; ++i)
            {

                arr[index] = Utils.TryParseInt(accod[i]);

                ++index;
            }

        }
        System.Array.Sort(arr);
        for (int i = 0; i < index / 2; i++)
        {
            if (arr[i * 2] <= mPlayerInfo.Rank && arr[i * 2 + 1] >= mPlayerInfo.Rank)
            {
                mCurScore.text = Utils.FormartGoldNum(Mathf.FloorToInt( mPlayerInfo.PoolValue * tem.AwardRate[arr[i * 2] + "-" + arr[i * 2 + 1]])/ (arr[i * 2+1]- arr[i * 2] + 1));
            }
        }
    }
}
