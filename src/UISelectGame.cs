/*
 * Shows the select-games button only when VersionSwitch.OpenExtraGame is on; a click creates the
 * UISELECTGAMES UI.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 选择游戏
/// </summary>
public class UISeletGame : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(Singleton<VersionSwitch>.Instance().OpenExtraGame);
        Utils.OnClick(transform, (GameObject g) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISELECTGAMES);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
