/*
 * Shows the current rookie mission as a sliding panel: name, progress, up to two rewards, a target
 * icon and a type text. Data comes from MissionMgr.CurRookieMission in InitMission and from
 * status-change notifications. A finished mission plays a success effect, and when that effect
 * ends OnQuit runs two seconds later: it claims the award and then either loads the next mission
 * or hides the panel. The panel gives way to the fish-king info window; several paths slide it in
 * or out and open or push that window through delayed Invoke calls, so their timings depend on
 * each other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FrameWork;

public class UIRookieMission : MonoBehaviour
{
    [NguiBufField(0)]UILabel m_name;
    [NguiBufField(1)]UISprite m_awardIcon;
    [NguiBufField(2)]UILabel m_awardNum;
    [NguiBufField(3)]UISprite m_target;
    [NguiBufField(4)]UILabel m_targetNum;
    [NguiBufField(5)]TweenPosition m_tp;
    [NguiBufField(6)]UILabel m_typeLabel;
    [NguiBufField(7)]TweenAlpha m_successTween;
    [NguiBufField(8)]UISprite m_awardIcon1;
    [NguiBufField(9)]UILabel m_awardNum1;
    [NguiBufField(10)]UISprite m_targetbg;
    [NguiBufField(11)]ParticleSystem m_tpLight;
    [NguiBufField(12)]TweenAlpha m_taMission;
    [NguiBufField(13)]Transform m_tfYuchao;
    private Mission m_mission = null;
    /// <summary>
    /// True from InitView until InitMission has run once. On that first run it turns on the light
    /// particle and lets the fade play without the half-second delay.
    /// </summary>
    private bool IsFirstOpenUI = true;
    /// <summary>
    /// Set by InitView and cleared at the first slide-in end, so the start notification and the
    /// replay of an already-finished mission happen once per InitView.
    /// </summary>
    private bool IsFirstPopMission = false;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
   
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnClose);
        Utils.Register(UIGameMsgType.UINotify_Change_Mission_Status, this, OnChangeStatus);
        Utils.Register(UIGameMsgType.UINotify_Close_FishKingInfo,this,FishKingInfoClose);
        // The slide-in end runs OnTweenEnd; the success effect's end schedules OnQuit two seconds
        // later, so showing success leads on to claiming.
        m_tp.SetOnFinished(() =>
        {
            OnTweenEnd();
        });
        m_successTween.SetOnFinished(() =>
        {
            Invoke("OnQuit", 2f);
        });
    }

    //当鱼王密砌界面关闭时任务
    void FishKingInfoClose(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The payload must be a bool. True slides the panel out and opens the fish-king window
        // after one second. False slides the panel back in only when its y is above 100.
        bool _isStart = (bool)obj;
        if (_isStart)
        {
            PopMission(false);
            Invoke("PopFishKingInfo", 1f);
        }
        else if (!_isStart)
        {
            if (m_tp.transform.localPosition.y > 100f)
            {
                PopMission(true);
            }
        }
    }

    //任务成功弹跳
    void SuccessPop()
    {
        Utils.SetActive(m_successTween.transform, true);
        // Stopping before playing restarts the particle from its beginning.
        m_tpLight.Stop();
        m_tpLight.Play();
        m_successTween.Replay();
    }

    //弹出鱼王密集界面
    void PopFishKingInfo()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHKINGROOMINFO).GetComponent<UIFishKingRoomInfo>().PopInfo();
    }
    //弹出收入鱼王密集界面
    void PushFishKingInfo()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHKINGROOMINFO).GetComponent<UIFishKingRoomInfo>().PushInfo();
    }
    //当任务状态改变时 
    void OnChangeStatus(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if(obj == null)
        {
            return;
        }
        // Reads m_mission.Id, so InitMission must have set a mission first; updates for any other
        // mission are ignored.
        if(m_mission.Id != ((Mission)obj).Id)
        {
            return;
        }
        m_mission = (Mission)obj;
        // A finished mission shows full progress, e.g. a target of 10 gives 10/10. If the
        // fish-king window is showing, it is pushed away, the panel slides in after 2 s, and
        // success plays at 2.5 s, after the slide.
        if (m_mission.Status == MissionStatus.FINISHED)
        {
            m_targetNum.text = string.Format("{0}/{1}", m_mission.Template.Progress, m_mission.Template.Progress);
            if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIFISHKINGROOMINFO))
            {
                PushFishKingInfo();
                PopMission(true, true);
                Invoke("SuccessPop", 2.5f);
            }
            else
            {
                SuccessPop();
            }
        }
        else
        {
            m_targetNum.text = string.Format("{0}/{1}", m_mission.Progress, m_mission.Template.Progress);
        }
    }

    //初始化任务界面
    public void InitView()
    {
        // Both flags are reset so the next InitMission and the first slide-in end treat this as a
        // fresh open.
        IsFirstOpenUI = true;
        IsFirstPopMission = true;
        InitMission();
        // While the fish-king window is showing, the panel stays put and slides in later through
        // PopMission.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIFISHKINGROOMINFO))
        {
            m_tp.PlayForward();
        }
    }
    public void ReFreshLight()
    {
        m_tpLight.Play();
    }
    //初始化任务内容
    public void InitMission()
    {
        if (IsFirstOpenUI)
        {
            Utils.SetActive(m_tpLight.transform, true);
            Invoke("ReFreshLight", 3.4f);
        }
        //重置成功任务时的动画
        m_successTween.ResetToBeginning();
        Utils.SetActive(m_successTween.transform, false);
        m_mission = Singleton<MissionMgr>.Instance().CurRookieMission;
        // With no current mission, the flow goes straight to OnQuit, which still requests the
        // award.
        if (m_mission == null) 
        {
            OnQuit();
            return;
        }

        m_name.text = m_mission.Template.Name;
        m_targetNum.text = string.Format("{0}/{1}", m_mission.Progress, m_mission.Template.Progress);
        List<Item> awards = m_mission.Template.Awards;
        Utils.SetActive(m_awardIcon, awards.Count >= 1);
        Utils.SetActive(m_awardNum, awards.Count >= 1);
        Utils.SetActive(m_awardIcon1, awards.Count >= 2);
        Utils.SetActive(m_awardNum1, awards.Count >= 2);

        // Icons and counts are filled only when there are exactly one or two awards.
        if (awards.Count == 1)
        {
            Utils.SetIcon(m_awardIcon, awards[0]);
            Utils.ResizeSprit(m_awardIcon, 36, 36);
            m_awardNum.text = awards[0].Num.ToString();
        }
        else if (awards.Count == 2)
        {
            Utils.SetIcon(m_awardIcon, awards[0]);
            Utils.ResizeSprit(m_awardIcon, 36, 36);
            m_awardNum.text = awards[0].Num.ToString();

            Utils.SetIcon(m_awardIcon1, awards[1]);
            Utils.ResizeSprit(m_awardIcon1, 36, 36);
            m_awardNum1.text = awards[1].Num.ToString();
        }

        Utils.SetActive(m_target, false);
        Utils.SetActive(m_targetbg, false);
        Utils.SetActive(m_tfYuchao, false);
        // The target icon starts from the use-item template; type 5 switches it to item 3001. A
        // fish template found next overrides it with a fish sprite at scale 0.6, tilted 40
        // degrees.
        ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[(int)m_mission.Template.useItemId];
        if (((int)m_mission.Template.RookieMissionType) == 5)//像5号炸弹使用炸弹新手任务
        {
            item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[3001];
        }
        if (item != null)
        {   
            Utils.SetActive(m_targetbg, true);
            Utils.SetActive(m_target, true);
            Utils.SetIcon(m_target, item.TemplateId, 1);
            Utils.ResizeSprit(m_target, 50, 50);
            m_target.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        FishTemplate fish = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)m_mission.Template.FishType];
        if (fish != null)
        {     
            Utils.SetActive(m_targetbg, true);
            Utils.SetActive(m_target, true);
            m_target.spriteName=fish.FishIcon;
            Utils.ResizeSprit(m_target, 80, 80);
            m_target.transform.localScale=new Vector3(0.6f,0.6f,1f);
            m_target.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 40));
        }
        //如果是预炒技能目标图片不为空
        if ((int)m_mission.Template.RookieMissionType == 2)
        {
            Utils.SetActive(m_targetbg, true);
            Utils.SetActive(m_tfYuchao, true);
        }
        // Types 1 to 5 set a text key; any other type leaves the previous text.
        switch ((int)m_mission.Template.RookieMissionType)
        {
        case 1:
            m_typeLabel.text = "TEXT_ROOKIE_MISSION_TYPE1";
            break;
        case 2:
            m_typeLabel.text = "TEXT_ROOKIE_MISSION_TYPE2";
            break;
        case 3:
            m_typeLabel.text = "TEXT_ROOKIE_MISSION_TYPE3";
            break;
        case 4:
            m_typeLabel.text = "TEXT_ROOKIE_MISSION_TYPE4";
            break;
        case 5:
            m_typeLabel.text = "TEXT_ROOKIE_MISSION_TYPE5";
            break;
        default:
            break;
        }


        // The fade plays only when the fish-king window is not showing. Later loads after the
        // first wait half a second before fading.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIFISHKINGROOMINFO))
        {
            if(!IsFirstOpenUI)
            {
                m_taMission.delay = 0.5f;
            }
            m_taMission.PlayForward();
        }
        if(IsFirstOpenUI)
        {
            IsFirstOpenUI = false;
        }
    }

    void OnPopMission()
    {
        m_tp.PlayForward();
    }

    //弹出任务界面
    public void PopMission(bool Pop, bool delay = false)
    {
        if (Pop)
        {
            if (delay)
            {
                Invoke("OnPopMission", 2f);
            }
            else
            {
                OnPopMission();
            }
        }
        else
        {
            // The delay is cleared so the slide-out starts at once.
            m_tp.delay = 0;
            m_tp.PlayReverse();
        } 
        
    }
    //弹出动画播放完毕
    void OnTweenEnd()
    {
        if (IsFirstPopMission)
        {
            IsFirstPopMission = false;
            Utils.Notify(UIGameMsgType.UINotify_Start_Real_Time_Mission, true);
            // A mission already finished when the panel opens replays the particle and success
            // effect here, which in turn leads to OnQuit.
            if (m_mission.Status == MissionStatus.FINISHED)
            {
                m_tpLight.Stop();
                m_tpLight.Play();
                Utils.SetActive(m_successTween, true);
                m_successTween.Replay();
            }
        }
    }
    void OnQuit()
    {
        // A false start notification is sent before claiming. With a next mission: if the
        // fish-king window is showing, the panel slides out, the window opens at 1 s and the
        // mission reloads at 2 s; otherwise it reloads after 0.5 s. With no next mission the panel
        // hides, and the fish-king window opens after 1 s if it is showing.
        Utils.Notify(UIGameMsgType.UINotify_Start_Real_Time_Mission, false);
        Singleton<MissionMgr>.Instance().GetCurRookieMisionAward(
        (bool hasNext) =>
        {
            if (hasNext)
            {
                m_mission = Singleton<MissionMgr>.Instance().CurRookieMission;
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIFISHKINGROOMINFO))
                {
                    m_tp.PlayReverse();
                    Invoke("PopFishKingInfo", 1f);
                    Invoke("InitMission", 2f);
                }
                else
                {
                    m_tpLight.Stop();
                    m_tpLight.Play();
                    Invoke("InitMission", 0.5f);
                }
            }
            else
            {
                OnClose();
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIFISHKINGROOMINFO))
                {
                    Invoke("PopFishKingInfo", 1f);
                }
            }
        });
    }

    void OnClose(object o = null)
    {
        // Also handles the quit-room notification, which is why it takes an object argument.
        gameObject.SetActive(false);
    }
}
