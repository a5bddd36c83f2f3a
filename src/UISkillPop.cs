/*
 * Shows an equipment skill's icon, name and description in a popup placed near the mouse pointer.
 */
using UnityEngine;

public class UISkillPop : MonoBehaviour
{
    private UIPart self;

	private UISprite m_icon;

	private UILabel m_name;

	private UILabel m_des;

	private UISprite m_bg;
	int m_offset = 50;

	void Awake ()
	{
        self = this.GetComponent<UIPart> ();
		m_icon = self.Get<UISprite> ((int)Type.Icon);
		m_name = self.Get<UILabel> ((int)Type.Name);
		m_des = self.Get<UILabel> ((int)Type.Des);
		m_bg = self.Get<UISprite> ((int)Type.BG);
	}

	public void Set (Equipment eq)
	{
		m_icon.spriteName = eq.SKill.skillIcon;
		Utils.ResizeSprit (m_icon, 60, 60);
		m_name.text = eq.SKill.name;
		m_des.text = eq.SKill.skillDesc;
		GetPos (Input.mousePosition);
	}

	private void GetPos (Vector3 input)
	{
		// Puts the popup right of the pointer by half the background width plus 50. If x passes
		// the screen width minus twice the background width, it flips to the left. y is kept at
		// least half the background height.
		var x = input.x + m_bg.width / 2 + m_offset;
		var y = input.y - m_bg.height / 2 + m_offset;
		if(x > FrameWork.Define.SCREEN_WIDTH - m_bg.width * 2){
			x = input.x - m_bg.width / 2 - m_offset;
		}
		if (y <= m_bg.height / 2) {
			y = m_bg.height / 2;
		}
		transform.position = UICamera.mainCamera.ScreenToWorldPoint (new Vector3(x, y, 0));
	}

	enum Type
	{
		Icon,
		Name,
		Des,
		BG
	}
}
