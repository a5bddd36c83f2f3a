/*
 * Shows the player's invite code with Copy and Cancel buttons. Awake finds the two buttons under
 * Btn, wires their clicks and fills the code label, and OnEnable registers a back handler each
 * time the view is shown. Copy builds a localized invite text and hands it to the SDK manager. The
 * nested helper reads and writes GUIUtility's non-public systemCopyBuffer through reflection,
 * keeping the PropertyInfo in a static field.
 */
using System;
using System.Reflection;
using UnityEngine;

[AddComponentMenu("Game/UICopyView")]
public class UICopyView : MonoBehaviour
{
    public class ClipboardHelper
    {
        /// <summary>
        /// Filled on first use by GetSystemCopyBufferProperty and shared by every later getter and
        /// setter call.
        /// </summary>
        private static PropertyInfo m_systemCopyBufferProperty = null;

        public static string clipBoard
        {
            get
            {
                PropertyInfo systemCopyBufferProperty = GetSystemCopyBufferProperty();
                return (string)systemCopyBufferProperty.GetValue(null, null);
            }
            set
            {
                PropertyInfo systemCopyBufferProperty = GetSystemCopyBufferProperty();
                systemCopyBufferProperty.SetValue(null, value, null);
            }
        }

        private static PropertyInfo GetSystemCopyBufferProperty()
        {
            // The lookup runs only while the cache is empty. If reflection finds no static
            // non-public property of that name, nothing is cached, so the exception is thrown on
            // this access and on every later one.
            if (m_systemCopyBufferProperty == null)
            {
                Type typeFromHandle = typeof(GUIUtility);
                m_systemCopyBufferProperty = typeFromHandle.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);
                if (m_systemCopyBufferProperty == null) { throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed"); }
            }
            return m_systemCopyBufferProperty;
        }
    }

    Transform m_transform;
    Transform m_cancel;
    Transform m_copyBtn;
    void Awake()
    {
        m_transform = transform;
        m_cancel = m_transform.Find("Btn/Cancel");
        m_copyBtn = m_transform.Find("Btn/CopyBtn");

        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_copyBtn.gameObject).onClick = OnCopy;

        InitView();
    }

    void OnEnable()
    {
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, UICopyView_BackMessageEvent);
    }

    private void OnCancel(GameObject button)
    {
        m_transform.gameObject.SetActive(false);
    }

    private void OnCopy(GameObject button)
    {
        string text = string.Format(Localization.Get("TEXT_INVITE"), MonoSingleton<SDKManager>.Instance().GAME_NAME, MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail.inviteCode, FrameWork.Define.DOWNLOAD_URL);
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(text);
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("好友招募之【复制邀请码】");
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("CopyInviteCodeSuccess");
    }

    void InitView()
    {
        // Runs only from Awake, so the label holds the invite code read at first activation and is
        // not refreshed on later OnEnable calls.
        m_transform.Find("InviteCode").GetComponent<UILabel>().text = MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail.inviteCode;
    }

	private void UICopyView_BackMessageEvent(object obj)
	{
		OnCancel(gameObject);
	}
}
