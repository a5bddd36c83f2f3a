/*
 * Runs a free-coin button with a slide-out bottom panel and a "new" marker. A click sizes the
 * panel background to the grid and toggles the TweenPosition between from and to. CheckState
 * recomputes the marker on enable and on refresh or puzzle messages. Once the puzzle message sets
 * HasOpenUIPuzzle, it stays true and the puzzle reason no longer counts. Two return messages slide
 * the panel back.
 */
using UnityEngine;
using FrameWork;

public class UIFreeCoin : MonoBehaviour
{
    private Transform news;
    private bool HasPoint;
    private bool HasOpenUIPuzzle;

    TweenPosition tweener;
    UIWidget bg;
    UIGrid grid;
    private void Awake()
    {
        HasOpenUIPuzzle = false;
        news = transform.Find("Button/new");
        grid = transform.Find("BottomPop/Grid").GetComponent<UIGrid>();
        tweener = transform.Find("BottomPop").GetComponent<TweenPosition>();
        bg = transform.Find("BottomPop/Sprite").GetComponent<UIWidget>();
        Utils.OnClick(transform.Find("Button"), OnFreeIconBtn, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Refresh_FreeIconButton, this, ChangeState);
        Utils.Register(UIGameMsgType.UINotify_IsOpenUIPuzzle, this, (object go) =>
        {
            HasOpenUIPuzzle = true;
            ChangeState();
        });
        Utils.Register(UIGameMsgType.UINotify_MainViewPopReturn, this, onMainViewPopReturn);
        Utils.Register(UIGameMsgType.UINotify_RegularRoomPopReturn, this, Close);
    }

    private void Close(object obj = null)
    {
        // Reverses only when the panel rests exactly at to, so a tween still moving is left alone.
        if (tweener.transform.localPosition == tweener.to)
            tweener.PlayReverse();
    }

    public void onMainViewPopReturn(object obj)
    {
        if (tweener.transform.localPosition == tweener.to)
            tweener.PlayReverse();
    }

    private void OnFreeIconBtn(GameObject obj = null)
    {
        grid.Reposition();
        // Width is the child count times cellWidth scaled by 1.02 and rounded up, e.g. 3 children
        // with cellWidth 90 give 3 × 92 = 276.
        bg.width = grid.GetChildList().Count * (int)System.Math.Ceiling(grid.cellWidth * 1.02f); ;

        // When MAINVIEWV1 is shown, the target x depends on HpName and moves further left with
        // OpenExtraGame on. For HpName 2 or any other case, the previous to value is kept.
        if (MonoSingleton<UIMgr>.Instance().IsShow(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")) && Define.HpName == 0)
        {
            tweener.to = new Vector2(Singleton<VersionSwitch>.Instance().OpenExtraGame == true ? -270 : -175, -5f);
        }
        else if (MonoSingleton<UIMgr>.Instance().IsShow(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")) && Define.HpName == 1)
        {
            tweener.to = new Vector2(Singleton<VersionSwitch>.Instance().OpenExtraGame == true ? -350 : -250, -5f);
        }
        else if (MonoSingleton<UIMgr>.Instance().IsShow(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")) && Define.HpName == 2)
        {

        }

        // A panel resting at from slides out and one resting at to slides back. Mid-tween clicks
        // do nothing.
        if (tweener.transform.localPosition == tweener.from)
            tweener.PlayForward();
        else if (tweener.transform.localPosition == tweener.to)
            tweener.PlayReverse();

    }


    private void Start()
    {

    }

    /// <summary>
    /// 改变状态
    /// </summary>
    private void ChangeState(object obj = null)
    {
        Utils.SetActive(news, CheckState(obj));
    }

    /// <summary>
    /// 检查状态
    /// </summary>
    private bool CheckState(object obj = null)
    {
        GameMgr game = Singleton<GameMgr>.Instance();

        // VIP players get two uses and others one. The dot shows while UserPanTimes runs from 1 up
        // to that total, e.g. VIP with 2 shows and with 3 does not.
        int totalPanTimes = game.Self.VIP > 0 ? 2 : 1;
        if (game.Self.UserPanTimes > 0 && game.Self.UserPanTimes - 1 < totalPanTimes)
        {
            return true;
        }

        // A non-null argument must be a bool and replaces the lucky-packet check. Only a null
        // argument consults LuckyPaketMgr.
        if(obj!=null)
        {
            if((bool)obj)
            {
                return true;
            }
        }
        else if( Singleton<LuckyPaketMgr>.Instance().HasPacket)
        {
            return true;
        }

        if (game.Self.Level > 4 && Singleton<PuzzleMgr>.Instance().CheckCanGetAwardID() > 0 && !HasOpenUIPuzzle)
        {
            return true;
        }
        if (Singleton<MissionMgr>.Instance().GetFinishedMissionNum(MissionType.ACHIEVE_MISSION, MissionType.DAILY_MISSION) > 0)
        {
            return true;
        }
        return false;
    }
    private void OnEnable()
    {
        HasPoint = false;
        tweener.PlayReverse();
        ChangeState();
    }
}
