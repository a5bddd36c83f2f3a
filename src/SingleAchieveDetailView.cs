/*
 * Detail popup for one achievement. Awake caches child nodes, wires the close, equipped and equip
 * buttons and subscribes to the equip-success and data-changed notifications. initView fills the
 * three text labels, places a display-only badge copy under the inner frame and picks which button
 * shows. Pressing equip sends a network request; the success notification updates AchieveMgr,
 * rebroadcasts the data change and closes the popup, and disabling the popup destroys the badge
 * copy.
 */
using UnityEngine;

/// <summary>
/// 成就展示界面 
/// </summary>
public class SingleAchieveDetailView : MonoBehaviour {
	
	private Transform m_tranform;
	private Transform m_cancel;
	private Transform m_equip;// 装备成就
	private Transform m_equipped;// 已装备成就
	private Transform m_neikuang;
	private Transform m_achieveItem;
	
	private UILabel m_medalDes;// 勋章说明文本
	private UILabel m_unlockDes;// 解锁条件文本
	private UILabel m_equipEffectDes;// 装备效果文本
	private int m_templateId;

	public Transform m_achievePrefab;
	void Awake()
	{
		m_tranform = this.transform;
		
		m_cancel = m_tranform.Find("closeBtn");
		m_equip = m_tranform.Find("equipBtn");
		m_equipped = m_tranform.Find("equippedBtn");
		m_neikuang = m_tranform.Find("neikuang");

		m_medalDes = m_tranform.Find("neikuang/medalDes").GetComponent<UILabel>();
		m_unlockDes = m_tranform.Find("ScrollView1/unlockDes").GetComponent<UILabel>();
		m_equipEffectDes = m_tranform.Find("ScrollView2/equipEffectDes").GetComponent<UILabel>();
		
		Listener();
		
		Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_ChangeAchievement_Success, this, new NotifyCallBack(changeAchieveSuccess));
		
		Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_SingleAchieveDataChanged, this, new NotifyCallBack(singleAchieveDataChanged));
	}
	
	// 监听方法
	void Listener()
	{
		// 关闭按钮
		UIEventListener.Get(m_cancel.gameObject).onClick =OnCancel;
		// 关闭已装备按钮
		UIEventListener.Get(m_equipped.gameObject).onClick =OnCancel;
		
		// 装备按钮
		UIEventListener.Get(m_equip.gameObject).onClick = new UIEventListener.VoidDelegate(OnEquip);
	}
	void OnDisable()
	{
		DestroyMedal();
	}
	
	// 初始化
	public void initView(int templateId)
	{
		m_templateId = templateId;
		AchieveTemplate achieve = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[templateId];
		
		m_medalDes.GetComponent<UILabel>().text = achieve.MedalDes;
		m_unlockDes.GetComponent<UILabel>().text = achieve.UnlockDes;
		m_equipEffectDes.GetComponent<UILabel>().text = achieve.EquipEffectDes;
		
		m_achieveItem = Instantiate(m_achievePrefab, Vector3.zero, Quaternion.identity) as Transform;
		m_achieveItem.parent = m_neikuang;
		m_achieveItem.localScale=Vector3.one;
		m_achieveItem.localPosition=new Vector3(0, 45, 0);
		m_achieveItem.name=achieve.TemplateId.ToString();
		
		// JustShow and the disabled collider keep the copy from opening another detail view when
		// tapped.
		m_achieveItem.GetComponent<SingleAchieveView>().JustShow(achieve.TemplateId);
		m_achieveItem.GetComponent<BoxCollider>().enabled = false;
		updateEquipBtn();
	}
	
	void updateEquipBtn()
	{
		// When AchieveMgr has no entry for this id, only the equipped button shows; it is wired to
		// OnCancel, so it just closes the popup.
		if(Singleton<AchieveMgr>.Instance().Data.ContainsKey(m_templateId))
		{
			bool isEquipped = Singleton<AchieveMgr>.Instance().Data[m_templateId].isEquipped;
			m_equip.gameObject.SetActive(!isEquipped);
			m_equipped.gameObject.SetActive(isEquipped);
			
		}
		else
		{
			m_equip.gameObject.SetActive(false);
			m_equipped.gameObject.SetActive(true);
		}
	}
	
	// 关闭
	void OnCancel(GameObject button)
	{
		gameObject.SetActive(false);
	}
	
	// 装备
	void OnEquip(GameObject button)
	{
		MonoSingleton<NetMgr>.Instance().RequestChangeAchievement(m_templateId);
	}
	
	void DestroyMedal()
	{
		if(m_achieveItem!=null)
		{
			DestroyObject(m_achieveItem.gameObject);
		}
	}
	
	void changeAchieveSuccess(object obj)
	{
		Debuger.Log("Change Achieve Success!!");
		// Each instance registers in Awake, so only an active one reacts to the success message.
		if(!gameObject.activeSelf)
			return;
		Singleton<UIPopsMgr>.Instance().CreateNormalPop("EquipSuccess");
		// AchieveMgr is updated before the button refresh and the broadcast, so both see the new
		// equipped state.
		Singleton<AchieveMgr>.Instance().changeAchieve(m_templateId);
		updateEquipBtn();
		
		Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_SingleAchieveDataChanged, m_templateId);
		OnCancel(null);
	}
	
	void singleAchieveDataChanged(object obj)
	{
		// Returns only when the popup is inactive and the id differs; an active popup handles
		// every id.
		if(!gameObject.activeSelf && (int)obj != this.m_templateId)
			return;
		// If the entry for this id is gone, the popup hides instead of refreshing.
		if(!Singleton<AchieveMgr>.Instance().Data.ContainsKey(m_templateId))
		{
			gameObject.SetActive(false);
			return;
		}
		updateEquipBtn();
	}
}
