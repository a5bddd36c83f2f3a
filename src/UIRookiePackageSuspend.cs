/*
 * Floating rookie-package badge that slides in on a repeating timer and shows the time left on the
 * ROOKIE clock. Clicking it asks GameMgr to open the package popup, and when the clock reaches
 * zero it asks GameMgr to hide the badge.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 新手礼包挂件
/// </summary>
public class UIRookiePackageSuspend : MonoBehaviour
{
    Transform mTransformSuspend;
    UISprite mSpriteBackground;
    UILabel mLabelLeftTime;
    TweenPosition mTweenPositionSuspend;

    /// <summary>
    /// Both values are in seconds and go to InvokeRepeating in OnEnable: the first slide-in after 5
    /// seconds, then one every 240 seconds.
    /// </summary>
    int mStartWait = 5;         //开始等待时间
    int mStartInterval = 240;   //开始循环时间

    private void Awake()
    {
        mTransformSuspend = transform.Find("PriSuspend");
        mSpriteBackground = mTransformSuspend.GetComponent<UISprite>();
        mTweenPositionSuspend = mTransformSuspend.GetComponent<TweenPosition>();
        mLabelLeftTime = mTransformSuspend.Find("PriLeftTime").GetComponent<UILabel>();

        mTransformSuspend.OnClick(OpenRookiePackage, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Time, this, FreshRemainingTime);
    }

    private void OnEnable()
    {
        // The tween is rewound and stopped, so the badge waits at its start until the first
        // scheduled Replay.
        mTweenPositionSuspend.ResetToBeginning();
        mTweenPositionSuspend.enabled = false;
        InvokeRepeating("SuspendMoveIn", mStartWait, mStartInterval);
    }

    private void OnDisable()
    {
        // Stops the repeat while the badge is hidden; OnEnable starts a fresh schedule.
        CancelInvoke("SuspendMoveIn");
    }

    private void OpenRookiePackage(GameObject btn)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_RookiePackage, true);
    }

    private void SuspendMoveIn()
    {
        mTweenPositionSuspend.Replay();
    }

    private void FreshRemainingTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock temp = (Clock)obj;
        if (temp.Key != EN_CLOCK_TYPE.ROOKIE)
            return;
        if (temp.leftSecond <= 0)
        {
            // At zero the badge asks to be hidden instead of showing a zero time.
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_RookiePackageSuspend, false);
        }
        else
        {
            mLabelLeftTime.text = string.Format(Localization.Get("TEXT_ROOKIE_04"), Utils.FomatTimeType2(temp.leftSecond));
        }
    }
}
