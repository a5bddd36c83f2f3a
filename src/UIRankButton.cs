/*
 * Rank button shown only when appraisal mode is off and the ranking list is enabled. A click
 * reports a button event, enters the ranking UI and clears the marker. On enable the marker
 * follows Self.LastWeekRankAward.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 排行榜按钮脚本
/// </summary>
public class UIRankButton : MonoBehaviour
{
    Transform mNew;

    void Awake()
    {
        gameObject.SetActive(!Singleton<VersionSwitch>.Instance().OpenAppraisal && Singleton<ServerSwitch>.Instance().ShowRankingList);
        mNew = transform.Find("new");
        Utils.OnClick(transform, OnOpenRank, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnOpenRank(GameObject rank)
    {
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("大厅之【排行榜】");
        Singleton<RankMgr>.Instance().EnterRankingUI();
        mNew.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        AwardFromLastWeekRank(Singleton<GameMgr>.Instance().Self.LastWeekRankAward);
        // This enable check uses only ShowRankingList, not the appraisal flag that Awake also
        // tests.
        gameObject.SetActive(Singleton<ServerSwitch>.Instance().ShowRankingList);
    }

    void AwardFromLastWeekRank(object obj)
    {
        // A value of 1 hides the marker and 0 shows it; any other value leaves it as it was.
        int hasAward = (int)obj;

        //上周无排名奖励:1 上周有排名奖励:0
        if (hasAward == 1)
        {
            Debuger.Log("No Award From Last Week Rank");
            mNew.gameObject.SetActive(false);
        }
        else if (hasAward == 0)
        {
            Debuger.Log("Has Award From Last Week Rank");
            mNew.gameObject.SetActive(true);
        }
    }
}
