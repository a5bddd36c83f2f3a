/*
 * Shows itself only when the WorldChat switch is on, asks a grid to refresh, and opens the world
 * chat UI on click.
 */
using UnityEngine;

public class UIWorldChatButton : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        gameObject.SetActive(Singleton<VersionSwitch>.Instance().WorldChat);
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Grid, 1);
        Utils.OnClick(transform, (GameObject g) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIWORLDCHAT);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}
	
}
