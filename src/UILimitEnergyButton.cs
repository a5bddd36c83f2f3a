/*
 * Opens the limit-energy view on click, and on each enable asks NuclearWarMgr for limit-energy
 * data.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 限时充能按钮脚本
/// </summary>
public class UILimitEnergyButton : MonoBehaviour
{
    private void Awake()
    {
        Utils.OnClick(transform, (GameObject go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_LimitEnergy, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    private void OnEnable()
    {
        Singleton<NuclearWarMgr>.Instance().GetLimitEnergyMes((bool isSucce, LimitEnergyMessage _limitEnergyMesage) =>
        {
            // Hides the button and asks the grid to refresh only when the request fails and
            // OpenLimitEnergy is off. A success leaves visibility as it is.
            if (isSucce == false && !Singleton<NuclearWarMgr>.Instance().OpenLimitEnergy)
            {
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
            }
        }, 0);
    }
}
