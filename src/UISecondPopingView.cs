/*
 * Fills a popup's title and message from localization keys. Once OnFinished is called, it scales
 * the Frame child away and destroys the popup. Awake must run before InitMsg, because it resolves
 * the Frame, Title and TipMsg children by path.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game/UISecondPopingView")]
public class UISecondPopingView : MonoBehaviour
{
	private Transform m_transform;
	private Transform m_frame;
	private UILabel m_title;
	private UILabel m_tipMsg;

	void Awake ()
	{
		m_transform = transform;
		m_frame = m_transform.Find ("Frame");
		m_title = m_frame.Find ("Title").GetComponent<UILabel> ();
		m_tipMsg = m_frame.Find ("TipMsg").GetComponent<UILabel> ();
	}

	public void InitMsg (string titleKey, string msgKey)
	{
		m_title.text = Localization.Get (titleKey);
		m_tipMsg.text = Localization.Get (msgKey);
	}

	public void OnFinished ()
	{
		// First tween: after a 2 s delay it flattens the frame vertically to scale (1,0,1) over
		// 0.5 s.
		Hashtable args = iTween.Hash (
			                 "scale",
			                 new Vector3 (1f, 0f, 1f),
			                 "time",
			                 0.5f,
			                 "delay",
			                 2f,
			                 "oncomplete",
			                 "CloseOnEnd",
			                 "oncompletetarget",
			                 gameObject
		                 );

		iTween.ScaleTo (m_frame.gameObject, args);

		// Second tween starts at 2.3 s and shrinks the frame to (0,0,1) over 0.2 s; both tweens
		// name CloseOnEnd on this object as their completion handler.
		Hashtable argss = iTween.Hash (
			                  "scale",
			                  new Vector3 (0f, 0f, 1f),
			                  "time",
			                  0.2f,
			                  "delay",
			                  2.3f,
			                  "oncomplete",
			                  "CloseOnEnd",
			                  "oncompletetarget",
			                  gameObject
		                  );
		iTween.ScaleTo (m_frame.gameObject, argss);
	}

	void CloseOnEnd ()
	{
		DestroyObject (gameObject);
	}
}
