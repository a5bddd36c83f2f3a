/*
 * Guild mission entry button: a click asks GuildMgr for the player's own guild info, and only if
 * that request succeeds does it send the message that opens the mission panel. A red dot follows
 * CheckHasAward on enable and on each self-info update.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIGUildMissionBtn : MonoBehaviour 
{
    public Transform m_newPoint;
	public void Awake()
	{
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Update_GuildSelfInfo, this, ChangePoint);
		transform.OnClick((GameObject go) =>
		    {
                Singleton<GuildMgr>.Instance().GetSelfInfo((res) =>
                {
                    if (res)
                    {
                        Utils.Notify(UIGameMsgType.UINotify_Switch_GuildMission, true);
                    }
                });
               
            },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}


	public void OnEnable()
	{
		ChangePoint();
	}

	public void ChangePoint(object obj=null)
	{
		//更新红点显示
		m_newPoint.SetActive(Singleton<GuildMgr>.Instance().CheckHasAward());
	}
}
