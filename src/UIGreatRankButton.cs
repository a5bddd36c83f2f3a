/*
 * Rank button that opens the great-rank view on click. Visibility comes from the ServerSwitch
 * ranking flag on enable and later from the fetched config's GlobalSwitch. A red marker follows
 * WorshipRemainTimes every frame.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 封测排行榜按钮脚本
/// </summary>
public class UIGreatRankButton : MonoBehaviour
{
    [SerializeField]
    GameObject red;

    float timer = 0f;

    private void Awake()
    {
        Utils.OnClick(transform, (GameObject go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_GreatRank, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Runs when GreatRankMgr invokes the callback, so it can override the visibility set on
        // enable.
        Singleton<GreatRankMgr>.Instance().GetGreatRankConfig(() =>
        {
            Utils.SetActive(transform, Singleton<GreatRankMgr>.Instance().CurGreatRankConfig.GlobalSwitch);
        });
        Singleton<GreatRankMgr>.Instance().GetGreatRank(() =>
        {

        });
    }
    private void OnEnable()
    {
        gameObject.SetActive(Singleton<ServerSwitch>.Instance().ShowRankingList);
    }
    void Update()
    {
        if (Singleton<GreatRankMgr>.Instance().WorshipRemainTimes > 0)
        {
            red.SetActive(true);
        }
        else
        {
            red.SetActive(false);
        }
    }
}
