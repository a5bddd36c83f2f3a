/*
 * Schedules lobby pop-ups and guide steps through UIActionBase.AddAction, mostly for a five-bill
 * activity. The value of fiveBillInfo.progress picks the step: 0 shows nothing, 1 the FIVEYUANBILL
 * UI and 2 the GETPHONEBILL UI. Awake registers two message handlers that move progress to 2 after
 * a purchase and back to 0 after the award is taken. The guide steps point at TransformTarget and
 * are queued only while that target is active in the hierarchy. SceneToUiPos converts scene
 * positions to positions for the UI camera.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using System.Collections.Generic;

public class UIPopSeriesMgr : MonoSingleton<UIPopSeriesMgr>
{
    private Transform m_tfTarget;

    public Transform TransformTarget
    {
        get { return m_tfTarget; }
        set { m_tfTarget = value; }
    }

    private bool m_isCheckGMType = true;   // 标记是否要判断进场方法
    public bool IsCheckGMType
    {
        get { return m_isCheckGMType; }
        set { m_isCheckGMType = value; }
    }

    // 玩家进场和离场
    public void ProcessEnterFishRoom(bool bEnter)
    {
        if (bEnter)
        {
        }
    }

    void Awake()
    {
        // Registration happens in Awake, so progress updates arrive only once this singleton's
        // object exists.
        Utils.Register(UIGameMsgType.UINotify_BuyFiveYuanBillSucc, this, OnBuyFiveBillSuccess);
        Utils.Register(UIGameMsgType.UINotify_hideFiveYuan, this, OnGetFiveBillAward);
    }

    public void ProcessFiveBillPop()
    {
        GetFiveBillInfo getFiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();

        if (getFiveBillInfo == null)
        {
            return;
        }

        if (getFiveBillInfo.result != 0)
        {
            return;
        }

        if (getFiveBillInfo.fiveBillInfo.progress == 0)
        {
            return;
        }

        // Progress values other than 0, 1 and 2 fall through, and nothing is queued.
        if (getFiveBillInfo.fiveBillInfo.progress == 1)
        {
            // The closure captures getFiveBillInfo, so the UI receives that object's fiveBillInfo
            // as it is when the action runs, including any later progress change made by the
            // handlers below.
            UIActionBase.AddAction(() =>
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FIVEYUANBILL);
                obj.GetComponent<UIFiveYuanBill>().initView(getFiveBillInfo.fiveBillInfo);
            });
        }
        else if (getFiveBillInfo.fiveBillInfo.progress == 2)
        {
            UIActionBase.AddAction(() =>
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETPHONEBILL);
                obj.GetComponent<UIGetPhoneBill>().initView(0);
            });
        }
    }

    public void ProcessFiveBillGuide()
    {
        GetFiveBillInfo getFiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();

        if (getFiveBillInfo == null)
        {
            return;
        }

        if (getFiveBillInfo.result != 0)
        {
            return;
        }

        if (getFiveBillInfo.fiveBillInfo.progress == 0)
        {
            return;
        }

        // The lambda reads the m_tfTarget field when it runs, not when it is queued, so the guide
        // layer receives whatever target is set at that time.
        if (m_tfTarget && m_tfTarget.gameObject && m_tfTarget.gameObject.activeInHierarchy)
        {
            UIActionBase.AddAction(() =>
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUIDELAYER);
                obj.GetComponent<UIGuideLayer>().InitView(m_tfTarget, UIGuideLayer.GuideStep.FiveBill);

            });
        }
    }

    //下一模块加上五元话费返利的引导
    public void ProcessFiveBillGuideLast()
    {
        StartCoroutine(DelayFiveBillGuide());
    }

    /// <summary>
    /// Repeats ProcessFiveBillGuide's checks after one second, fetching the info from
    /// ActivityGiftMgr again after the wait.
    /// </summary>
    IEnumerator DelayFiveBillGuide()
    {
        yield return new WaitForSeconds(1.0f);

        GetFiveBillInfo getFiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();

        if (getFiveBillInfo == null || getFiveBillInfo.result != 0 || getFiveBillInfo.fiveBillInfo.progress == 0)
        {
        }
        else
        {
            if (m_tfTarget && m_tfTarget.gameObject && m_tfTarget.gameObject.activeInHierarchy)
            {
                UIActionBase.AddAction(() =>
                {
                    GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUIDELAYER);
                    obj.GetComponent<UIGuideLayer>().InitView(m_tfTarget, UIGuideLayer.GuideStep.FiveBill);
                });
            }
        }
    }

    public void ProcessSmallGiftPop()
    {
        SmallGiftMessage smallGift = Singleton<ActivityGiftMgr>.Instance().SmallGiftMessage;

        // A result of -1 or isOverTody set suppresses the small gift pop.
        if (smallGift.result == -1 || smallGift.isOverTody)
        {
            return;
        }

        UIActionBase.AddAction(() =>
        {
            GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISMALLGIFT);
            obj.GetComponent<UISmallGift>().InitView();
        });
    }

    private void ProcessPopAfterQuitFishRoom()
    {
    }

    IEnumerator PopAfterQuitFishRoom()
    {
        yield return new WaitForSeconds(1.0f);

        // After a one-second wait, calls ClearAction and then queues the five-bill pop, the small
        // gift and the five-bill guide in that order.
        UIActionBase.ClearAction();
        ProcessFiveBillPop();

        //活动礼包：小礼包
        UIActionBase.AddAction(() =>
        {
            // Unlike ProcessSmallGiftPop, this queues the small gift without checking
            // SmallGiftMessage.
            GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISMALLGIFT);
            obj.GetComponent<UISmallGift>().InitView();
        });

        ProcessFiveBillGuide();
    }

    //WorldPoint(Camera.MainCamera) -> Screenpoint -> (z = 0) -> WorldPoint(UICamera)
    public Vector3 SceneToUiPos(Vector3 scenePositon)
    {
        Vector3 ret;
        // The point goes through Camera.main to screen pixels, its depth is forced to 0, and
        // UICamera.currentCamera maps it back to world space at zero distance from that camera.
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(scenePositon);
        screenPosition.z = 0.0f;
        ret = UICamera.currentCamera.ScreenToWorldPoint(screenPosition);

        return ret;
    }

    public void PorcessWhenBankrupt()
    {
    }

    public void OnBuyFiveBillSuccess(object obj)
    {
        GetFiveBillInfo getFiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();
        if (getFiveBillInfo != null && getFiveBillInfo.fiveBillInfo != null)
        {
            // Only the cached info changes, and nothing happens when the info or its fiveBillInfo
            // is missing.
            getFiveBillInfo.fiveBillInfo.progress = 2;
        }
    }

    public void OnGetFiveBillAward(object obj)
    {
        GetFiveBillInfo getFiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();
        if (getFiveBillInfo != null && getFiveBillInfo.fiveBillInfo != null)
        {
            getFiveBillInfo.fiveBillInfo.progress = 0;
        }
    }

}
