/*
 * Plays the new-achievement sequence for one id and flies its frame to a given spot. initAnimation
 * marks the achievement as tipped, starts the badge spin and queues three frame moves. The frame
 * rises to y 90 over one second, settles to y 70 from 1 s to 1.5 s, then moves to destPos from 2.5
 * s to 3.5 s. The first completion shrinks the dark layer and shows the tips. The last one shows
 * an effect, waits five seconds and deactivates the object; OnDisable then rebroadcasts the data
 * change and asks AchieveMgr to look for the next new achievement.
 */
using UnityEngine;

// 新达成成就动画
[AddComponentMenu("Game/UINewAchieveAnimation")]
public class UINewAchieveAnimation : MonoBehaviour {

	private Transform m_frame;
	private Transform m_name;
	private Transform m_SingleAchieve;

	private Transform m_tips;
	
	[SerializeField]
	private SingleAchieveAni m_saSingleAchieveAni;
	[SerializeField]
	private UILabel m_labName;

	private int m_achieveId;

	void Awake()
	{
		m_frame = transform.Find(@"Frame");
		m_name = transform.Find(@"dark/name");
		m_SingleAchieve = transform.Find(@"Frame/singleAchieve");
		
		m_tips=transform.Find(@"Frame/Tips");
	}

	// 初始化界面
	public void initAnimation(int achieveId, Vector3 destPos)
	{
		// Tips stay hidden until CloseEnd1 shows them.
		Utils.SetActive(m_tips, false);
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_032_ACHIEVEMENTAWARD,false);
		
		m_achieveId = achieveId;

		Singleton<AchieveMgr>.Instance().newAchieveTipped(m_achieveId);

		m_saSingleAchieveAni.initView(achieveId);

		m_labName.text = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[m_achieveId].Name;

		iTween.MoveTo(m_frame.gameObject, iTween.Hash("position", new Vector3(0, 90, 0), "islocal", true, 
		                                              "time", 1f, "easetype", iTween.EaseType.easeOutCubic));

		iTween.MoveTo(m_frame.gameObject, iTween.Hash("position", new Vector3(0, 70, 0), "islocal", true, 
		                                              "time", 0.5f, "delay", 1f,
		                                              "easetype", iTween.EaseType.easeOutQuad,
		                                              "oncomplete", "CloseEnd1", "oncompletetarget", this.gameObject));
		
		iTween.MoveTo(m_frame.gameObject, iTween.Hash("position", destPos, "islocal", true, 
		                                              "time", 1f, "delay", 2.5f,
		                                              "easetype", iTween.EaseType.easeOutQuad,
		                                              "oncomplete", "CloseEnd", "oncompletetarget", this.gameObject));
	}

	private System.Collections.IEnumerator CloseEnd()
	{
		m_SingleAchieve.Find(@"guangbo").gameObject.SetActive(true);
		yield return new WaitForSeconds(5);
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		// Badge views for this id, and any active ones, refresh from this broadcast.
		Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_SingleAchieveDataChanged, m_achieveId);

		Singleton<AchieveMgr>.Instance().checkNewAchieve();


	}

	private void CloseEnd1()
	{
		iTween.ScaleTo(transform.Find(@"dark").gameObject, iTween.Hash("scale", Vector3.one * 0.01f, "time", 0.3f, "delay", 0.2f));

		Utils.SetActive(m_tips, true);
	}
}
