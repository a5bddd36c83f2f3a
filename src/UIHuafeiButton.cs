/*
 * Runs the button for a phone-credit package reward. When enabled, it fetches the package state
 * from FifteenFreeCostMgr. It hides itself when there is no next package or the fetch fails. While
 * the mission is unfinished it shows a countdown, which a timer advances on the main thread
 * through Loom. When the mission is finished it marks the reward as new, and a click claims it.
 * Each hide or badge change broadcasts a grid refresh so the surrounding layout can rearrange.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using System.Timers;

public class UIHuafeiButton : MonoBehaviour
{
	public UILabel m_Tip;
	public UISprite m_icon;
	public Transform m_tfNew;
    public Transform m_tfAni;
    FetchHfInfo m_fetchHfInfo;

	int m_cutDown;

	void OnEnable()
	{
		Singleton<FifteenFreeCostMgr>.Instance().GetFetchHuaFeiPackageInfo((IsOk) =>
        {
            // A result code of 0 means the info was fetched. Any other code hides the button.
            if (IsOk == 0)
            {
                bool isNew = false;
                m_fetchHfInfo = Singleton<FifteenFreeCostMgr>.Instance().m_fetchHfInfo;
                if (m_fetchHfInfo.Next == 2)
                {
                    // The callback can arrive after the component is destroyed; Unity's overloaded
                    // null check then skips touching the transform.
                    if (this != null)
                    {
                        Utils.SetActive(transform, false);
                        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Grid, 1);
                    }
                        
                    return;
                }
                

                if (m_fetchHfInfo.status == FifteenMissionStatus.Unfinish)
                {
                    m_cutDown = m_fetchHfInfo.leftTime;

                    // The label is set only for a positive remaining time. The timer is registered
                    // either way.
                    if(m_cutDown>0)
                        m_Tip.text = Utils.FomatTimeType4 (m_cutDown);
                    Singleton<TimeClock>.Instance().AddTimer(this, CallInForeground, m_cutDown, true);
                    Singleton<TimeClock>.Instance().StartTimer(this);
                }
                else if (m_fetchHfInfo.status == FifteenMissionStatus.Finished)
                {
                    isNew = true;
                    m_Tip.text = "GainAward";
                }
                if (m_tfNew != null)
                {
                    Utils.SetActive(m_tfNew, isNew);
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Grid, 1);
                }
            }
            else
            {
                Utils.SetActive(transform, false);
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Grid, 1);
            }
        });
	}

    /// <summary>
    /// Timer callback that is not on Unity's thread, so the label update is moved to the foreground
    /// through Loom.
    /// </summary>
    void CallInForeground(object sender, ElapsedEventArgs args)
    {
        Loom.CallInForeground(SetCD, null);
    }


    void SetCD(JsonObject data)
    {
        // Each call takes one unit off the countdown. For example, from 3 the label reaches 0 on
        // the third call, switches to "GainAward" and refetches the info through OnEnable.
        m_cutDown--;
        if (null == m_Tip)
            return;
        m_Tip.text = Utils.FomatTimeType4(m_cutDown);

        if (m_cutDown <= 0)
        {
            m_Tip.text = "GainAward";
            OnEnable();
        }
    }


	
	void Awake()
	{
		Utils.OnClick(transform, OnGo, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	/// <summary>
	/// Uses m_fetchHfInfo, which is only set once the OnEnable fetch has succeeded.
	/// </summary>
	void OnGo (object obj)
	{
        if (m_fetchHfInfo.status == FifteenMissionStatus.Unfinish)
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_FifHuaJuan, false);
		}
		if (m_fetchHfInfo.status == FifteenMissionStatus.Finished)
        {
            
            Vector3 playPos = transform.position;

            Singleton<FifteenFreeCostMgr>.Instance().GetFetchHuaFeiPackage((IsOk) =>
            {
                // Code 0 shows the award and refetches, which can bring up the next package. Code
                // 2 shows the award and then hides the button.
                if (IsOk == 0)
                {

                    List<Item> items = new List<Item>();
                    items.Add(m_fetchHfInfo.award);
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(items);

                    OnEnable();
                }

                if (IsOk == 2)
                {
					List<Item> items = new List<Item>();
					items.Add(m_fetchHfInfo.award);
					Singleton<UIPopsMgr>.Instance().CreateAwardPop(items);
                    Utils.SetActive(transform, false);
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Grid, 1);
                }


            });
        }


	}
}
