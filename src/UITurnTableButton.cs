/*
 * Hall button that opens the turntable view. It is active only when UserPanTimes is non-zero. Its
 * "New" mark shows while spins remain under the same UserPanTimes - 1 count UITurnTable uses. It
 * refreshes on UINotify_Refresh_TurnTableButton and then notifies the free-icon button.
 */
using FrameWork;
using UnityEngine;

public class UITurnTableButton : MonoBehaviour
{
    private Transform news;
    private void Awake()
    {
        news = transform.Find("New");
        gameObject.SetActive(Singleton<GameMgr>.Instance().Self.UserPanTimes != 0);
        Utils.OnClick(transform, OpenTurnTableView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        ChangeState();

        Utils.Register(UIGameMsgType.UINotify_Refresh_TurnTableButton, this, ChangeState);
    }

    private void OpenTurnTableView(object obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Open_TurnTable_View);
    }


    private void ChangeState(object obj = null)
    {
        int vipReward = 1;
        if (Singleton<GameMgr>.Instance().Self.VIP > 0)
        {
            vipReward = 2;
        }
        // For example, a non-VIP player with UserPanTimes 1 has 0 < 1, so the mark shows; with
        // UserPanTimes 2 it hides.
        Utils.SetActive(news, Singleton<GameMgr>.Instance().Self.UserPanTimes > 0 && Singleton<GameMgr>.Instance().Self.UserPanTimes - 1 < vipReward);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_FreeIconButton);
    }


}
