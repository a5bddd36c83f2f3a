/*
 * Hall entry button: a click asks the lottery manager singleton to show its UI, and the new marker
 * is hidden each time the button is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILotteryTicketHallBtn : MonoBehaviour
{
    [SerializeField]
    private Transform m_trBtn;
    [SerializeField]
    private Transform m_trNew;

    private void Start()
    {
        Utils.OnClick(m_trBtn, (o) =>
        {
            Singleton<LotteryTicketMgr>.Instance().ShowUI();
        });
    }
    private void OnEnable()
    {
        Utils.SetActive(m_trNew, false);
    }
}
