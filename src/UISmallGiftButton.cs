/*
 * Shows or hides a gift button and picks one of two icons and labels from gift data held by
 * ActivityGiftMgr. On enable it reads the cached SmallGiftMessage. After a purchase-result
 * notification it requests the gift info again and applies that response. Clicking opens the
 * small-gift UI and initialises its view.
 */
using SimpleJson;
using UnityEngine;

public class UISmallGiftButton : MonoBehaviour
{
    #region 引用实例

    public UILabel m_lbButtonName = null;

    public Transform m_oneIcon = null;

    public Transform m_threeIcon = null;

    #endregion

    #region 生命周期

    private void Awake()
    {
        Utils.OnClick(transform, OnButtonClicked, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_BuySmallGiftResult, this, OnBuySmallGiftResult);
        // References left empty in the inspector are looked up by child name, and these lookups
        // assume the children exist.
        if (!m_oneIcon)
        {
            m_oneIcon = transform.Find("btn_one");
        }
        if (!m_threeIcon)
        {
            m_threeIcon = transform.Find("btn_three");
        }
        if (!m_lbButtonName)
        {
            m_lbButtonName = transform.Find("lb_name").GetComponent<UILabel>();
        }
    }

    private void OnEnable()
    {
        init();
    }

    #endregion

    #region 控件响应

    private void OnButtonClicked(object obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISMALLGIFT).GetComponent<UISmallGift>().InitView();
    }

    #endregion

    #region 内部方法

    /// <summary>
    /// Hides the button when there is no cached message, no gift map or a nonzero result. Otherwise
    /// a map containing key 2003 shows the one icon, and any other map shows the three icon.
    /// </summary>
    private void init()
    {
        if (Singleton<ActivityGiftMgr>.Instance().SmallGiftMessage == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        SmallGiftMessage informationMsg = Singleton<ActivityGiftMgr>.Instance().SmallGiftMessage;

        if (informationMsg.giftInfos == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (informationMsg.result == 0)
        {
            if (informationMsg.giftInfos.ContainsKey(2003))
            {
                m_oneIcon.gameObject.SetActive(true);
                m_threeIcon.gameObject.SetActive(false);
                m_lbButtonName.text = "1元礼包";
            }
            else
            {
                m_oneIcon.gameObject.SetActive(false);
                m_threeIcon.gameObject.SetActive(true);
                m_lbButtonName.text = "3元礼包";
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    //刷新界面
    private void FreshUI()
    {
        // A result of 0 with data picks the icon by whether entry "2003" is non-empty. A result of
        // -1, which is also the default when "result" is missing, hides the button. Any other
        // result leaves the view as it was.
        Singleton<ActivityGiftMgr>.Instance().requestGetSmallGiftInfo((jo) =>
        {
            int result = Utils.GetInt(jo, "result", -1);
            if (result == 0)
            {
                JsonObject data = Utils.GetJson(jo, "data");

                if (data != null)
                {
                    JsonObject gift1Info = Utils.GetJson(data, "2003");
                    JsonObject gift3Info = Utils.GetJson(data, "2004");

                    if (gift1Info.Count > 0)
                    {
                        m_oneIcon.gameObject.SetActive(true);
                        m_threeIcon.gameObject.SetActive(false);
                        m_lbButtonName.text = "1元礼包";
                    }
                    else
                    {
                        m_oneIcon.gameObject.SetActive(false);
                        m_threeIcon.gameObject.SetActive(true);
                        m_lbButtonName.text = "3元礼包";
                    }
                }
            }
            else if (result == -1)
            {
                this.gameObject.SetActive(false);
            }
        });
    }

    #endregion


    #region 消息处理

    /// <summary>
    /// Goes through FreshUI rather than init, so it uses a new server response instead of the
    /// cached SmallGiftMessage.
    /// </summary>
    private void OnBuySmallGiftResult(object obj)
    {
        FreshUI();
    }

    #endregion
}
