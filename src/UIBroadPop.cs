/*
 * Plays broadcast announcements one at a time. GetTipType shows an item right away or queues it
 * while another is playing. When the slide-in tween finishes, OnFinished starts an iTween
 * move-out. Its completion calls CloseEnd, which plays the next queued item or hides the object.
 * m_isPlay is the shared flag that keeps two items from playing at once.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class UIBroadPop : MonoBehaviour
{

    [NguiBufField(0)]
    UILabel m_labGirlMes;
    [NguiBufField(1)]
    UILabel m_labName;                               //名字
    [NguiBufField(2)]
    UILabel m_labContent;
    [NguiBufField(3)]
    TweenPosition m_po;
    [NguiBufField(4)]
    UILabel m_labkefuContent;

    bool m_isPlay;
    Queue<BroadPopInfo> m_quene = new Queue<BroadPopInfo>();


    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_po.AddOnFinished(OnFinished);
    }

    public void InitView(BroadPopInfo _info)
    {
        Utils.SetActive(m_labkefuContent, false);
        Utils.SetActive(m_labName, false);
        BroadRecoTemplate temp =  TemplateMgr<BroadRecoTemplateMgr,BroadRecoTemplate>.Dic[_info.loopType];
        m_labGirlMes.text = temp.BobaoWord;

        // VIP_KEFU items show only their own content text; every other type shows the sender's
        // name and the template's GirlWord instead.
        if(_info.loopType == (int)ROOM_RECOMMEND.VIP_KEFU)
        {
            Utils.SetActive(m_labkefuContent, true);
            m_labkefuContent.text = _info.content;
        }
        else
        {
            Utils.SetActive(m_labName, true);
            m_labName.text = Utils.GetTextVipName(_info.Uid, _info.Name);
            m_labContent.text = temp.GirlWord;
        }
        
        // Replay restarts the slide-in from the beginning, so each queued item animates in again.
        m_po.Replay();
    }

    void SetActivity()
    {
        Utils.SetActive(transform, false);
    }

    public void OnFinished()
    {
      // Holds for 3 seconds, moves to a near-zero position over 0.5 seconds, then calls CloseEnd
      // by name on this gameObject through oncompletetarget.
      iTween.MoveTo(m_po.transform.gameObject,iTween.Hash("position", Vector3.one*0.0001f, "time", 0.5f, "delay",3f, "oncomplete", "CloseEnd","oncompletetarget",gameObject));
    }

    void CloseEnd()
    {
        // The flag is cleared before dequeuing, so GetTipType plays the next item directly instead
        // of putting it back in the queue.
        m_isPlay = false;
        if(m_quene.Count>0)
        {
            GetTipType(m_quene.Dequeue());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void GetTipType(BroadPopInfo info)
    {
        if (m_isPlay)
        {
            m_quene.Enqueue(info);
        }
        else
        {
            m_isPlay = true;
            InitView(info);
        }
    }
}
