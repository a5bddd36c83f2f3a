/*
 * A contact popup. Its labels show the configured CallQQCode and CallGZH values, and its buttons
 * either call the SDK with CallQQCode or open the user-feedback UI. Every button hides the popup.
 */
using UnityEngine;

public class UICallQQ : MonoBehaviour 
{
    [NguiBufField(0)]
    Transform m_btnQQ;
    [NguiBufField(1)]
    Transform m_btnClose;
    [NguiBufField(2)]
    UILabel m_labQQ;
    [NguiBufField(3)]
    Transform m_btnOnlineService;

    [NguiBufField(4)]
    UILabel m_labGZH;
    void Awake()
    {
        // Fields are filled from NguiBuf by their NguiBufField index, so this must run before any
        // field is used.
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_btnClose,(o)=>
        {
            gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_btnQQ, (o) =>
        {
            gameObject.SetActive(false);
            MonoSingleton<SDKManager>.Instance().CallQQ(Singleton<VersionSwitch>.Instance().CallQQCode);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_btnOnlineService, onClickOnlineService, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// IsCheckGMType is cleared before the feedback UI is created.
    /// </summary>
    void onClickOnlineService(object obj)
    {
        MonoSingleton<UIPopSeriesMgr>.Instance().IsCheckGMType = false;
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Labels are refilled each time the popup is shown, so the values always come from the current
    /// VersionSwitch settings.
    /// </summary>
    void OnEnable()
    {
        m_labQQ.text = Localization.Get("TEXT_GMQQ", Singleton<VersionSwitch>.Instance().CallQQCode);
        m_labGZH.text = Localization.Get("TEXT_GMGZH", Singleton<VersionSwitch>.Instance().CallGZH);
        AnnounceNewList.LookMsg();
    }
}
