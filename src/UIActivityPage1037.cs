/*
 * Top page of activity 1037 with two tabs, page zero and page one. InitView hides both pages,
 * fetches the activity info, fills the singleton and in its callback loads the logo, builds the
 * rule text, shows page zero and selects the first toggle. OnToggle shows the page that matches
 * the selected toggle.
 */
using UnityEngine;
using Object = System.Object;

public class UIActivityPage1037 : UIActiveBase
{
    [SerializeField] private UITexture mTexLogo;
    [SerializeField] private UILabel mActiveTime;
    [SerializeField] private UIBetterToggleGroup mToggleGroup;
    [SerializeField] private Transform mPageZero;
    [SerializeField] private Transform mPageOne;
    private UIBetterToggle mToggleZero;
    private UIBetterToggle mToggleOne;
    private Activity1037Rank mActivity1037Rank;
    /// <summary>
    /// Overwritten by the id passed to InitView.
    /// </summary>
    private int mActiveId = 1037;

    public UIActivityPage1037()
    {
    }


    private void Start()
    {
        InitToggles();
        mActivity1037Rank = mPageOne.GetComponent<Activity1037Rank>();
    }

    private void OnEnable()
    {
    }

    public override void InitView(int activeId)
    {
        mActiveId = activeId;
        // Both pages stay hidden until the info callback has filled the singleton.
        Utils.SetActive(mPageZero, false);
        Utils.SetActive(mPageOne, false);
        Singleton<ActiveMgr>.Instance().GetActiveInfo(mActiveId, json =>
        {
            Singleton<Activity1037Info>.Instance().InitActivity1037Info(json, activity1037Info =>
                {
                    LuaUtils.AddNetPic(mTexLogo.transform,
                        activity1037Info.LogoImage,
                        -1);
                    var desc = string.Empty;
                    // Numbers each rule line, e.g. two entries "a" and "b" give "1、a\n2、b\n".
                    for (var i = 0; i < activity1037Info.Desc.Count; i++)
                        desc += (i + 1) + "、" +
                                activity1037Info.Desc[i] + "\n";

                    SetRule(desc);
                    Utils.SetActive(mPageZero, true);
                    mActiveTime.text = activity1037Info.ActiveTime;
                    mToggleGroup.Select(mToggleGroup.toggleList[0]);
                }
            );
        });
    }

    private void InitToggles()
    {
        // Expects the group to hold at least two toggles.
        mToggleZero = mToggleGroup.toggleList[0];
        mToggleOne = mToggleGroup.toggleList[1];
        Utils.OnClickNoScale(mToggleZero.transform, OnToggle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(mToggleOne.transform, OnToggle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnToggle(GameObject obj)
    {
        // The two checks are independent; if both toggles report SELECT, page one wins because it
        // is checked second.
        if (mToggleZero.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(mPageZero, true);
            Utils.SetActive(mPageOne, false);
        }

        if (mToggleOne.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(mPageZero, false);
            Utils.SetActive(mPageOne, true);
        }
    }

    private void Update()
    {
    }
}
