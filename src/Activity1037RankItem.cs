/*
 * Fills one leaderboard row from the singleton's shield or spear list by its position. Init sets
 * the rank icon for the top three, alternates the background by index parity, and shows nickname,
 * 1-based rank, points and award.
 */
using System.Collections.Generic;
using UnityEngine;

public class Activity1037RankItem : MonoBehaviour
{
    [SerializeField] private UILabel mRanking;
    [SerializeField] private UILabel mNick;
    [SerializeField] private UILabel mForgePoint;
    [SerializeField] private UILabel mAwardNum;
    [SerializeField] private Transform mBg;
    [SerializeField] private List<Transform> mIndexIcon;

    private Rank1037Info mRankItem;
    private Rank1037Info mSpearRankItem;

    public Activity1037RankItem()
    {
    }


    void Start()
    {
    }

    public void Init(int index, Rank1037Type type)
    {
        // Indices 0 to 2 hide the plain icon and show sprite "PHB_Zi" plus index+1, e.g. index 2
        // gives "PHB_Zi3".
        if (index <= 2)
        {
            Utils.SetActive(mIndexIcon[0], false);
            mIndexIcon[1].GetComponent<UISprite>().spriteName = "PHB_Zi" + (index + 1);
            Utils.SetActive(mIndexIcon[1], true);
        }
        else
        {
            Utils.SetActive(mIndexIcon[0], true);
            Utils.SetActive(mIndexIcon[1], false);
        }

        // Background is shown on even indices only, giving alternating rows.
        Utils.SetActive(mBg, index % 2 == 0 ? true : false);
        // A type matching neither case leaves mRankItem at its previous value.
        switch (type)
        {
            case Rank1037Type.SHIELD:
                mRankItem = Singleton<Activity1037Info>.Instance().ShieldRankList[index];
                break;
            case Rank1037Type.SPEAR:
                mRankItem = Singleton<Activity1037Info>.Instance().SpearRankList[index];
                break;
        }

        mNick.text = mRankItem.NickName;
        mRanking.text = (index + 1).ToString();
        mForgePoint.text = mRankItem.Point.ToString();
        mAwardNum.text = mRankItem.Award.ToString();
    }

    void Update()
    {
    }
}
