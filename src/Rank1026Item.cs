/*
 * Fills one leaderboard row from the entry at the given index of Activity1026Info.RankArr: rank,
 * nickname, award count and icon, level, VIP and lucky value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rank1026Item : MonoBehaviour
{
    [SerializeField]
    private UILabel mRanking;
    [SerializeField]
    private UILabel mNick;
    [SerializeField]
    private UILabel mAwardNum;
    [SerializeField]
    private UILabel mLevel;
    [SerializeField]
    private UILabel mVip;
    [SerializeField]
    private UILabel mLucky;
    [SerializeField]
    private Transform mBg;
    [SerializeField]
    private List<Transform> mIndexIcon;
    [SerializeField]
    private UISprite mSpeIcon;

    public void Init(int index)
    {
        // Indexes 0 to 2 hide the default marker and show a numbered sprite, e.g. index 0 uses
        // "PHB_Zi1"; later rows show the default marker.
        if (index <= 2)
        {
            Utils.SetActive(this.mIndexIcon[0], false);
            this.mIndexIcon[1].GetComponent<UISprite>().spriteName = "PHB_Zi" + (index + 1);
            Utils.SetActive(this.mIndexIcon[1], true);
        }
        else
        {
            Utils.SetActive(this.mIndexIcon[0], true);
            Utils.SetActive(this.mIndexIcon[1], false);
        }
        // The background shows on even indexes only, which gives alternating row stripes.
        Utils.SetActive(this.mBg, (index % 2) == 0);
        List<User1026Info> rankArr = Singleton<Activity1026Info>.Instance().RankArr;
        // index must be within RankArr.
        User1026Info info = rankArr[index];
        this.mRanking.text = info.Rank.ToString();
        this.mNick.text = info.NickName;
        this.mAwardNum.text = info.Award.Num.ToString();
        this.mLevel.text = info.Level.ToString();
        this.mVip.text = info.Vip.ToString();
        this.mLucky.text = info.LuckyValue.ToString();
        Utils.SetIcon(this.mSpeIcon, info.Award, -1);
    }
}
