/*
 * Plays an achievement banner one at a time: InitView binds fields, fills the title and icon, and
 * restarts the scale and alpha tweens, while calls arriving during playback are queued. OnFinished
 * sends the next queued entry out through GameMgr's notify, or destroys the banner when the queue
 * is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

/// <summary>
/// 　描  述：成就到达
/// </summary>
public class UISBDAchieveCome : MonoBehaviour
{
    [NguiBufField(0)]
    private Transform m_tfTwoName;
    [NguiBufField(1)]
    private UILabel m_labActivityName;
    [NguiBufField(2)]
    private UISprite m_spActivityIcon;
    [NguiBufField(3)]
    private TweenAlpha m_tweenAlpha;
    private bool m_isPlay;
    private Queue<SimpleJson.JsonObject> m_quene = new Queue<SimpleJson.JsonObject>();

    public void InitView(SimpleJson.JsonObject json)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // A null json reads kinds from TitleOnlineQueryMgr instead; with two kinds the two-name
        // node shows, with one the single title shows, and this path neither queues nor restarts
        // the tweens.
        if (json == null)
        {
            Utils.SetActive(m_tfTwoName, Singleton<TitleOnlineQueryMgr>.Instance().SBDAchie.Count == 2);
            Utils.SetActive(m_labActivityName.transform.parent, Singleton<TitleOnlineQueryMgr>.Instance().SBDAchie.Count == 1);//别人炫耀
            int titleTempID = 0;
            if (Singleton<TitleOnlineQueryMgr>.Instance().SBDAchie.Count == 1)
            {
                titleTempID = Utils.TryParseInt(Singleton<TitleOnlineQueryMgr>.Instance().SBDAchie[0]);
                m_labActivityName.text = TemplateMgr<ActivityTitleTemplateMgr, ActivityTitleTemplate>.Dic[titleTempID].Name;
                m_spActivityIcon.spriteName = TemplateMgr<ActivityTitleTemplateMgr, ActivityTitleTemplate>.Dic[titleTempID].Icon;
            }

            return;
        }

        if (m_isPlay)
        {
            m_quene.Enqueue(json);
        }
        else
        {
            m_isPlay = true;
            SimpleJson.JsonArray array = Utils.GetArray(json, "kind");
            // kind holds title template ids; only a single id fills name and icon, so a kind
            // holding just 5 shows template 5's Name and Icon.
            Utils.SetActive(m_tfTwoName, array.Count == 2);
            Utils.SetActive(m_labActivityName.transform.parent, array.Count == 1);//别人炫耀

            int tempID = 0;
            if (array.Count == 1)
            {
                tempID = Utils.TryParseInt(array[0]);
                m_labActivityName.text = TemplateMgr<ActivityTitleTemplateMgr, ActivityTitleTemplate>.Dic[tempID].Name;
                m_spActivityIcon.spriteName = TemplateMgr<ActivityTitleTemplateMgr, ActivityTitleTemplate>.Dic[tempID].Icon;
            }
        }

        // The first TweenScale found under this transform is replayed, not a bound field.
        Utils.GetAllComponents<TweenScale>(transform, null)[0].ResetToBeginning();
        Utils.GetAllComponents<TweenScale>(transform, null)[0].Replay();
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.Replay();
    }

    public void OnFinished()
    {
        m_isPlay = false;
        if (m_quene.Count > 0)
        {
            // m_isPlay is cleared first, so a following InitView call plays its entry rather than
            // queuing it.
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_TipSBDAchieveCome, m_quene.Dequeue());
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
