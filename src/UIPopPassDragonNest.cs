/*
 * Shows the nest clear popup with the player's rank. Init formats the rank into the localized
 * TEXT_RANK_12 text and schedules SetFalse four seconds later; SetFalse sends
 * UINotify_Switch_DragonNestCount with true and hides the popup.
 */
using UnityEngine;

/// <summary>
/// 龙渊恭喜
/// </summary>
public class UIPopPassDragonNest : UIPopView
{
    [NguiBufField(new int[] { 0 })]
    private TweenAlpha m_tfSelf;
    [NguiBufField(new int[] { 1 })]
    private UILabel m_labRank;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }
    public void OnFished()
    {
    }

    public void SetFalse()
    {
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_DragonNestCount, true);
        gameObject.SetActive(false);
    }

    public void Init(int rank)
    {
        m_labRank.text = string.Format(Localization.Get("TEXT_RANK_12"), rank);
        // Invoke finds SetFalse by its name as a string, so renaming that method breaks the
        // delayed close with no compile error.
        Invoke("SetFalse", 4);

    }
}
