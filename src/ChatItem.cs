/*
 * Shows one public chat entry by keeping the item and writing its info text into this object's
 * UILabel.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour {
    private UILabel _lbChatInfo;

    public SinglePublicChat data;
	
	void Awake () {
        _lbChatInfo = transform.GetComponent<UILabel>();
	}
	
    public void setData(SinglePublicChat item)
    {
        data = item;
        _lbChatInfo.text = item.info;
    }
}
