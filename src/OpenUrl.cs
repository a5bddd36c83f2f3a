/*
 * Handles a click on a label: the link under the last touch position, if there is one, is
 * forwarded as an open-URL notification.
 */
using FrameWork;
using UnityEngine;

public class OpenUrl : MonoBehaviour {
	
	void OnClick () {        
        UILabel lb = GetComponent<UILabel>();
        if (lb != null)
        {
            string url = lb.GetUrlAtPosition(UICamera.lastWorldPosition);

            if (!string.IsNullOrEmpty(url))
            {
                Utils.Notify(UIGameMsgType.UINotify_Open_Url, url);
            }
        }
    }
}
