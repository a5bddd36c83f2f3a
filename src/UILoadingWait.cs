/*
 * Wait spinner with a timeout. On each enable, the spinner child is hidden and then shown after
 * one second. After five more seconds, a two-button reconnect-failed popup appears and the object
 * deactivates itself. The popup's callback logs out through SDKManager, and disabling the object
 * earlier stops the timeout.
 */
using UnityEngine;
using System.Collections;
using FrameWork;

/// <summary>
/// 等待旋转图标
/// 最多等待6秒
/// </summary>
public class UILoadingWait : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_circle;

    private void Awake()
    {
        m_transform = this.transform;
        m_circle = m_transform.Find("rotate");
    }

    private void OnEnable()
    {
        m_circle.gameObject.SetActive(false);
        this.StartCoroutine("Close");
    }

    private void OnDisable()
    {
        this.StopCoroutine("Close");
    }

    private void FixedUpdate()
    {
        if (m_transform.gameObject.activeSelf)
        {
            // Turns 6 degrees clockwise per physics step, about 300 degrees a second at a 0.02 s
            // fixed step.
            m_circle.Rotate(0f, 0f, -6f);
        }

    }

    IEnumerator Close()
    {
        StopCoroutine("Close");
        yield return new WaitForSeconds(1f);
        m_circle.gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        PopObj pop = new PopObj();
        pop.Type = PopType.Button2PopView;
        pop.TextKey = GameStatus.GameStatus_ReconnectFailed.ToString();
        pop.CallBack = (obj) =>
        {
            SDKManager.Instance().Logout();
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        // Deactivating triggers OnDisable, which stops this coroutine.
        m_transform.gameObject.SetActive(false);
    }
}
