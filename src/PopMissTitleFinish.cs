/*
 * Shows mission and achievement completion banners one at a time. UINotify_Switch_MissTitle
 * messages from GameMgr arrive in AddData. They are dropped unless a game is playing, queued while
 * a banner is up, and shown at once otherwise. PlayPop slides a banner in, holds it, slides it out
 * and then shows the next queued message.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using FrameWork;

public class PopMissTitleFinish : MonoBehaviour
{
    [SerializeField]
    private TweenPosition m_tfAchievePop;
    [SerializeField]
    private TweenPosition m_tfMissionPop;
    [SerializeField]
    private UILabel m_labAchieve;
    [SerializeField]
    private UILabel m_labMission;
    /// <summary>
    /// Set from InitView until the banner's coroutine ends; AddData uses it to choose between
    /// queuing a message and showing it.
    /// </summary>
    private bool m_isPlay;
    private Queue<JsonObject> m_quene = new Queue<JsonObject>();

    public void Awake()
    {
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Switch_MissTitle, this, AddData);
    }

    private void AddData(object obj)
    {
        JsonObject json = (JsonObject)obj;
        if (Singleton<GameMgr>.Instance().IsPlaying)
        {
            if (m_isPlay)
            {
                m_quene.Enqueue(json);
            }
            else
            {
                m_isPlay = true;
                InitView(json);
            }
        }
    }

    IEnumerator PlayPop(TweenPosition twpos)
    {
        twpos.PlayForward();
        // The banner stays up for 2.5 seconds, and the 0.5-second wait covers the reverse slide
        // before the next banner starts.
        yield return new WaitForSeconds(2.5f);
        twpos.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        m_isPlay = false;
        if (m_quene.Count > 0)
        {
            InitView(m_quene.Dequeue());
        }
    }

    public void OnEnable()
    {
        m_tfMissionPop.transform.localPosition = m_tfMissionPop.from;
        m_tfAchievePop.transform.localPosition = m_tfAchievePop.from;
        // Unity stops coroutines when the object is disabled, so the flag and banner positions are
        // reset here and the queue starts again.
        m_isPlay = false;
        if (m_quene.Count > 0)
        {
            InitView(m_quene.Dequeue());
        }
    }

    /// <summary>
    /// 弹出任务完成提示
    /// </summary>
    /// <param name="json"></param>
    public void InitView(JsonObject json)
    {
        if (json == null)
        { return; }

        m_isPlay = true;
        int kind = Utils.GetInt(json, "kind", -1);
        // kind 0 shows the mission text sent by the server; kind 1 puts the achievement template's
        // name into Finished_Achieve_color.
        if (kind == 0)
        {
            string missionTip = Utils.GetString(json, "missionTip", string.Empty);

            m_labMission.text = missionTip;
            StartCoroutine(PlayPop(m_tfMissionPop));
        }
        else if (kind == 1)
        {
            int achieveId = Utils.GetInt(json, "achieveId", -1);
            m_labAchieve.text = string.Format(Localization.Get("Finished_Achieve_color"), TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[achieveId].Name);
            StartCoroutine(PlayPop(m_tfAchievePop));
        }
    }

}
