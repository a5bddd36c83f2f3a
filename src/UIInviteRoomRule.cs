/*
 * Shows the private-room rule popup, which lists each score level with its required fish score,
 * coin award and item award. Rows come from the score-level template table and are pooled. The
 * list is built on the first enable only; each later enable just resets the scroll view.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 邀请房间规则
/// </summary>
public class UIInviteRoomRule : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnClose;

    [NguiBufField(1)]
    private UIScrollView m_svGradeList;
    [NguiBufField(2)]
    private UIGrid m_gridGrade;

    [NguiBufField(3)]
    private Transform m_tfGradeItem;

    private Utils.SimplePool<Transform> m_poolGrade;
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
             
        m_poolGrade = new Utils.SimplePool<Transform>(m_tfGradeItem);

        Utils.OnClick(m_btnClose, (GameObject o) =>
        {
            gameObject.SetActive(false);
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The grid keeps its children after closing, so the rows are built only once.
        if (m_gridGrade.transform.childCount <= 0)
        {
            foreach (InviteRoomScoreLevelTemplate gradeTemplate in TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>.Dic.GetTotalDic)
            {
                // The level with Id 0 is never listed.
                if (gradeTemplate.Id == 0)
                {
                    continue;
                }
                Transform t = m_poolGrade.Create(gradeTemplate.Id.ToString(), m_gridGrade.transform, Vector3.zero);
                t.Find("Index").GetComponent<UILabel>().text = gradeTemplate.Id.ToString();
                t.Find("Score").GetComponent<UILabel>().text = Utils.FormartGoldNum(gradeTemplate.FishScore);
                t.Find("CoinAward").GetComponent<UILabel>().text = Utils.FormartGoldNum(gradeTemplate.CoinAward);
                // The item-award count is put into a localized format string.
                t.Find("PropAward").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_INVITEROOM_AWARDNUM"), gradeTemplate.PropAwardAmount);
            }
            m_gridGrade.Reposition();
        }
        m_svGradeList.ResetPosition();
    }
}
