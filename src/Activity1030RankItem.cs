/*
 * Fills one ranking row from the entry at the given index, styling the top three rows differently
 * and formatting the entry's timestamp as local time.
 */
using System;
using UnityEngine;

public class Activity1030RankItem : MonoBehaviour
{
    [SerializeField]
    private UILabel mRank;

    [SerializeField]
    private UILabel mNick;

    [SerializeField]
    private UILabel mVip;

    [SerializeField]
    private UILabel mRefreshTime;

    [SerializeField]
    private UILabel mLuckyValue;

    [SerializeField]
    private UILabel mAwardValue;

    [SerializeField]
    private Transform mBg;

    [SerializeField]
    private UISprite mVipBg;


    void Start()
    {
    }

    public void Init(int index)
    {
        Rank1030Info info = Activity1030Info.Instance().RankList[index];
        Utils.SetActive(mBg, false);
        Utils.SetActive(mVipBg.transform, true);
        // Indexes 0 to 2 keep mVipBg shown, with a sprite named by rank (index 1 uses suffix 2);
        // later rows hide it and show mBg instead.
        if (index < 3)
        {
            mVipBg.spriteName = "PHB_Zi" + (index + 1);
        }
        else
        {
            Utils.SetActive(mVipBg.transform, false);
            Utils.SetActive(mBg, true);
        }
        mRank.text = (index + 1) + "";
        mNick.text = info.NickName;
        mVip.text = info.Vip + "";
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long stamp = (long)info.Time;
        // Stamps at or above 100000000000 are read as milliseconds and smaller ones as seconds, so
        // 1700000000 adds seconds and 1700000000000 adds milliseconds to the locally converted
        // epoch.
        DateTime dtResult = dtStart.Add(stamp >= 100000000000L ? TimeSpan.FromMilliseconds(stamp) : TimeSpan.FromSeconds(stamp));
        mRefreshTime.text = dtResult.ToString("yyyy-MM-dd HH:mm:ss");
        mLuckyValue.text = info.Score.ToString();
        mAwardValue.text = info.Money.ToString();
    }

    void Update()
    {

    }
}
