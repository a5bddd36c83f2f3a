/*
 * Runs a sliding drawer of buttons. RefreshData asks the server whether the red-diamond lucky-bag
 * activity is open, and OnReceiveData shows or hides that bag button. RefreshUI then lines up the
 * active children of m_Grid, resizes its background and moves the tween's start offset to match.
 * The button click toggles the drawer with the tween. A main-view popup-return message collapses
 * it when it is fully open.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIDrawerButton : MonoBehaviour
{
    [SerializeField]
    private Transform m_Grid;

    [SerializeField]
    private TweenPosition tweener;

    [SerializeField]
    private Transform m_FuDaiBtn;

    /// <summary>
    /// Tracks the last toggle direction from OnClickBtn. RefreshUI uses it to decide whether to
    /// snap the drawer shut.
    /// </summary>
    private bool isOpen = false;

    /// <summary>
    /// Active-child count from the previous layout; it starts at 0.
    /// </summary>
    private int m_count;

    /// <summary>
    /// 发送协议，请求红钻福袋开启活动
    /// </summary>
    public void RefreshData(object obj = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNuclearFuDai, null, OnReceiveData, true, true);
    }
    void OnReceiveData(JsonObject message)
    {
        // A null reply leaves the bag button and layout untouched.
        if (message == null)
        {
            return;
        }
        NGUIDebug.Log(message);
        FuDaiInfo fudaiinfo = new FuDaiInfo(message);

        string timeFormatStr = fudaiinfo.beginTime + "-" + fudaiinfo.endTime;

        bool isShow = fudaiinfo.isOpened;

        if (m_FuDaiBtn != null)
        {
            Utils.SetActive(m_FuDaiBtn, isShow);
        }

        RefreshUI();
    }

    void Awake()
    {
        RefreshData();
        Utils.OnClick(transform, OnClickBtn, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_MainViewPopReturn, this, onMainViewPopReturn);
    }

    void OnEnable()
    {
        RefreshData();
        RefreshUI();
    }

    public void RefreshUI()
    {
        int count = 0;
        for (int i = 0; i < m_Grid.childCount; ++i)
        {
            if (m_Grid.GetChild(i).gameObject.activeSelf)
            {
                // Active children get consecutive slots 100 apart starting at x = 60, so hidden
                // children leave no gap.
                m_Grid.GetChild(i).localPosition = new Vector3(count * 100 + 60, 0, 0);
                ++count;
            }
        }
        // Example: 3 active buttons sit at x = 60, 160, 260, with a 310×110 background and
        // tween.from = -390.
        m_Grid.GetComponent<UISprite>().SetDimensions(100 * count + 10, 110);
        tweener.from = new Vector3(-110 * count - 60, 0, 0);
        // When the drawer is not open and a button was added, it plays back to the hidden from
        // position.
        if (!isOpen && m_count < count)
        {
            tweener.PlayReverse();
        }
        m_count = count;
    }

    void OnClickBtn(GameObject obj)
    {
        // A negative x means the drawer is tucked away, so it slides out; otherwise it slides
        // back.
        if (tweener.transform.localPosition.x < 0)
        {
            tweener.PlayForward();
            isOpen = true;
        }
        else
        {
            tweener.PlayReverse();
            isOpen = false;
        }
    }

    public void onMainViewPopReturn(object obj)
    {
        // Collapses only when exactly at the to position, so a drawer still moving is left alone.
        if (tweener.transform.localPosition == tweener.to)
        {
            tweener.PlayReverse();
        }
    }
}
