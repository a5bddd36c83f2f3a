/*
 * Main panel for the activity, with three tabbed pages. InitView hides every page and fetches the
 * activity info. Once Activity1026Info has parsed it, InitView writes the numbered rules, the
 * player's rank or a no-rank tip, and the active time, then shows page zero and selects the first
 * tab. It runs on every enable with the stored activity id. Tab taps go to OnToggle, which shows
 * only the page whose toggle is selected.
 */
using SimpleJson;
using UnityEngine;

public class UIActivityPage1026 : UIActiveBase
{
    [SerializeField]
    private UITexture mTexLogo;
    [SerializeField]
    private UILabel mActiveTime;
    [SerializeField]
    private UILabel m_labRank;
    [SerializeField]
    private UILabel m_labRankTip;
    [SerializeField]
    private UIBetterToggleGroup mToggleGroup;
    [SerializeField]
    private Transform mPageZero;
    [SerializeField]
    private Transform mPageOne;
    [SerializeField]
    private Transform mPageTwo;
    private UIBetterToggle mToggleZero;
    private UIBetterToggle mToggleOne;
    private UIBetterToggle mToggleTwo;
    /// <summary>
    /// Default activity id, kept until InitView is called with another one; OnEnable passes the
    /// stored value back in.
    /// </summary>
    private int mActiveId = 0x190ca;

    private void InitToggles()
    {
        // The group needs at least three toggles; this runs from Start, after the first OnEnable.
        this.mToggleZero = this.mToggleGroup.toggleList[0];
        this.mToggleOne = this.mToggleGroup.toggleList[1];
        this.mToggleTwo = this.mToggleGroup.toggleList[2];
        Utils.OnClickNoScale(this.mToggleZero.transform, new UIEventListener.VoidDelegate(this.OnToggle), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(this.mToggleOne.transform, new UIEventListener.VoidDelegate(this.OnToggle), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(this.mToggleTwo.transform, new UIEventListener.VoidDelegate(this.OnToggle), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public override void InitView(int activeId)
    {
        this.mActiveId = activeId;
        // No page is visible until the fetch callback has applied the new data.
        Utils.SetActive(this.mPageZero, false);
        Utils.SetActive(this.mPageOne, false);
        Utils.SetActive(this.mPageTwo, false);
        Singleton<ActiveMgr>.Instance().GetActiveInfo(this.mActiveId, json => Singleton<Activity1026Info>.Instance().InitActivity1026Info(json, delegate (Activity1026Info activity1026Info) {
            string withContent = string.Empty;
            for (int i = 0; i < activity1026Info.Desc.Count; i++)
            {
                // Builds numbered lines, e.g. two descriptions give "1、first\n2、second\n".
                withContent = withContent + (i + 1) + "、" + activity1026Info.Desc[i] + "\n";
            }
            base.SetRule(withContent);
            // A rank of -1 means the player is not ranked, so the rank label is hidden and the tip
            // text is written instead.
            if (activity1026Info.Rank == -1)
            {
                Utils.SetActive(this.m_labRank, false);
                this.m_labRankTip.text = Localization.Get("TEXT_ACTIVEBIGRICH_TIP12") + Localization.Get("TEXT_ACTIEVEFISHSCORE_TIP2");
            }
            else
            {
                Utils.SetActive(this.m_labRank, true);
                this.m_labRank.text = activity1026Info.Rank.ToString();
            }
            Utils.SetActive(this.mPageZero, true);
            this.mActiveTime.text = activity1026Info.ActiveTime;
            // Selects through the group's toggle list directly, which does not depend on the
            // fields InitToggles sets in Start.
            this.mToggleGroup.Select(this.mToggleGroup.toggleList[0]);
        }));
    }

    private void OnEnable()
    {
        this.InitView(this.mActiveId);
    }

    private void OnToggle(GameObject obj)
    {
        // Hides all three pages, then shows each one whose toggle is in the SELECT state; if none
        // is selected, all stay hidden.
        Utils.SetActive(this.mPageZero, false);
        Utils.SetActive(this.mPageOne, false);
        Utils.SetActive(this.mPageTwo, false);
        if (this.mToggleZero.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(this.mPageZero, true);
        }
        if (this.mToggleOne.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(this.mPageOne, true);
        }
        if (this.mToggleTwo.state == EN_BETTER_TOGGLE_STATE.SELECT)
        {
            Utils.SetActive(this.mPageTwo, true);
        }
    }

    private void Start()
    {
        this.InitToggles();
    }

    private void Update()
    {
    }
}
