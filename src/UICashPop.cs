/*
 * Shows a confirm/cancel popup: either button hides it, then calls the matching PopObj callback
 * with the popup's GameObject. PillarItem is a plain holder of three integers.
 */
using UnityEngine;

public class UICashPop : MonoBehaviour
{

    [SerializeField]
    private GameObject m_cancel = null;
    [SerializeField]
    private GameObject m_ensure = null;

    NotifyCallBack m_callBack;
    NotifyCallBack m_callBackOnCancel;

    void Awake()
    {
        Utils.OnClick(m_cancel.transform, this.OnCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_ensure.transform, this.OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnCancel(GameObject button)
    {
        // The popup is hidden before the callback runs, so a callback may show it again.
        this.gameObject.SetActive(false);

        if (m_callBackOnCancel != null)
        {
            m_callBackOnCancel(this.gameObject);
        }
    }

    void OnEnsure(GameObject button)
    {
        this.gameObject.SetActive(false);

        if (m_callBack != null)
        {
            m_callBack(this.gameObject);
        }
    }

    public void InitView(PopObj popObj)
    {
        Init(popObj);
    }

    private void Init(PopObj popObj)
    {
        // Either callback may be null; a button with no callback just hides the popup.
        m_callBack = popObj.CallBack;
        m_callBackOnCancel = popObj.CallBackOnCancel;
    }
}

public class PillarItem
{
    public int fishBet;
    public int score;
    public int depth;

    public PillarItem(int fishBet,int score,int depth)
    {
        this.fishBet = fishBet;
        this.score = score;
        this.depth = depth;
    }
}
