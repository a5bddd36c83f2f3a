/*
 * Pop-up variant of the new-achievement sequence, driven by FlyTween. initView stops earlier
 * iTween tweens and resets the frame and dark scales so it can restart, then marks the achievement
 * tipped, starts the badge spin and sets the name. The frame spins six turns in one second and
 * then replays its particles while moving to (0, 90, -80). It shrinks to 0.1 from 2.2 s, and the
 * dark layer shrinks to 0.01 from 2.3 s, after which OnClose(0) closes the pop.
 */
using UnityEngine;

// 新达成成就Tips界面
[AddComponentMenu("Game/UINewAchieveTip")]
public class UINewAchieveTip : UIPopBase {
	
	private Transform m_frame;
	private Transform m_name;
	private Transform m_dark;
	private Transform m_SingleAchieve;

	private int m_achieveId;

	private ParticleLayer mPar;

	[SerializeField]
	private SingleAchieveAni m_saSingleAchieveAni;
	[SerializeField]
	private UILabel m_labName;


	
	void Awake()
	{
		m_frame = transform.Find(@"Frame");
		m_dark = transform.Find(@"dark");
		m_name = transform.Find(@"dark/name");

		mPar = transform.Find("Frame/Particle").GetComponent<ParticleLayer>();
		m_SingleAchieve = transform.Find(@"Frame/singleAchieve");
	}
	
	// 初始化界面
	public void initView(int achieveId)
	{
		isPlaying = true;
		// Resetting before activation lets a second call start cleanly even mid-animation.
		iTween.Stop(m_frame.gameObject);
		iTween.Stop(m_dark.gameObject);
		m_frame.localScale = Vector3.one;
		m_dark.localScale = Vector3.one;
		this.gameObject.SetActive(true);
		m_achieveId = achieveId;
		
		Singleton<AchieveMgr>.Instance().newAchieveTipped(m_achieveId);
		
		m_saSingleAchieveAni.initView(achieveId);
		
		m_labName.text = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[m_achieveId].Name;

		FlyTween.Build(m_frame.gameObject)
			.FlyTweenSetType(FlyTweenType.LOCALROTATION)
			.SetEndPos(new Vector3(0, 2160, 0))
			.SetTotalTime(1)
			.SetPercentToValue(FlyTween.EaseInQuad)
			.SetOnComplete(a =>
			               {
				mPar.Replay();
			})
			.Run();

		
		FlyTween.Build(m_frame.gameObject)
			.FlyTweenSetType(FlyTweenType.LOCALPOSITON)
			.SetEndPos(new Vector3(0, 90, -80))
			.SetPercentToValue(FlyTween.EaseOutCubic)
			.SetTotalTime(1)
			.Run();
		
		FlyTween.Build(m_frame.gameObject)
			.FlyTweenSetType(FlyTweenType.SCALE)
			.SetEndPos(Vector3.one * 0.1f)
			.SetPercentToValue(FlyTween.EaseOutQuad)
			.SetTotalTime(0.5f)
			.SetDelay(2.2f)
			.Run();


		FlyTween.Build(m_dark.gameObject)
			.FlyTweenSetType(FlyTweenType.SCALE)
			.SetEndPos(Vector3.one * 0.01f)
			.SetPercentToValue(FlyTween.EaseOutQuad)
			.SetTotalTime(0.5f)
			.SetDelay(2.3f)
			.SetOnComplete(a => OnClose(0))
			.Run();
	}
}
