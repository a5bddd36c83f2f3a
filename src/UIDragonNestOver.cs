/*
 * Shows a brief notice that a dragon's armor was destroyed or that the last hit landed. InitView
 * turns on the matching marker and, when a template is given, fills in the icon and text. Four
 * seconds later it sends the switch notification that closes the notice.
 */
using UnityEngine;

/// <summary>
/// 龙窝：龙甲被摧毁 / 最后一击的提示
/// </summary>
public class UIDragonNestOver : UIPopView
{
    private UISprite m_spDragon;
    private UILabel m_labDes;
    private Transform m_tfDestroyArmor;
    private Transform m_tfLastAttack;

    void Awake()
    {
        m_bShowMask = false;
        m_spDragon = transform.Find("Dragon").GetComponent<UISprite>();
        m_labDes = transform.Find("Des").GetComponent<UILabel>();
        m_tfDestroyArmor = transform.Find("DestroyArmor");
        m_tfLastAttack = transform.Find("LastAttack");
    }

    public void InitView(DragonBombTemplate dragon, DragonProgress progress)
    {
        Utils.SetActive(m_tfDestroyArmor, progress == DragonProgress.DestroyArmor);
        Utils.SetActive(m_tfLastAttack, progress == DragonProgress.LastAttack);
        if (dragon != null)
        {
            m_spDragon.spriteName = dragon.Icon;
            m_labDes.text = dragon.DragonDes;
        }
        // Cancelling first means a repeated InitView restarts the four-second countdown instead of
        // closing early on an older timer.
        CancelInvoke("OnClose");
        Invoke("OnClose", 4f);
    }

    private void OnClose()
    {
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_DragonNestOver, null);
    }
}
