/*
 * Shows a one-off localized tip that scales in when enabled, waits, then shrinks away and destroys
 * its own object.
 */
using UnityEngine;
/// <summary>
/// 弹出完成结果
/// </summary>
public class UIFinishMissionPop : MonoBehaviour
{
	private Transform m_transform;
	/// <summary>
	/// 提示内容
	/// </summary>
	private UILabel m_tipMsg;
	private TweenScale m_tweenScale;

	private void Awake()
	{
		m_transform = transform;
		m_tipMsg = m_transform.Find ("Tipstring").GetComponent<UILabel> ();
		m_tweenScale = m_transform.Find ("Tipstring").GetComponent<TweenScale> ();
		m_tweenScale.AddOnFinished (OnFinished);
	}

	/// <summary>
	/// With args, the localized text is used as a format string, so its {0}-style placeholders are
	/// filled from args.
	/// </summary>
	public void InitMsg(string key, object[] args=null)
	{
		if (args == null)
		{
			
			m_tipMsg.text = Localization.Get(key);
		}
		else
		{
			m_tipMsg.text = string.Format(Localization.Get(key), args);
		}
	}

	private void OnEnable()
    {
       
	    m_tweenScale.ResetToBeginning();
	    m_tweenScale.PlayForward();
	}

    /// <summary>
    /// 动画完成结束出现动画
    /// </summary>
    public void OnFinished()
    {
        // After a 2 second delay the label shrinks to zero over 0.5 seconds, then iTween calls
        // CloseEnd on this object by name.
        iTween.ScaleTo(m_tipMsg.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay",2.0f,"oncomplete", "CloseEnd", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    ///  弹出关闭
    /// </summary>
    void CloseEnd()
    {
        // Destroys the whole pop, so each pop is used once.
        DestroyObject(gameObject);
    }
}
