/*
 * Drives one clickable interaction entry shown for another player: Set fills the icon, lock tint
 * and VIP tip from a template, and a click sends the stored template id to the target player's
 * chair. The server reply arrives later in a callback. Result -3 shows a limit pop and queues
 * either the daily super gift or the recharge guide. The dashboard UI is destroyed right after the
 * request is sent, before any reply arrives.
 */
using UnityEngine;
using FrameWork;
using System;

public class InteractiveItem : MonoBehaviour
{
	[SerializeField]
	private UISprite m_spIcon;
    [SerializeField]
    private UILabel m_labVipTip;
    [SerializeField]
    private UISprite m_spMask;
    [SerializeField]
    private UISprite m_spGuang;

    public int templateId { get; set; }
    public FrameWork.Player target { get; set; }

    private static Action<SimpleJson.JsonObject> bks;
    private static Action bkt;
    private static Action bku;

    private void Start()
    {
        // Clicking the item's own transform sends it, so Set must have run first, because SendItem
        // reads target and templateId.
        Utils.OnClick(transform, SendItem);
    }

    public void Set(string iconName, bool isLock, int _templateId, FrameWork.Player _target)
    {
		m_spIcon.spriteName = iconName;
        templateId = _templateId;
        target = _target;

        // A locked entry disables its icon's collider and shows the template's vipLevel. For
        // example, a level of 3 gives "VIP3" followed by the localized suffix.
        if (isLock)
        {
            m_labVipTip.text = "VIP" + TemplateMgr<InteractiveItemTemplateMgr, InteractiveItemTemplate>.Dic[_templateId].vipLevel + Localization.Get("TEXT_NUCLEARWAR_UPDATEGUN_LABEL_1");
            m_spIcon.color = new Color(26/255f,52/255f,75/255f);
            m_spIcon.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            Utils.SetActive(m_labVipTip, false);
            m_spIcon.color = new Color(1, 1, 1);
            m_spIcon.GetComponent<BoxCollider>().enabled = true; 
        }
    }

    public void SendItem(object obj = null)
    {
        int chairId = target.ChairId;
        MonoSingleton<NetMgr>.Instance().SendInteraction(chairId, templateId, response =>
        {
            int result = Utils.GetInt(response, "result", -1);
            switch (result)
            {
                case 0:
                    break;
                case -3:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("ADMISSION_LIMIT");
                    UIActionBase.ClearAction();
                    // The daily super gift is queued only when it is not bought out and a current
                    // gift info exists and is open; otherwise the recharge guide is queued.
                    if (!Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed() && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo != null && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen)
                    {
                        UIActionBase.AddAction(() =>
                        {
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_DailySuperGift, 0);
                        });
                    }
                    else
                    {
                        UIActionBase.AddAction(() =>
                        {
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Show_Recharge_Guide, true);
                        });
                    }
                    break;
                default:
                    Debug.LogError("send interactive failed from serve!,result=" + result);
                    break;
            }
        });
        // Runs immediately after the request is queued, not inside the reply callback.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIOTHERPLAYERDASHBOARD);
    }
}
