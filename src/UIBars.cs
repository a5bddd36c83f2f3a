/*
 * Slides the in-room side bar out and back with a TweenPosition, toggled by the push button and
 * retracted automatically five seconds after it opens. The static m_isPop records the open state.
 * PopLeftBar notifications tell other UI when the bar opens or closes. OnEnable resets the bar to
 * its closed position every time.
 */
using System.Collections;
using FrameWork;
using UnityEngine;

public class UIBars : MonoBehaviour
{
	
	public static bool m_isPop = false;
	
	Transform m_backButton;
	Transform m_pushButton;
	TweenPosition m_panelTween;
	Player player = Singleton<GameMgr>.Instance().Self;
	
	// Use this for initialization
	void Awake()
	{
		m_backButton = transform.transform.Find("BarPanel/Grid/Back");
		m_pushButton = transform.Find("BarPanel/PushButton");
		m_panelTween = transform.Find("BarPanel").GetComponent<TweenPosition>();
		m_isPop = false;
		EventListen();
	}
	
	void OnEnable()
	{
		InitBar();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	void InitBar()
	{
		m_panelTween.transform.localPosition = m_panelTween.from;
		m_pushButton.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
		m_isPop = false;
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PopLeftBar,false);
	}
	void EventListen()
	{
		Utils.OnClick(m_pushButton, OnPush, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_backButton, OnCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	void OnCancel(GameObject button)
	{
		OnPush(null);
		Singleton<GameMgr>.Instance().InstantiateQuitRoomUI();
	}
	
	void OnPush(GameObject pop)
	{
		// In the Cptest build the push button, and the toggle inside OnCancel, do nothing.
		if (Define.VERSION_TYPE == VersionType.Cptest)
		{
			
			return;
		}
		// The coroutines are started by name so that these name-based stops can cancel a running
		// animation before the opposite one starts.
		StopCoroutine("PopAnim");
		StopCoroutine("PushAnim");
		if (m_isPop)
		{
			StartCoroutine("PushAnim");
		}
		else
		{
			StartCoroutine("PopAnim");
		}
		m_isPop = !m_isPop;
	}
	
	IEnumerator PopAnim()
	{
		// The back button's collider stays off while the tween moves, so it cannot be clicked
		// mid-slide.
		m_backButton.GetComponent<BoxCollider>().enabled = false;
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PopLeftBar,true);
		m_panelTween.enabled = true;
		m_panelTween.PlayForward();
		yield return new WaitForSeconds(0.6f);
		m_pushButton.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
		m_backButton.GetComponent<BoxCollider>().enabled = true;
		// Example: the bar is fully open at 0.6 s and, with no further click, starts closing at
		// 5.6 s.
		yield return new WaitForSeconds(5f);
		m_isPop = false;
		StopCoroutine("PushAnim");
		StartCoroutine("PushAnim");
	}
	
	IEnumerator PushAnim()
	{
		m_backButton.GetComponent<BoxCollider>().enabled = false;
		m_panelTween.enabled = true;
		m_panelTween.PlayReverse();
		yield return new WaitForSeconds(0.6f);
		m_pushButton.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PopLeftBar,false);
		m_backButton.GetComponent<BoxCollider>().enabled = true;
	}
}
