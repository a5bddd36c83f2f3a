/*
 * Dialog for trading one puzzle piece for another. InitView stores the puzzle and the index of the
 * piece being given, and the player picks a target in the toggle group. Confirm sends a guild
 * trade request with both pieces' item IDs and then hides the dialog. Each time it opens, the
 * selection is cleared and a guide hint shows for ten seconds.
 */
using System.Collections;
using UnityEngine;
using FrameWork;

/// <summary>
/// 选择碎片物品 提示兑换界面
/// </summary>
public class UIPuzzleSelectView : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    Transform m_tfCancel;
    [NguiBufField(new int[] { 1 })]
    Transform m_tfEnsure;
    [NguiBufField(new int[] { 2 })]
    UIBetterToggleGroup mToggleGroup;

    [NguiBufField(new int[] { 3 })]
    private Transform m_Guide;
    int m_puzzleId;
    int m_exchangId;
    public void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfCancel, delegate {
            gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfEnsure, OnExchangPuzzle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        Utils.SetActive(m_Guide, false);
        mToggleGroup.UnSelectAll();
        // Shows the guide at once and hides it after 10 seconds; Unity stops the coroutine if the
        // object is deactivated first.
        StartCoroutine(ShowGuide());
    }

    IEnumerator ShowGuide()
    {
        Utils.SetActive(m_Guide, true);
        yield return new WaitForSeconds(10);
        Utils.SetActive(m_Guide, false);
    }

    public void OnExchangPuzzle(object go)
    {
        int selectIndex = mToggleGroup.GetSelectIndex();
        // Selections past index 9 are refused with a popup before the cost list is read.
        if (selectIndex > 9)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GUILD_LABEL_49");
            return;
        }
        // Choosing the piece that is already being given is refused.
        if (m_exchangId == selectIndex)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_25");
            return;
        }
        var temp = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[m_puzzleId];
        if (temp == null) return;
        // Both indices select entries in the puzzle's cost list, and the trade request receives
        // item IDs rather than indices.
        int exchangItemid = temp.cost[m_exchangId].ItemTemplateId;
        int selectItemID = temp.cost[selectIndex].ItemTemplateId;
        Singleton<GuildMgr>.Instance().LaunchGuildDeal(exchangItemid, selectItemID);
        gameObject.SetActive(false);
    }

    public void InitView(int puzzleId, int exchangId)
    {
        m_puzzleId = puzzleId;
        m_exchangId = exchangId;
    }
}
