/*
 * Shows the activity's page: InitView requests the activity data by id, loads it into
 * Activity1030Info, then sets the time label, builds the rule text and shows the first page. Two
 * toggles, wired in Start, switch between the two page transforms.
 */
using UnityEngine;

public class UIActivityPage1030 : UIActiveBase
{
    [SerializeField]
    private UILabel mActiveTime;

    [SerializeField]
    private UIBetterToggleGroup mToggleGroup;

    [SerializeField]
    private Transform mPageZero;

    [SerializeField]
    private Transform mPageOne;

    private UIBetterToggle mToggleZero;
    private UIBetterToggle mToggleOne;

    private int mActiveId = 1030;

    void Start()
    {
        InitToggles();
    }

    private void OnEnable()
    {
    }

    public override void InitView(int activeId)
    {
        mActiveId = activeId;
        Singleton<ActiveMgr>.Instance().GetActiveList(null);
        // The UI is only updated inside the nested callbacks, after the JSON has been parsed into
        // the singleton.
        Singleton<ActiveMgr>.Instance().GetActiveInfo(mActiveId, (json) =>
        {
            Activity1030Info.Instance().InitActivity1030Info(json, (activity1030Info) =>
            {
                mActiveTime.text = activity1030Info.ActiveTime;
                string desc = string.Empty;
                for (int i = 0; i < activity1030Info.Desc.Count; i++)
                {
                    // Numbers each rule line from 1, so Desc ["A","B"] gives "1、A\n2、B\n".
                    desc += (i + 1) + "、" + activity1030Info.Desc[i] + "\n";
                }
                SetRule(desc);
                Utils.SetActive(mPageZero, true);
                Utils.SetActive(mPageOne, false);
            });
        });
    }

    void InitToggles()
    {
        // The group must hold at least two toggles; index 0 drives mPageZero and index 1 drives
        // mPageOne.
        mToggleZero = mToggleGroup.toggleList[0];
        mToggleOne = mToggleGroup.toggleList[1];
        Utils.OnClick(mToggleZero.transform, OnToggle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mToggleOne.transform, OnToggle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnToggle(UnityEngine.GameObject obj)
    {
        if (mToggleZero.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(mPageZero, true);
            Utils.SetActive(mPageOne, false);
        }
        // This is checked after toggle zero, so if both report SELECT the second page wins.
        if (mToggleOne.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(mPageZero, false);
            Utils.SetActive(mPageOne, true);
        }
    }

    void Update()
    {

    }
}
