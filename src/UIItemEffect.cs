/*
 * Shows an item icon with a cooldown fill that shrinks from full to empty over the item's
 * configured cooldown, then destroys itself. InitEffect must be called first to set the icon and
 * duration.
 */
using UnityEngine;

public class UIItemEffect : MonoBehaviour
{

	private Transform m_transform;
	
	private UISprite m_cdPic;
	private UISprite m_icon;

	private int m_cdTime;
	private float m_time;
	private int m_comfigCD;
	private float m_clock;
	// Use this for initialization
	void Awake ()
	{
		m_transform = transform;
		m_cdPic = m_transform.Find ("cd").GetComponent<UISprite> ();
		m_icon = m_transform.Find ("Icon").GetComponent<UISprite> ();

	}

	public void InitEffect(int templateId)
	{
		var mItemTemplate = FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic [templateId];
		if (mItemTemplate == null)
			return;

		m_comfigCD = mItemTemplate.ItemCD;
		m_cdTime = m_comfigCD;
		m_time = m_comfigCD;

		m_icon.spriteName = mItemTemplate.Icon;
		m_cdPic.fillAmount = 1;

	}

	void CutDown ()
	{
		if (m_cdTime <= 0)
		{
			DestroyObject(gameObject);
		}
		m_clock += Time.deltaTime;
		m_time -= Time.deltaTime;
		// The fill is the remaining fraction. With a 10-second cooldown, 4 seconds elapsed gives
		// 6/10 = 0.6. A separate whole-second counter decides when to destroy the object.
		var t = m_time / m_comfigCD;
		m_cdPic.fillAmount = t;

		if (m_clock >= 1)
		{
			m_cdTime--;

			m_clock = 0;
		}
	}

	void FixedUpdate ()
	{
		CutDown ();
	}
}
