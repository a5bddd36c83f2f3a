/*
 * Plays the reveal animation for one achievement badge. Awake caches the child layers, so it must
 * run before initView. initView reads the template by id, fills the name and sprites, collapses
 * the icon and name to zero scale and spins the object six full turns about Y in one second.
 * iTween then calls CloseEnd, which reads the template again by the stored id, lays out the stars,
 * grows the icon back, shows the name and swings the background layer.
 */
using UnityEngine;

public class SingleAchieveAni : MonoBehaviour {
	private Transform m_tranform;
	private int m_templateId;
//小图
	private UISprite m_nameBgSprite;
	private UILabel m_name;
	//大图
	private UISprite m_iconBgSprite;
	private UISprite m_iconSprite;
	private UISprite m_iconCoverSprite;

	public Transform m_starPrefab;
	void Awake()
	{
		m_tranform = this.transform;
		
		m_iconBgSprite = m_tranform.Find(@"layer1").GetComponent<UISprite>();
		m_iconSprite = m_tranform.Find(@"layer2").GetComponent<UISprite>();
		m_iconCoverSprite = m_tranform.Find(@"layer3").GetComponent<UISprite>();
		m_nameBgSprite = m_tranform.Find(@"nameBg").GetComponent<UISprite>();
		m_name = m_tranform.Find(@"name").GetComponent<UILabel>();
	}

	public void initView(int id)
	{
		m_templateId = id;
		AchieveTemplate achieve = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];

		m_name.text = achieve.Name;
		m_iconSprite.spriteName = achieve.iconName;
		
		m_iconSprite.gameObject.transform.localScale = Vector3.zero;
		m_nameBgSprite.gameObject.transform.localScale = Vector3.zero;
		m_name.gameObject.transform.localScale = Vector3.zero;
		
		m_iconCoverSprite.spriteName = achieve.FaceIcon;
		
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 2160, 0), "islocal", true,
		                                        "time", 1f, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "CloseEnd", "oncompletetarget", this.gameObject)
		                );
	}

	void addStar(int level)
	{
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
			// Offsets are centred on zero so the arc is symmetric about the vertical: level 3
			// gives -1, 0, 1 and level 2 gives -0.5, 0.5; each step is PI/5, or 36 degrees.
			offsetRadian = (float)(i-(((level&1)==0)?(Mathf.FloorToInt(level*0.5f)-0.5f):Mathf.FloorToInt(level*0.5f)));
			angle = offsetRadian * shear;
			
			// The angle is measured from straight up on a radius of 73, so level 3 places stars at
			// about (-42.9, 59.1), (0, 73) and (42.9, 59.1).
			x=circlex+Radius*Mathf.Sin(angle);
			y=circley+Radius*Mathf.Cos(angle);
			Transform star = Instantiate(m_starPrefab, Vector3.zero, Quaternion.identity) as Transform;
			star.parent = m_tranform;
			star.localScale=Vector3.one;
			star.localPosition=new Vector3(x, y, z);
			star.name=i.ToString();
		}
	}

	private void CloseEnd()
	{
		AchieveTemplate achieve = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[m_templateId];
		
		addStar(achieve.Level);
		
		iTween.ScaleTo(m_iconSprite.gameObject, new Vector3(1, 1, 0), 0.5f);

		m_nameBgSprite.gameObject.transform.localScale=new Vector3(0.5f, 0.5f, 0f);
		m_name.gameObject.transform.localScale=Vector3.one;

		iTween.RotateTo(m_iconBgSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -40), "islocal", true,
		                                                      "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		                
						

		// Delayed by the first swing's 0.5 seconds, so the layer turns to -40 and then to 100 in
		// sequence.
		iTween.RotateTo(m_iconBgSprite.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 100), "islocal", true,
		                                                       "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
	}
}
