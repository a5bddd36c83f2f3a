/*
 * Popup that shows the player's invite count and lets them copy an invite link or claim the invite
 * reward, each through a Net request whose callback does nothing on a nonzero result. Awake finds
 * the UIRedPacketForNew in the scene, and the OnEnable and claim callbacks call into it. Each
 * OnEnable refetches the counts and a status. SetGetBtn turns that status into the claim button's
 * look and clickability, and a successful claim forces status 2 locally.
 */
using UnityEngine;
using SimpleJson;
using FrameWork;

public class UIInviteFriend : UIPopView 
{
    /// <summary>
    /// 邀请数量
    /// </summary>
    [SerializeField]
    private UILabel m_labNum;

    /// <summary>
    /// 返回按钮
    /// </summary>
    [SerializeField]
    private Transform m_trReturnBtn;

    /// <summary>
    /// 复制链接按钮
    /// </summary>
    [SerializeField]
    private Transform m_trCopyBtn;

    /// <summary>
    /// 领取红包按钮
    /// </summary>
    [SerializeField]
    private Transform m_trGetBtn;

    /// <summary>
    /// Marker that SetGetBtn shows only for status 1 and hides for 0 and 2.
    /// </summary>
    [SerializeField]
    private Transform m_trNew;

    private UIRedPacketForNew m_rp;

    private void Awake()
    {
        // Takes the first active UIRedPacketForNew found in the scene. It is looked up once, so
        // that panel has to exist when this view wakes.
        m_rp = GameObject.FindObjectOfType<UIRedPacketForNew>();
    }

    private void Start()
    {
        Utils.OnClick(m_trReturnBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trCopyBtn, CopyLink, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trGetBtn, GetPacket, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // 请求人数
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNewUInviteNum, null, delegate(JsonObject o) 
        {
            // A missing result reads as -1, so it is treated like any other failure: text and
            // button keep their previous state.
            if (!Utils.GetInt(o, "result", -1).Equals(0))
                return;
            JsonObject data = Utils.GetJson(o, "data");

            // Missing fields fall back to -1, so a partial response would show "-1/-1" after the
            // localized prefix.
            int effectiveNum = Utils.GetInt(data, "effectiveNum", -1);
            int totalNum = Utils.GetInt(data, "totalNum", -1);

            m_labNum.text = Localization.Get("TEXT_REDPOCKETFORNEW_INVITENUM") + effectiveNum + "/" + totalNum;

            int status = Utils.GetInt(data, "status", -1);

            SetGetBtn(status);

            // The red packet panel is told a claim is pending only when status is 1.
            m_rp.SetMorePacketNew(status.Equals(1));
        }, true);
    }

    /// <summary>
    /// 拷贝链接
    /// </summary>
    private void CopyLink(object obj = null)
    {
        string link = string.Empty;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNewUInviteUrl, null, delegate(JsonObject o) 
        {
            if (!Utils.GetInt(o, "result", -1).Equals(0))
            {
                UnityEngine.Debug.Log("GetRedPacketForNewUInviteUrl result:" + Utils.GetInt(o, "result", -1).Equals(0));
                return;
            }

            // The link is the server's url string with the player's Uid appended directly, with no
            // separator added. It is then copied to the clipboard and a tip popup is shown.
            link = Utils.GetString(o, "url", string.Empty) + Singleton<GameMgr>.Instance().Self.Uid;
            MonoSingleton<SDKManager>.Instance().CopyTextMsg(link);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_REDPOCKETFORNEW_COPYTIP");
            MonoBehaviour.print(link);
        }, true);
    }

    /// <summary>
    /// 领取这张红包
    /// </summary>
    private void GetPacket(object obj = null)
    {
        MonoBehaviour.print("GetPacket");

        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNewUInviteMoney, null, delegate(JsonObject o)
        {
            if (!Utils.GetInt(o, "result", -1).Equals(0))
            {
                UnityEngine.Debug.Log("GetRedPacketForNewUInviteMoney result:" + Utils.GetInt(o, "result", -1).Equals(0));
                return;
            }

            JsonObject data = Utils.GetJson(o, "data");

            // The amount defaults to 0 if absent. The same value fills the tip format and is added
            // to the red packet total.
            float luckyMoney = Utils.GetFloat(data, "luckyMoney", 0);

            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_REDPOCKETFORNEW_WITHDRAWCASHTIP"), luckyMoney));

            // 增加现金
            m_rp.AddPacketSum(luckyMoney);

            // Marks the reward as taken without refetching, which disables the button's collider
            // and hides the marker.
            SetGetBtn(2);

            
        }, true);
    }

    /// <summary>
    /// Status 1 sets the INVITEGET text and a white sprite, enables the collider and shows m_trNew.
    /// Status 2 sets TEXT_PACKET_01 and disables the collider. Status 0 disables the collider and
    /// darkens the sprite without touching the label. Any other value, including -1, changes
    /// nothing, and status 2 does not reset the sprite color.
    /// </summary>
    private void SetGetBtn(int status)
    {
        if (status.Equals(1))
        {
            m_trGetBtn.Find("Label").GetComponent<UILabel>().text = Localization.Get("TEXT_REDPOCKETFORNEW_INVITEGET");
            m_trGetBtn.GetComponent<UISprite>().color = Color.white;
            Utils.SetActive(m_trNew, true);

            m_trGetBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else if (status.Equals(2))
        {
            m_trGetBtn.Find("Label").GetComponent<UILabel>().text = Localization.Get("TEXT_PACKET_01");
            m_trGetBtn.GetComponent<BoxCollider>().enabled = false;
            Utils.SetActive(m_trNew, false);
        }
        else if (status.Equals(0))
        {
            m_trGetBtn.GetComponent<BoxCollider>().enabled = false;
            // Dark tint given as RGB 26, 52, 75 on a 0–255 scale.
            m_trGetBtn.GetComponent<UISprite>().color = new Color(26f / 255f, 52f / 255f, 75f / 255f);
            Utils.SetActive(m_trNew, false);
        }
    }
}
