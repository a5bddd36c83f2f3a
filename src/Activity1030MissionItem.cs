/*
 * Fills one mission row from the mission at the given index in Activity1030Info.
 */
using UnityEngine;

public class Activity1030MissionItem : MonoBehaviour
{
    [SerializeField]
    private UILabel mDay;

    [SerializeField]
    private UILabel mMissionDes;

    [SerializeField]
    private UILabel mProgress;

    [SerializeField]
    private UILabel mProgressState;

    [SerializeField]
    private UILabel mLuckyNum;

    [SerializeField]
    private UISprite mAwardIcon;

    [SerializeField]
    private UILabel mAwardNum;

    void Start()
    {
    }

    public void Init(int index)
    {
        // Rows are numbered from 1, so index 0 shows day 1.
        mDay.text = "第" + (index + 1) + "日";
        Mission1030Info info = Activity1030Info.Instance().Mission[index];
        mMissionDes.text = info.Name;
        mProgress.text = info.Progress + "/" + info.NeedProgress;
        // Status 0, 1 and 2 pick the three progress texts; any other value, including the -1
        // default for a missing key, shows the same text as 0.
        switch (info.Status)
        {
            case 0:
                mProgressState.text = "未完成";
                break;
            case 1:
                mProgressState.text = "可领取";
                break;
            case 2:
                mProgressState.text = "已领取";
                break;
            default:
                mProgressState.text = "未完成";
                break;
        }
        // -1 is the parse default when "num" is missing, and it is shown as "?".
        mLuckyNum.text = (info.Num == -1) ? "?" : info.Num + "";
    }

    void Update()
    {

    }
}
