/*
 * Shows a broadcast banner when a player earns an achievement. Init reads the achievement id and
 * the player from the JSON, adds a SingleAchieveView clone, writes the banner text, picks the
 * background color and replays the scale and alpha tweens. When the scale tween finishes,
 * OnFinished shrinks the banner to zero after a 2 s delay, and CloseEnd then asks
 * TitleOnlineQueryMgr to check for the next query.
 */
using System;
using UnityEngine;
using System.Collections;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class UIAchieveBroadcast : MonoBehaviour
{
    public Transform m_singleAchive;
    Transform m_transform;
    Transform m_tween;
    TweenScale m_tweenScale;
    TweenAlpha m_tweenAlpha;
    Transform m_red;
    Transform m_green;
    Transform m_blue;
    Transform m_achieveParent;
    UILabel m_label1;
    Queue<JsonObject> m_quene = new Queue<JsonObject>();
    private bool m_isPlay;

    void Awake()
    {
        m_transform = transform;
        m_tween = m_transform.Find("Tween");
        m_red = m_tween.Find("SpecialSprite/Red");
        m_green = m_tween.Find("SpecialSprite/Green");
        m_blue = m_tween.Find("SpecialSprite/Blue");
        m_label1 = m_tween.Find("Label1").GetComponent<UILabel>();
        m_achieveParent = m_tween.Find("achieveParent");
        m_tweenScale = m_tween.GetComponent<TweenScale>();
        m_tweenScale.AddOnFinished(OnFinished);
        m_tweenAlpha = m_transform.Find("Texture").GetComponent<TweenAlpha>();
    }

    public void Init(JsonObject json)
    {
        Debug.Log("玩家登陆提示\n" + json);
        int templateId = Convert.ToInt32(json["achievementID"]);
        // The name shown is the nickname when ShowPlayerName is on; otherwise it is the localized
        // placeholder filled with the uid.
        string name = Singleton<ServerSwitch>.Instance().ShowPlayerName ? json["nickName"].ToString() : Localization.Get("TEXT_PLAYERNICKNAME", json["uid"]);

        Transform t = Instantiate(m_singleAchive);
        t.parent = m_achieveParent;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        t.GetComponent<SingleAchieveView>().JustShow(templateId);

        AchieveTemplate at = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[templateId];
        m_label1.text = string.Format("【{0}】{1}", name, at.Name);
        ShowBGColor(templateId);

        m_tweenScale.ResetToBeginning();
        m_tweenScale.Replay();
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.Replay();
    }

    /// <summary>
    /// Ids 1 and 3 show the red background, 2, 4 and 6 the green one, and 5 the blue one; any other
    /// id hides the whole banner object instead.
    /// </summary>
    private void ShowBGColor(int templateId)
    {
        switch (templateId)
        {
            case 1:
            case 3:
                m_red.gameObject.SetActive(true);
                m_green.gameObject.SetActive(false);
                m_blue.gameObject.SetActive(false);
                break;
            case 2:
            case 4:
            case 6:
                m_red.gameObject.SetActive(false);
                m_green.gameObject.SetActive(true);
                m_blue.gameObject.SetActive(false);
                break;
            case 5:
                m_red.gameObject.SetActive(false);
                m_green.gameObject.SetActive(false);
                m_blue.gameObject.SetActive(true);
                break;
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    void OnFinished()
    {
        // iTween calls CloseEnd by name on this gameObject, so the method name must match this
        // string.
        iTween.ScaleTo(m_tween.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 2.0f, "oncomplete", "CloseEnd", "oncompletetarget", gameObject));
    }

    void CloseEnd()
    {
        Singleton<TitleOnlineQueryMgr>.Instance().CheckQuery();
    }
}
