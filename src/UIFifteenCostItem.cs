/*
 * Shows one fifteen-recharge mission row: its award, login-day and level conditions with progress,
 * and a get button that claims the award. The status from InitView is kept in curStatus, which
 * ChangeView reads on click and sets to Gained after a successful claim.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIFifteenCostItem : MonoBehaviour
{
    [NguiBufField] private Transform m_tfGetButton;
    [NguiBufField] private UISprite m_spAwardIcon;
    [NguiBufField] private UILabel m_labDes;
    [NguiBufField] private UISprite m_spDayTick;
    [NguiBufField] private UILabel m_labDayDes;
    [NguiBufField] private UILabel m_labDayProgress;
    [NguiBufField] private UISprite m_spLevelTick;
    [NguiBufField] private UILabel m_labLevelDes;
    [NguiBufField] private UILabel m_laLevelProgress;
    [NguiBufField] private Transform m_tfGained;
    [NguiBufField] private Transform m_tfUngain;

    private FifteenMissionStatus curStatus;
    public void InitView(FifteenRechargeTemplate fifItem,FifteenHfMissionProgress mission )
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.SetIcon(m_spAwardIcon, fifItem.Award);
        m_spAwardIcon.MakePixelPerfect();
        // Kept so ChangeView can decide on click without the mission object.
        curStatus = mission.Status;
        m_labDes.text = fifItem.Desc;
        
        m_labDayDes.text = String.Format("*累计登录{0}天",fifItem.LoginDay);
        m_labLevelDes.text = string.Format("*达到{0}级",fifItem.Level);
        m_labDayProgress.text = string.Format("{0}/{1}",mission.CurLoginDayPro,fifItem.LoginDay);
        m_laLevelProgress.text = string.Format("{0}/{1}",mission.CurLevelPro,fifItem.Level);

        // Each condition tick turns green when its status flag is 1; any other value shows it in
        // light blue.
        m_spLevelTick.color = mission.CurLevelSatus == 1 ? new Color(0, 1, 0, 1) : new Color(1 / 255f, 194 / 255f, 1);
        m_spDayTick.color = mission.CurLoginSatus == 1 ? new Color(0, 1, 0, 1) : new Color(1 / 255f, 194 / 255f, 1);
        Utils.SetActive(m_tfUngain,mission.Status != FifteenMissionStatus.Gained);
        Utils.SetActive(m_tfGained,mission.Status == FifteenMissionStatus.Gained);
        // A gained mission gets no click handler here, so its button does nothing.
        if (mission.Status != FifteenMissionStatus.Gained)
        {
            Utils.OnClick(m_tfGetButton, ChangeView);
        }
    }
    private void ChangeView(object obj)
    {
        // Any other status, including Gained, falls through without action.
        if (curStatus == FifteenMissionStatus.Unfinish)
        {
            UIPopsMgr.Instance().CreateNormalPop("请先完成任务哦");
        }
        else if (curStatus == FifteenMissionStatus.Finished)
        {
            // The request passes this object's name, and the row updates only when the callback
            // reports success.
            Singleton<FifteenFreeCostMgr>.Instance().GetFifteenHf((isSuccess, award) =>
            {
                if (isSuccess)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Update_FifteenHfNew);
                    UIPopsMgr.Instance().CreateAwardPop(award);
                    Utils.SetActive(m_tfUngain, false);
                    Utils.SetActive(m_tfGained, true);
                    // After this a further click matches neither branch, so this row cannot claim
                    // the award twice.
                    curStatus = FifteenMissionStatus.Gained;
                }
            }, name);
            
        }
    }
}
