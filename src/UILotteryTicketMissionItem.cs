/*
 * One mission row: Set writes the description, progress and target labels, switches between the
 * finished and unfinished markers, and fills the progress bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILotteryTicketMissionItem : MonoBehaviour
{
    [SerializeField]
    public UILabel m_labDesc;

    [SerializeField]
    private Transform m_trUnfinished;
    [SerializeField]
    private Transform m_trFinished;

    [SerializeField]
    private UILabel m_labProgress;
    [SerializeField]
    private UILabel m_labTarget;

    [SerializeField]
    private UIProgressBar m_pb;

    public void Set(LotteryTicketMgr.Mission mission)
    {
        m_labDesc.text = mission.des;
        Utils.SetActive(m_trFinished, mission.isFinish);
        Utils.SetActive(m_trUnfinished, !mission.isFinish);
        m_labProgress.text = mission.progress.ToString();
        m_labTarget.text = mission.target.ToString();
        // The fill is progress divided by target in floats; for example 3 of 4 gives 0.75, and a
        // target of 0 gives Infinity or NaN instead of throwing.
        m_pb.value = (float)mission.progress / (float)mission.target;
    }
}
