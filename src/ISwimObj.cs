/*
 * Abstract base for fish behaviour. It holds the per-fish state (type, config, id, hunter, dead,
 * boss and critical flags, on-screen visibility). Its public entry points delegate to abstract
 * hooks that subclasses implement. Awake calls _doInit. SetFishType then sets up the shadow,
 * assigns the type (which reloads the config), and calls _setFishLayer and _doInitAfter in that
 * order. DoSwimAnim clears the dead and critical flags before swimming. ObjDestroy stops movement
 * and hands the object back to FishPoolMngr.
 */
using UnityEngine;

/// <summary>     
/// 鱼的游动表现逻辑
/// </summary>
public abstract class ISwimObj : MonoBehaviour
{
    public GameObject Shadow;

	protected FrameWork.FishType			m_fishType 			;  //鱼的类型
    
    private bool 							m_isFishDead = false;  //鱼是否已经死亡
	
	private bool mIsBoss = false;//是否是Boss

    private bool mIsInScreen = true;//在屏幕内

	public bool mIsCritical = false;//是否暴击
	
	private int                             m_fishId            ;

	protected int                           m_hunterID          ;
											
	protected FishTemplate                  m_ft				;  //鱼的模板

    protected string mServeID = "-9999";//服务器的
    #region 私有变量
    /// <summary>
    /// Hit-flash tint: full red, with green and blue at 133/255 (about 0.52). Subclasses switch
    /// between this and m_white.
    /// </summary>
    protected Color m_red = new Color(1f, (133f / 255f), (133f / 255f), 1f);
    protected Color m_white = Color.white;
    #endregion
    #region 鱼的状态属性
    /// <summary>
    /// 鱼是否在屏幕内
    /// </summary>
    public bool IsInScreen { get { return mIsInScreen; } }

    /// <summary>
    /// 鱼是否已经死亡
    /// </summary>
    public bool IsFishDead
    {
        get
        {
            return m_isFishDead;
        }

        set
        {
            m_isFishDead = value;
        }
    }

    /// <summary>
    /// 是否是Boss
    /// </summary>
    public bool IsBoss
    {
        get
        {
            return mIsBoss;
        }
        set
        {
            mIsBoss = value;
        }
    }

    //鱼的ID
    public int FishId
    {
        get
        {
            return m_fishId;
        }

        set
        {
            m_fishId = value;
        }
    }

    //打死此鱼的玩家ID
    public int hunterID
    {
        get
        {
            return m_hunterID;
        }

        set
        {
            m_hunterID = value;
        }
    }

    /// <summary>
    /// 鱼当前位置
    /// </summary>
    public virtual Vector3 Position { get { return transform.position; } }

    /// <summary>
    /// 鱼的配置
    /// </summary>
    public FishTemplate FishConfig
    {
        get
        {
            return m_ft;
        }

        private set
        {
            m_ft = value;
        }
    }

    /// <summary>
    /// 鱼的类型
    /// </summary>
    public FrameWork.FishType FishType
    {
        get
        {
            return m_fishType;
        }

        set
        {
            m_fishType = value;
            // Setting the type also refreshes m_ft from the template table, keyed by the enum's
            // int value, so FishConfig always matches the current type.
            m_ft = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[((int)m_fishType)];
        }
    }
    #endregion

    protected abstract void _doInit();

    protected abstract void _doSwinAnim();

    protected abstract void _doDieAnim(int _money);

    protected abstract void _onDestroy();

    protected abstract void _setFishLayer(int orderInLayer = 0);

    private void Awake()
    {
        _doInit();
    }

    /// <summary>
    /// 设置鱼的类型和渲染顺序
    /// </summary>
    /// <param name="typ"></param>
    /// <param name="order"></param>
    public void SetFishType(FrameWork.FishType typ, int order)
    {

        if (Shadow != null)
        {
            // Hides the shadow when IS_LOW_MECHINE is set and shows it otherwise.
            Shadow.SetActive(!FrameWork.Define.IS_LOW_MECHINE);
            Shadow.GetComponent<tk2dSprite>().SortingOrder = 20;
            // Fish in FishKingList get a fully opaque shadow. Every other type gets alpha 0.45.
            if (FishPoolMngr.Instance().FishKingList.Contains(typ))
                Shadow.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 1);
            else
                Shadow.GetComponent<tk2dSprite>().color = new Color(255, 255, 255, 0.45f);
        }

        // Must run before _setFishLayer, because layer calculations such as NormalFish's read
        // FishConfig.FishDepth.
        FishType = typ;

        _setFishLayer(order);

        _doInitAfter();
    }

    protected abstract void _doInitAfter();

    /// <summary>
    /// 进入屏幕可见
    /// </summary>
    private void OnBecameVisible()
    {
        // Unity renderer visibility callback. mIsInScreen starts true, so a fish counts as on
        // screen until its renderer first becomes invisible.
        mIsInScreen = true;
    }

    /// <summary>
    /// 出屏幕不可见
    /// </summary>
    private void OnBecameInvisible()
    {
        mIsInScreen = false;
    }

    /// <summary>
    /// 开始游动动画
    /// </summary>
    public void DoSwimAnim()
    {
        // Pooled fish are reused, so flags left over from an earlier death are cleared before
        // swimming again.
        IsFishDead = false;
		mIsCritical = false;

        _doSwinAnim();
    }

    public abstract void _doSync(Vector3 pos, float bornTime, float leftTime, long time, string clip);

    public abstract void _doSync(Vector3 pos, float bornTime, float leftTime, System.DateTime time, string clip);

    /// <summary>
    /// 任何方式被打死
    /// </summary>
    public void DoDieAnim(int money)
    {
        _doDieAnim(money);
    }

    /// <summary>
    /// 销毁Obj
    /// </summary>
    public void ObjDestroy()
    {
        // Any exception from the hoMove calls is swallowed. The finally block still marks the fish
        // dead and returns it to the pool, whatever the movement component did.
        try
        {
            GetComponent<hoMove>().Stop();
            GetComponent<hoMove>().Reset();
            GetComponent<hoMove>().enabled = false;
        }
        catch
        {
        }
        finally
        {
            IsFishDead = true;
			mIsCritical = false;
            FishPoolMngr.Instance().DestroyFish(this.gameObject);
        }
    }

    private void OnDisable()
    {
        // Clears the critical flag when the object is disabled, so a pooled fish does not carry it
        // into its next use.
        mIsCritical = false;
    }

    protected abstract void _onHit();

    /// <summary>
    /// 被子弹碰撞时
    /// </summary>
    public void OnBulletHit()
    {
        _onHit();
    }

}
