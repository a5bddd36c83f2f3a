/*
 * Main-view mission button. NguiBuf fills the indexed fields in Awake, and clicks send the
 * mission-view message. OnEnable sets the red dot from finished achievement and daily missions.
 * When voucher display and the manager's voucher flag are both on, a tip labelled from mission
 * 21001's status is shown, then hidden after ten seconds. Mission status messages rerun OnEnable
 * and ask the free-coin button to refresh.
 */
using UnityEngine;
using System.Collections;
using FrameWork;


/// <summary>
/// 在主界面任务按钮
/// </summary>
public class UIMissionButton : MonoBehaviour
{
    [NguiBufField(0)]
    Transform m_new;

    [NguiBufField(1)]
    Transform m_tip;

    [NguiBufField(2)]
    UILabel m_label;

     #region Function

     #region Unity
     private void Awake()
     {
         // Runs first so the NguiBufField members are populated before OnEnable reads them.
         NguiBuf.Instance.DeSerilize(this, gameObject);
         OnListener();
     }
     #endregion


     private void OnListener()
     {
         Utils.OnClick(transform, OnOpenView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);      
         Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Mission_Status, this, OnFreshProgress);
     }

     private void OnFreshProgress(object obj)
     {
         if (!gameObject.activeInHierarchy)
         {
             return;
         }
         Utils.Notify(UIGameMsgType.UINotify_Refresh_FreeIconButton, null);
         OnEnable();
     }

     private void OnOpenView(GameObject bt)
     {
         Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Mission_View, true);
     }



    void OnEnable()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        //红点
        Utils.SetActive(m_new, Singleton<MissionMgr>.Instance().GetFinishedMissionNum(MissionType.ACHIEVE_MISSION, MissionType.DAILY_MISSION) > 0);

        //特殊 新手任务提示
        if (Singleton<VersionSwitch>.Instance().ShowVoucherCount && Singleton<MissionMgr>.Instance().hasVouncherInXinShouAwards)
        {
            Mission xinShouTask = Singleton<MissionMgr>.Instance().Get(21001);
            // A missing mission counts as INVALID, which hides the tip and leaves the label
            // unchanged.
            MissionStatus status = MissionStatus.INVALID;
            if (xinShouTask != null)
            {
                status = xinShouTask.Status;
            }
            switch (status)
            {
                case MissionStatus.VALID:
                    m_label.text = Localization.Get("TEXT_MAINVIEW_32");//去完成
                    break;
                case MissionStatus.FINISHED:
                    m_label.text = Localization.Get("TEXT_MAINVIEW_33");//去领取
                    break;
                default:
                    break;
            }
            Utils.SetActive(m_tip, (status == MissionStatus.VALID || status == MissionStatus.FINISHED) );


            // The ten-second hide starts only when the tip ended visible.
            if(m_tip.gameObject.activeInHierarchy)
            StartCoroutine(HideTip());
        }
        else
        {
            Utils.SetActive(m_tip, false);
        }
    }

    IEnumerator HideTip()
    {
        StopCoroutine(HideTip());
        yield return new WaitForSeconds(10);
        Utils.SetActive(m_tip, false);
    }

    #endregion
}
