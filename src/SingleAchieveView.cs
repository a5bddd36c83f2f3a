/*
 * Shows one achievement badge in one of two modes. initView binds the badge to an id and an
 * optional callback, draws it and calls freshView. freshView shows it in full colour with the
 * equip tag when AchieveMgr has the entry and it has been tipped; otherwise it greys the badge and
 * shows the dark overlay. JustShow draws a display-only copy in full colour. Its isJustShow flag
 * makes clicks and data-changed refreshes do nothing until freshView or initView clears it.
 */
using UnityEngine;

/// <summary>
/// 单个成就展示 
/// </summary>
public class SingleAchieveView : MonoBehaviour {
	private Transform m_cancel;
	private Transform m_equipTag;// 已装备标记
	private int m_templateId=-1;
//小图
	private UISprite m_nameBgSprite;
	//大图
	private UISprite m_iconBgSprite;
	private UISprite m_iconSprite;
	private UISprite m_iconSpriteDark;
	private UISprite m_iconCoverSprite;
	private UILabel m_name;
	private Utils.SimplePool<UISprite> m_starPool;

	private System.Action action=null;

	public Transform m_starPrefab;
	void Awake()
	{
		m_starPool = new Utils.SimplePool<UISprite>(m_starPrefab);
		m_iconBgSprite = transform.Find(@"layer1").GetComponent<UISprite>();
		m_iconSprite = transform.Find(@"layer2").GetComponent<UISprite>();
		m_iconSpriteDark = transform.Find(@"layer2/Sprite").GetComponent<UISprite>();
		m_iconCoverSprite = transform.Find(@"layer3").GetComponent<UISprite>();
		m_nameBgSprite = transform.Find(@"nameBg").GetComponent<UISprite>();
		m_name = transform.Find(@"name").GetComponent<UILabel>();
		
		m_equipTag = transform.Find(@"equipTag");
		
		UIEventListener.Get(this.gameObject).onClick = OnDetail;
		
		Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_SingleAchieveDataChanged, this, new NotifyCallBack(singleAchieveDataChanged));
	}

	bool isJustShow=false;
	public void JustShow(int id=-1)
	{
		isJustShow=true;
		// m_templateId is not set here, so a display-only copy keeps whatever id it already had.
		AchieveTemplate achieve = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];
		
		m_equipTag.gameObject.SetActive(false);
		if(achieve==null)
		{
			m_name.text="TEXT_NO_ACHIEVEMENT";
			m_iconSprite.color=FrameWork.Define.Gray;
			m_iconCoverSprite.spriteName="VIP_Kuang1";
		}
		else
		{
			m_iconCoverSprite.color=Color.white;
			m_iconBgSprite.color=Color.white;
			m_iconSprite.color=Color.white;
			m_nameBgSprite.color=Color.white;
			// NGUI reads the hex value as RGBA, so the name turns opaque yellow.
			m_name.color=NGUIMath.HexToColor(0xffff00ff);
			m_iconSpriteDark.color=Color.clear;
			

			m_name.text = achieve.Name;
			m_iconSprite.color=Color.white;
			m_iconSprite.spriteName = achieve.iconName;
			m_iconCoverSprite.spriteName = achieve.FaceIcon;
			
			addStar(achieve.Level);
			m_starPool.ForEach(i =>
			                   {
				i.color = Color.white;
			});
		}
	}

	public void initView(int id, System.Action _action=null)
	{
		isJustShow=false;
		m_templateId=id;
		action=_action;
		AchieveTemplate achieve = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];

		m_name.text = achieve.Name;
		m_iconSprite.spriteName = achieve.iconName;
		m_iconCoverSprite.spriteName = achieve.FaceIcon;
		addStar(achieve.Level);

		freshView();
	}

	void addStar(int level)
	{
		// The pool is emptied first so rebinding a badge does not stack stars from the previous
		// level.
		m_starPool.DestoryAll();

		float x=0;
		float y=0;
		float z=0;
		float circlex=0;
		float circley=0;
		float Radius=73;
		float offsetRadian, angle;
		float shear=Mathf.PI/5;
		for(int i=0; i<level; i++)
		{
			// Same layout as the reveal animation: level 4 gives offsets -1.5, -0.5, 0.5 and 1.5,
			// that is -54, -18, 18 and 54 degrees, placing stars at about (±59.1, 42.9) and
			// (±22.6, 69.4) on radius 73.
			offsetRadian = (float)(i-(((level&1)==0)?(Mathf.FloorToInt(level*0.5f)-0.5f):Mathf.FloorToInt(level*0.5f)));
			angle = offsetRadian * shear;
			
			x=circlex+Radius*Mathf.Sin(angle);
			y=circley+Radius*Mathf.Cos(angle);
			m_starPool.Create(i.ToString(), transform, new Vector3(x, y, z));
		}
	}


	public void freshView()
	{
		isJustShow=false;
		// Check runs first, and && skips Get when it fails.
		if(Singleton<AchieveMgr>.Instance().Check(m_templateId) && Singleton<AchieveMgr>.Instance().Get(m_templateId).isTipped)
		{
			m_iconCoverSprite.color=Color.white;
			m_iconBgSprite.color=Color.white;
			m_iconSprite.color=Color.white;
			m_nameBgSprite.color=Color.white;
			m_name.color=Color.white;
			m_iconSpriteDark.color=Color.clear;
			m_starPool.ForEach(i =>
			                   {
				i.color = Color.white;
			});
			
			m_equipTag.gameObject.SetActive(Singleton<AchieveMgr>.Instance().Get(m_templateId).isEquipped);
		}
		else
		{
			m_iconCoverSprite.color=Color.gray;
			m_iconBgSprite.color=Color.gray;
			m_iconSprite.color=FrameWork.Define.Gray;
			m_nameBgSprite.color=Color.gray;
			m_name.color=Color.gray;
			m_iconSpriteDark.color=Color.white;
			m_starPool.ForEach(i =>
			                   {
				i.color = Color.gray;
			});

			
			m_equipTag.gameObject.SetActive(false);
		}
	}
	
	void OnDetail(GameObject button)
	{
		if(!isJustShow)
		{
			// The badge must sit two levels below a node holding Pops/achieveDetail.
			Transform achieveDetail = transform.parent.parent.Find("Pops/achieveDetail");
			achieveDetail.gameObject.SetActive(true);
			achieveDetail.GetComponent<SingleAchieveDetailView>().initView(m_templateId);
			
			// The callback runs only after the detail popup has been opened and filled.
			if(action!=null)
				action();
		}
	}
	
	void singleAchieveDataChanged(object obj)
	{
		if(!gameObject.activeSelf && (int)obj != this.m_templateId)
			return;
		// Display-only copies ignore updates so they stay in full colour.
		if(isJustShow)
			return;
		freshView();
	}
}
