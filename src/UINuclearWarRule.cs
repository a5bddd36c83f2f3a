/*
 * Rule popup whose close button deactivates the popup's own object.
 */
using UnityEngine;

public class UINuclearWarRule : UIPopView {


    public Transform m_tfClose;

	// Use this for initialization
	void Awake () {
        Utils.OnClick(m_tfClose, go=> {
            gameObject.SetActive(false);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}
	
}
