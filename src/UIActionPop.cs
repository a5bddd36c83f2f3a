/*
 * Shows chat bubbles per seat. Each chairId gets its own ChatBox clone, created on the seat's
 * first message and reused for its later messages.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActionPop : MonoBehaviour
{
    Transform m_tfChatBox;
    Dictionary<int,UIChatBox> m_listChatBox = new Dictionary<int,UIChatBox>();

	void Awake ()
	{
	    m_tfChatBox = transform.Find("GO/ChatBox");
	}
    public void Init(int chairId, string message)
    {
        if (!m_listChatBox.ContainsKey(chairId))
        {
            m_listChatBox.Add(chairId, ((Transform)Instantiate(m_tfChatBox)).GetComponent<UIChatBox>());
            m_listChatBox[chairId].transform.parent = transform;
            m_listChatBox[chairId].transform.localScale = Vector3.one;
        }
        m_listChatBox[chairId].InitView(chairId,message);
    }
	
}
