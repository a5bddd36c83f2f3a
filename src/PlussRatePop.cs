/*
 * Confirmation pop for a gun-rate change: LoadUIBarrel stores the player and the direction, Sure
 * sets GunMgr's read flag, closes the panel and then applies the stored change, and Cancel only
 * closes.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 高倍炮提示框 (SETFIREPANEL): 金币低于房间最低金币时, 炮台倍率第一次调到十万及以上之前弹出;
/// 确认后不再提示 (GunMgr.isReadUpFire) 并完成这次调整, 取消则倍率不变
/// </summary>
public class PlussRatePop : MonoBehaviour
{
    private Player m_player;
    private bool m_isPluss;

    void Awake()
    {
        Utils.OnClick(transform.Find("Frame/Sure"), OnSure);
        Utils.OnClick(transform.Find("Frame/Cancel"), OnCancel);
    }

    /// <summary>
    /// 打开提示框
    /// </summary>
    /// <param name="p">调整倍率的玩家</param>
    /// <param name="isPluss">加倍率(true)或减倍率(false)</param>
    public void LoadUIBarrel(Player p, bool isPluss)
    {
        // LoadUIBarrel has to run before the buttons are used, since OnSure reads these fields.
        m_player = p;
        m_isPluss = isPluss;
    }

    void OnSure(GameObject go)
    {
        GunMgr gunMgr = MonoSingletonDes<GunMgr>.Instance();
        // Setting the flag before the rate call means that, per the summary, neither this call nor
        // later ones bring the prompt up again.
        gunMgr.isReadUpFire = true;
        Close();
        if (m_isPluss)
        {
            gunMgr.PlussGunRate(m_player);
        }
        else
        {
            gunMgr.ReduceGunRate(m_player);
        }
    }

    void OnCancel(GameObject go)
    {
        Close();
    }

    void Close()
    {
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.SETFIREPANEL);
    }
}
