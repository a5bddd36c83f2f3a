/*
 * Takes a redemption code from an NGUI input and sends it to the server through NetMgr. Buttons
 * close the panel or switch to a sibling award-detail panel. Awake caches the child transforms by
 * path and then wires the click handlers, so those children must exist before Listener runs.
 */
using UnityEngine;
/// <summary>
/// 兑换领取奖励
/// </summary>
public class UIADFView : MonoBehaviour 
{
    private Transform m_tranform;
    private Transform m_cancel;
    private Transform m_adAward;
    private Transform m_ad;
    private Transform m_adTarget;
    private Transform m_details;
    private Transform m_oneKeyUpload;
    private Transform m_adCode;
    private Transform m_ensure;

    void Awake()
    {
        m_tranform = transform;
        m_cancel = m_tranform.Find("Cancel");
        m_ensure = m_tranform.Find("ensure");
        m_adAward = m_tranform.Find("ADaward");
        m_ad = m_tranform.Find("AD");
        m_adTarget = m_tranform.Find("ADTarget");
        m_details = m_tranform.Find("ADaward/details");
        m_adCode = m_ad.Find("ADcode");
        m_oneKeyUpload = m_ad.Find("one-clickUpload");
        Listener();
    }

    private void Listener()
    {
        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_ensure.gameObject).onClick = OnEnsure;
        UIEventListener.Get(m_details.gameObject).onClick = OnDetail;
    }

    private void OnDetail(GameObject button)
    {
        // Activates the sibling named AwardDetail under the same parent, then hides this panel.
        m_tranform.parent.Find("AwardDetail").gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnCancel(GameObject button)
    {
        gameObject.SetActive(false);
    }

    private void OnEnsure(GameObject button)
    {
        UIInput code = m_adTarget.Find("ADcode").GetComponent<UIInput>();
        // An empty input shows defaultText, so this comparison keeps the placeholder from being
        // sent as a code.
        if (code.value !=null && code.value!=code.defaultText)
        {
            MonoSingleton<NetMgr>.Instance().RequestExchangeADCode(code.value);
        }
    }
}
