/*
 * Hides its tween object when the tween finishes and hands control back to the hall mail button.
 * Disabling shows the tween object again for the next time.
 */
using UnityEngine;
using static Utils;

public class UIMailEnter : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labNewMail;
    [SerializeField]
    private TweenTransform m_ttMail;
    private UIMailButtonFromHall m_mailButtonFromHall;

    private void Start()
    {
        m_mailButtonFromHall = FindObjectOfType<UIMailButtonFromHall>();
    }

    private void Awake()
    {
        m_ttMail.AddOnFinished(Enable1);
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Relies on Start having found a UIMailButtonFromHall before the tween ends.
    /// </summary>
    private void Enable1()
    {
        m_ttMail.SetActive(false);
        m_mailButtonFromHall.EnableButton();
    }

    private void OnDisable()
    {
        m_ttMail.SetActive(true);
    }
}
