/*
 * Announces a received item in a popup: InitMsg fills the text and icon from the item's template,
 * or destroys the popup when the item or template is null, and OnFinished shrinks the frame to
 * zero after a two-second delay, then destroys it.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 获奖弹窗
/// </summary>
public class UIReceiveAwardPop : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_frame;
    private UILabel m_tipMsg;
    private UISprite m_icon;

    void Awake()
    {
        m_transform = transform;
        m_frame = m_transform.Find("Frame");
        m_tipMsg = m_frame.Find("text").GetComponent<UILabel>();
        m_icon = m_frame.Find("icon").GetComponent<UISprite>();
    }

    public void InitMsg(Item item)
    {
        if (item == null)
        {
            CloseEnd();
            return;
        }
        ItemTemplate tempate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId];
        if (tempate == null)
        {
            CloseEnd();
            return;
        }
        m_tipMsg.text = string.Format(Localization.Get("ReciveAward"), item.Num, tempate.Name);
        m_icon.spriteName = tempate.Icon;
    }

    private void CloseEnd()
    {
        DestroyObject(gameObject);
    }
	
	public void OnFinished()
    {
        // iTween calls CloseEnd by name on this object when the tween completes, so renaming it
        // stops the popup from closing.
        iTween.ScaleTo(m_frame.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 2.0f, "oncomplete", "CloseEnd", "oncompletetarget", gameObject));
    }
}
