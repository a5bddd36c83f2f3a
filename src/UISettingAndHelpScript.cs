/*
 * Handles the settings-and-help popup. Awake fills the NguiBuf-indexed fields first, then sets the
 * contact and version labels, binds cancel and the two privacy buttons, and sets contact
 * visibility. initView forwards the lobby or fishing type to the UIHelp component on m_help.
 */
using SimpleJson; using FrameWork;
using UnityEngine;

/// <summary>
/// 设置与帮助
/// </summary>
public class UISettingAndHelpScript : UIPopView
{
    public enum Type
    {
        eDaTing = 1,
        eFishing = 2
    }
    public Type type = Type.eDaTing;

    /// <summary>
    /// The NguiBufField indices 0 to 7 map these fields to the order NguiBuf deserializes them;
    /// changing an index rebinds the field to a different object.
    /// </summary>
    [NguiBufField(0)]
    Transform m_cancel;

    /// <summary>
    /// 展示游戏版本号
    /// </summary>
    [NguiBufField(1)]
    UILabel m_versionNum;

    [NguiBufField(2)]
    UILabel m_contactLabel;

    [NguiBufField(3)]
    UILabel m_channelId;

    [NguiBufField(4)]
    UILabel m_versionCode;

    [NguiBufField(5)]
    Transform m_help;

    [NguiBufField(6)] Transform m_btnOpenPrivacy1;
    [NguiBufField(7)] Transform m_btnOpenPrivacy2;

    void Awake()
    {
        // Must come first, because every call below reads fields that are only set by this
        // deserialization.
        NguiBuf.Instance.DeSerilize(this, gameObject);

        InitContact();
        InitFrame();

        Listener();

        OnChangeStatus();
    }

    void Listener()
    {
        UIEventListener.Get(m_cancel.gameObject).onClick = OnBackEvent;
        Utils.OnClick(m_btnOpenPrivacy1, o =>
        {
            Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.READING_MODE);
        });
        Utils.OnClick(m_btnOpenPrivacy2, o =>
        {
            Singleton<UIPopsMgr>.Instance().CreateUIAgreementMsgPop((int)AgreementType.Appraise);
        });
    }

    void InitFrame()
    {
        //渠道ID 
        m_channelId.text = MonoSingleton<SDKManager>.Instance().ChannelID.ToString();
        m_versionCode.text = MonoSingleton<SDKManager>.Instance().PACKAGE_VERSION_CODE;
        m_versionNum.text = Define.VERSION;
        // Version number, version code and channel id are all hidden while OpenAppraisal is on.
        Utils.SetActive(m_versionNum, !Singleton<VersionSwitch>.Instance().OpenAppraisal);
        Utils.SetActive(m_versionCode, !Singleton<VersionSwitch>.Instance().OpenAppraisal);
        Utils.SetActive(m_channelId, !Singleton<VersionSwitch>.Instance().OpenAppraisal);
    }
    ///<summary>
    ///初始化客服和官方QQ号
    ///</summary>
    void InitContact()
    {
        m_contactLabel.text = Define.EXTENDINFO;
    }
    void OnChangeStatus()
    {
        // The contact label shows only when appraisal mode is off and ShowServiceCall is on.
        m_contactLabel.gameObject.SetActive(!Singleton<VersionSwitch>.Instance().OpenAppraisal && Singleton<ServerSwitch>.Instance().ShowServiceCall);
    }


    public void initView(Type t)
    {
        type = t;
       // Throws if the m_help object has no UIHelp component.
       m_help.GetComponent<UIHelp>().setType(type);

    }
}
