/*
 * Share popup for the invite code. All four share buttons call OnShareButton, which picks the
 * platform from the clicked button's name. It shares the "recomDesc" text of recommendActivity
 * entry "1", followed by the player's invite code, as a webpage. Cancel hides the popup, and a
 * one-second gate blocks repeated shares.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using cn.sharesdk.unity3d;
using FrameWork;

[AddComponentMenu("PlayerInfo/UIShareView1")]
/// <summary>
/// 分享界面
/// </summary>
public class UIShareView1 : MonoBehaviour
{
    private Transform m_transform;        // the panel this script is attached to
    private Transform m_cancel;                           
    private Transform m_weixin;                         
    private Transform m_qq;                               
    private Transform m_pengyouquan;                       
    private Transform m_sinaWeibo;
    private JsonObject m_recommendActivityJson;
    private bool isClick = true;
    // Initialisation
    void Awake()
    {
        m_transform = transform;
        m_cancel = m_transform.Find("Cancel");
        m_weixin = m_transform.Find("weixin");
        m_qq =  m_transform.Find("qq");
        m_pengyouquan =  m_transform.Find("pengyouquan");
        m_sinaWeibo = m_transform.Find("weibo");
        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_weixin.gameObject).onClick = OnShareButton;
        UIEventListener.Get(m_qq.gameObject).onClick = OnShareButton;
        UIEventListener.Get(m_pengyouquan.gameObject).onClick = OnShareButton;
        UIEventListener.Get(m_sinaWeibo.gameObject).onClick = OnShareButton;
        // Read once in Awake; every share uses this entry's recomDesc.
        m_recommendActivityJson = Singleton<JsonMgr>.Instance().Get("recommendActivity")["1"] as JsonObject;
    }

    private void OnEnable()
    {
        // Reopening resets the gate, because deactivation stops a running RevertStatus.
        isClick = true;
    }

    void OnCancel(GameObject button)
    {
        this.gameObject.SetActive(false);
    }

    private void OnShareButton(GameObject obj)
    {
        if (isClick)
        {
            Hashtable shareTypeTable = new Hashtable();
            shareTypeTable.Add("weixin", PlatformType.WeChat);
            shareTypeTable.Add("qq", PlatformType.QQ);
            shareTypeTable.Add("pengyouquan", PlatformType.WeChatMoments);
            shareTypeTable.Add("weibo", PlatformType.SinaWeibo);
            string shareDesc = Convert.ToString(m_recommendActivityJson["recomDesc"]) + MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail.inviteCode;
            // Button names must match the table keys, because the Hashtable lookup gives null for
            // any other name and null cannot unbox to PlatformType.
            MonoSingleton<ShareSdkUtils>.Instance().SharePlatform((PlatformType)shareTypeTable[obj.name], shareDesc, ContentType.Webpage);
            isClick = false;
            // The gate clears after the share call and RevertStatus reopens it one second later.
            StartCoroutine(RevertStatus());
        }
    }

    private IEnumerator RevertStatus()
    {
        StopCoroutine("RevertStatus");
        yield return new WaitForSeconds(1.0f);
        isClick = true;
    }
}
