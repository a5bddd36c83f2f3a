/*
 * Puzzle button. A click opens the puzzle view, reports the puzzle as opened to the free-coin
 * button, and clears the marker. ChangePuzzle runs on enable and on puzzle-item and level
 * messages. While active, each run asks the free-coin button to refresh, then sets the marker and
 * lock.
 */
using UnityEngine;
using FrameWork;

public class UIPuzzleButton : MonoBehaviour
{
    Transform mnew;
    Transform mLock;
    void Awake()
    {
        mnew = transform.Find("new");
        mLock = transform.Find("lock");
        Utils.OnClick(transform, OnOpenPuzzle, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.SetActive(mnew, false);
        Utils.Register(UIGameMsgType.UINotify_Puzzle_NewItem, this, ChangePuzzle);
        Utils.Register(UIGameMsgType.UINotify_Change_level, this, ChangePuzzle);
    }

    /// <summary>
    /// 打开拼图界面
    /// </summary>
    /// <param name="go"></param>
    void OnOpenPuzzle(GameObject go)
    {
        Utils.Notify(UIGameMsgType.UINotify_Swich_PuzzleUI, true);
        Utils.Notify(UIGameMsgType.UINotify_IsOpenUIPuzzle, null);
        Utils.SetActive(mnew, false);
    }

    void OnEnable()
    {
        ChangePuzzle();
    }
    /// <summary>
    /// 修改拼图状态
    /// </summary>
    /// <param name="obj"></param>
    void ChangePuzzle(object obj = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Utils.Notify(UIGameMsgType.UINotify_Refresh_FreeIconButton, null);
        // At level 4 or below, the lock stays shown and the marker off. Above that, the marker
        // depends on CheckCanGetAwardID being positive.
        if (Singleton<GameMgr>.Instance().Self.Level > 4)
        {
            Utils.SetActive(mnew, Singleton<PuzzleMgr>.Instance().CheckCanGetAwardID() > 0);
            Utils.SetActive(mLock, false);
        }
        else
        {
            Utils.SetActive(mnew, false);
            Utils.SetActive(mLock, true);
        }
    }
}
