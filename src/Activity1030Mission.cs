/*
 * Rebuilds the mission list panel from Activity1030Info each time it is enabled: it clears pooled
 * rows, shows the award pool, creates one row per mission and lays out the grid.
 */
using UnityEngine;

public class Activity1030Mission : MonoBehaviour
{
    [SerializeField]
    private UILabel mGainAward;

    [SerializeField]
    private UISprite mGainIcon;

    [SerializeField]
    private UIGrid mMissionGrid;

    [SerializeField]
    private Transform mMission1030Item;

    [SerializeField]
    private UICaiJinKuang mUICaiJinKuang;

    private Utils.SimplePool<Activity1030MissionItem> mMission1030Pool;

    void Awake()
    {
        mMission1030Pool = new Utils.SimplePool<Activity1030MissionItem>(mMission1030Item);
    }

    private void OnEnable()
    {
        Init();
    }

    void Init()
    {
        // Clearing first stops rows from an earlier enable from piling up; the pool is created in
        // Awake, which runs before OnEnable.
        mMission1030Pool.DestoryAll();
        mUICaiJinKuang.SetNum(Activity1030Info.Instance().AwardPool);
        var missionList = Activity1030Info.Instance().Mission;
        for (int i = 0; i < missionList.Count; i++)
        {
            Activity1030MissionItem item = mMission1030Pool.Create(i, mMissionGrid.transform, Vector3.zero, i.ToString());
            item.Init(i);
            Utils.SetActive(item, true);
        }
        mMissionGrid.Reposition();
        // The grid's parent must carry a UIScrollView, or this line throws.
        mMissionGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void Update()
    {

    }
}
