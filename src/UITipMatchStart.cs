/*
 * Shows a popup announcing that a room has opened. InitMsg stores the room id and fills in the
 * message; Ensure and Cancel both only hide the popup.
 */
using UnityEngine;

[AddComponentMenu("AwardRoom/UITipMatchStart")]
public class UITipMatchStart : UIPopView
{
    private Transform m_transform;

    private Transform m_content;

    public Transform m_reStarGame;

    private int m_roomID;

    private void Awake()
    {
        this.m_transform = base.transform;
        Transform ensureButton = this.m_transform.Find("bg/Ensure");
        UIEventListener.Get(ensureButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnYes);
        Transform cancelButton = this.m_transform.Find("bg/Cancel");
        UIEventListener.Get(cancelButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClose);
        this.m_content = this.m_transform.Find("bg/TipMsg");
    }

    private void Start()
    {
    }

    public void InitMsg(int roomId, string RoomName)
    {
        this.m_roomID = roomId;
        // The localized TEXT_ROOM_OPEN string serves as a format template, with the room name as
        // its only argument.
        this.m_content.GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_ROOM_OPEN"), RoomName);
    }

    private void OnYes(GameObject obj)
    {
        this.m_transform.gameObject.SetActive(false);
    }

    private void OnClose(GameObject button)
    {
        this.m_transform.gameObject.SetActive(false);
    }
}
