/*
 * Plays a short intro that announces a ranking group, then hands over to the ranking screen and
 * removes itself. SetLastInfo grows the name label and effect from 0.3 to full scale over 0.5
 * seconds and schedules End. End hides the backdrop, opens the ranking UI with the same name and
 * starts the label's own tweens. When the scale tween finishes, this object is destroyed.
 */
using UnityEngine;
/// <summary>
/// 排行榜连对本周排行的脚本
/// </summary>
public class RankingList : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_title;
    private Transform m_bg;
    private Transform m_ee;
    private UILabel m_nameLabel;
    private Transform m_light;
    private string m_lastName;
    private TweenPosition m_tp;
    private TweenScale m_ts;
    private int m_loopCount;
    /// <summary>
    /// SetLastInfo relies on the fields found here, so it must run after Awake.
    /// </summary>
    void Awake()
    {
        m_transform = transform;
        m_bg = m_transform.Find("BG");
        m_title = m_transform.Find("Title");
        m_light = m_transform.Find("EE/Light");
        m_ee = m_transform.Find("EE");
        m_nameLabel = m_transform.Find("Label").GetComponent<UILabel>();
        m_tp = m_nameLabel.GetComponent<TweenPosition>();
        m_ts = m_nameLabel.GetComponent<TweenScale>();
        m_ts.AddOnFinished(OnFinish);
    }

    /// <summary>
    /// Cancels any End call still pending before destroying the whole object.
    /// </summary>
    void OnFinish()
    {
        CancelInvoke("End");
        DestroyObject(gameObject);
    }

    public void SetLastInfo(string name ,string id)
    {
        m_nameLabel.transform.localScale = Vector3.one * 0.3f;
        m_ee.localScale = Vector3.one * 0.3f;
        iTween.ScaleTo(m_nameLabel.gameObject, Vector3.one, 0.5f);
        iTween.ScaleTo(m_ee.gameObject, Vector3.one, 0.5f);
        m_nameLabel.text = name + id;
        m_lastName = name + id;
        m_loopCount = 0;
       
        Invoke("End", 0.5f);
    }

    void End()
    {
        m_ee.gameObject.SetActive(false);
        m_title.gameObject.SetActive(false);
        m_bg.gameObject.SetActive(false);
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RANKING).GetComponent<Ranking>().SetRankingName(m_lastName);
        m_tp.PlayForward();
        m_ts.PlayForward();
    }

}
