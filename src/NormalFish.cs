/*
 * BuffObj keeps a timed effect object following a fish until its time runs out. NormalFish is the
 * standard fish. It keeps at most one buff per resource path and ticks those buffs every frame. It
 * runs freeze and slow timers against hoMove and draws hits with a short red flash. When the
 * current guide page matches certain fish types, one fish claims the shared guide flag and steers
 * the guide UI toward itself until released. On death it stops, plays a death animation, raises
 * its sorting order, shows the coin effect, and after a delay returns itself to the pool.
 */
using System;
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An effect object tied to a fish transform. It stays visible and follows the fish while showTime
/// is positive.
/// </summary>
public class BuffObj<T>
{
    public T key;
    public GameObject go;
    public float showTime;
    public Transform parFish;

    public BuffObj(T k, GameObject g, float t, Transform par)
    {
        key = k;
        go = g;
        showTime = t;
        parFish = par;
    }

    /// <summary>
    /// Counts down by dt. The buff ends once time reaches zero or the fish is inactive; otherwise
    /// the effect is shown at the fish position with z flattened to 0. Example: showTime 0.1 and dt
    /// 0.2 gives -0.1, so End runs.
    /// </summary>
    public void Update(float dt)
    {
        if (showTime > 0)
        {
            showTime -= dt;
        }

        if (showTime <= 0 || parFish.gameObject.activeInHierarchy == false)
        {
            End();
            return;
        }

        go.SetActive(true);
        var temppos = parFish.position;
        temppos.z = 0;
        go.transform.position = temppos;
    }

    public void End()
    {
        // A value of -1 keeps later Update calls ending the buff, until AddBuff raises showTime
        // again.
        showTime = -1;
        if (this == null)
        {
            return;
        }
        go.SetActive(false);
    }
}

[AddComponentMenu("Game/NormalFish")]
public class NormalFish : ISwimObj
{
    #region Field

    protected GameObject    _childObj           ;
    protected tk2dSprite    _tk2DSprite         ;
    protected Quaternion    _parentRotation     ;
    protected Quaternion    _childRotation      ;
    private bool            m_isAnimatorControl ;
    protected float         m_onFrezonTime      ;
    protected float         m_onSpeedDownTime   ;
    public bool             IsSelectGuide       ;

    /// <summary>
    /// Keyed by resource path. Ending a buff only hides it; the entry and its object stay here for
    /// reuse.
    /// </summary>
    public Dictionary<string, BuffObj<string>> BuffObjDic = new Dictionary<string, BuffObj<string>>();
    public void AddBuff(string path, float time)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (IsFishDead)
        {
            return;
        }

        if (time <= 0)
        {
            return;
        }
        // An existing buff keeps the longer of its remaining time and the new time. With 1.5 s
        // left, adding 3 gives 3 and adding 1 keeps 1.5. An ended buff (-1) is revived with the
        // new time.
        if (BuffObjDic.ContainsKey(path))
        {
            BuffObjDic[path].showTime = Math.Max(BuffObjDic[path].showTime, time);
        }
        else
        {
            // The effect is parented under EffectMngr rather than the fish. BuffObj.Update copies
            // the fish position each frame instead.
            var go = Instantiate(Resources.Load<GameObject>(path));
            go.transform.parent = EffectMngr.Instance().transform;
            BuffObjDic[path] = new BuffObj<string>(path, go, time, transform);
        }
    }

    public void RemoveBuff(string path)
    {
        if (BuffObjDic.ContainsKey(path) && BuffObjDic[path] != null)
        {
            BuffObjDic[path].End();
        }
    }

    public void ClearAllBuff()
    {
        // Ends every buff but keeps the dictionary entries.
        Utils.ForEach(BuffObjDic, (k, v) => { v.End(); });
    }
    #endregion

    #region MonoBehaviour

    void Awake()
    {
        // Resolves the child sprite objects and then subscribes to the swim-out message.
        _doInit();

        Listener();
    }

    #endregion

    #region Event
	public GuideMgr m_guideMgr = Singleton<GuideMgr>.Instance();
	/// <summary>
	/// The first on-screen frame while guiding sends a switch message; after that, only
	/// hole-position refreshes are sent.
	/// </summary>
	private bool FirstGuideUI = true;
    /// <summary>
    /// Claims the guide only when the fish type matches the current guide page, no other fish holds
    /// the shared IsFishGuiding flag, and this fish has not claimed it yet. IsSelectGuide marks
    /// this fish as the holder.
    /// </summary>
    protected override void _doInitAfter()
    {
        //引导炸弹鱼
        if (m_fishType == FishType.fullScreen_Bomb && m_guideMgr.m_curGuidePage == GuidePage.FishBomb_29
            || m_fishType == FishType.Angry_Fish && m_guideMgr.m_curGuidePage == GuidePage.FishAngry_30
            || m_fishType == FishType.Fish_Boss_Play && m_guideMgr.m_curGuidePage == GuidePage.FishJuqing_31)
        {
            if (!m_guideMgr.IsFishGuiding)
            {
                if (!IsSelectGuide)
                {
                    m_guideMgr.IsFishGuiding = true;
                    IsSelectGuide = true;
                    Utils.Register(UIGameMsgType.UINotify_Open_BombSelect, this, OnGuide);
                }
            }
        }

        if (m_fishType == FishType.Fish_Huafei)
        {
            // Only renames the sprite object, choosing between two names by the CheckHFVip result.
            _tk2DSprite.name = Utils.CheckHFVip() ? "Huafeiyu_01" : "Huafeiyu_02";
        }
    }

    /// <summary>
    /// 引导结束
    /// </summary>
    private void OnGuide(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;
        // Only payload 6 releases this fish's hold on the guide and re-checks the guide queue.
        // Other values are ignored.
        if ((int)obj == 6)
        {
			m_guideMgr.IsFishGuiding = false;
            IsSelectGuide = false;
            m_guideMgr.CheckQuery();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void _doInit()
    {
        try
        {
            // Lookup order: a "Fish" child, whose Animator, if any, switches to Animator control;
            // then a "BullDemonKingAnimator" child; then the root itself. Any exception also falls
            // back to the root.
            if (transform.Find("Fish"))
            {
                _childObj = transform.Find("Fish").gameObject;
                if (_childObj.GetComponent<Animator>())
                {
                    m_isAnimatorControl = true;
                }
            }
            else if (transform.Find("BullDemonKingAnimator"))
            {
                _childObj = transform.Find("BullDemonKingAnimator").gameObject;
            }
            else
            {
                _childObj = gameObject;
            }
        }
        catch
        {
            _childObj = gameObject;
        }

        if (_childObj != null && _childObj.GetComponent<tk2dSprite>())
        {
            _tk2DSprite = _childObj.GetComponent<tk2dSprite>();
        }
        FirstGuideUI = true; 
        IsSelectGuide = false; 
        // Records both rotations as they stand at init time.
        _parentRotation = transform.rotation;
        _childRotation = _childObj.transform.rotation;
    }

    /// <summary>
    /// 监听
    /// </summary>
    protected void Listener()
    {
        // A swim-out broadcast makes every active, living fish call ChangeSpeed(2.0f) through
        // OnClear.
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Fish_Swim_Out, this, OnClear);
    }

    /// <summary>
    /// Resets pooled state on reuse: timers, any pending hit-flash or death coroutines, buffs,
    /// child tags and sprite tint.
    /// </summary>
    void OnEnable()
    {
        IsFishDead = false;
        m_onSpeedDownTime = 0;
        m_onFrezonTime = 0;
        StopAllCoroutines();
        ClearAllBuff();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.tag = "fish";
        }

        if (_tk2DSprite)
        {
            _tk2DSprite.color = m_white;
        }
    }

    void OnDisable()
    {
        // A fish disabled while holding the guide releases it and tells the guide UI to switch, so
        // the guide is not left waiting on a missing fish.
        if (m_guideMgr.IsFishGuiding && IsSelectGuide)
        {
            m_guideMgr.IsFishGuiding = false;
            IsSelectGuide = false;
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
            m_guideMgr.CheckQuery();
        }

        // Removal from the large-exp pool happens only while a game is playing.
        if (GameMgr.Instance().IsPlaying)
        {
            FishPoolMngr.Instance().RemoveFishFromLargeExpFishPool(this);
        }

        ClearAllBuff();
    }

    #endregion

    public void Frozen(float time)
    {
        // Keeps the longer freeze. With 2 s left, Frozen(1) leaves 2. Update does the actual
        // pausing.
        m_onFrezonTime = Mathf.Max(time, m_onFrezonTime);
    }

    public void SlowDown(float time)
    {
        if (GetComponent<hoMove>())
        {
            // Passes double originSpeed to ChangeSpeed and starts or extends the timer after which
            // Update restores originSpeed. Without a hoMove component nothing changes.
            float speed = transform.GetComponent<hoMove>().originSpeed * 2.0f;
            transform.GetComponent<hoMove>().ChangeSpeed(speed);
            m_onSpeedDownTime = Mathf.Max(time, m_onSpeedDownTime);
        }
    }

    protected virtual void OnClear(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (IsFishDead)
            return;
        try
        {
            // Failures are logged with the fish name rather than thrown.
            GetComponent<hoMove>().ChangeSpeed(2.0f);
        }
        catch (Exception e)
        {
            Debuger.LogError("@Fish : " + gameObject.name + "======" + e.ToString());
        }
    }

    protected override void _doSwinAnim()
    {
        // Animator-controlled fish need no swim call here.
        if (m_isAnimatorControl)
        {
        }
        else
        {
            tk2dSpriteAnimator tkAnim = _childObj.GetComponent<tk2dSpriteAnimator>();
            if (tkAnim != null)
            {
                tkAnim.Play("swim");
            }
        }
        // Re-enables the collider that NormalDie turns off, so the fish can be hit again.
        _childObj.GetComponent<BoxCollider>().enabled = true;
        IsFishDead = false;
    }

    protected override void _doDieAnim(int _money)
    {
        NormalDie(_money);
        //Fish Words
        MusicMngr.Instance().PlayRandomWordsByFish(FishType);
        MusicMngr.Instance().PlayFishCaught(FishType);
    }

    private void NormalDie(int _money)
    {
        // Releases the guide in the same way as OnDisable if this fish was holding it.
        if (m_guideMgr.IsFishGuiding  && IsSelectGuide)
        {
            m_guideMgr.IsFishGuiding = false;
            IsSelectGuide = false;
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
            m_guideMgr.CheckQuery();
        }

        // Stops movement and disables the collider, so the dying fish takes no more hits.
        transform.GetComponent<hoMove>().Stop();

        _childObj.GetComponent<BoxCollider>().enabled = false;
        if (m_isAnimatorControl)
        {
            _childObj.GetComponent<Animator>().SetTrigger("die");
        }
        else
        {
            tk2dSpriteAnimator tkAnim = _childObj.GetComponent<tk2dSpriteAnimator>();
            if (tkAnim != null)
            {
                tkAnim.Play("death");
            }
        }

        if (_tk2DSprite)
        {
            // 1200 plus the type value places the dying fish above the range _setFishLayer gives,
            // which is at most 640 when depth and order are non-negative.
            _tk2DSprite.SortingOrder = 1200 + (int)FishType;
        }

        // Shows the coin effect immediately; the fish is destroyed after the default 2-second
        // dieTime.
        StartCoroutine(CountSecond(0, _money));
    }

    /// <summary>
    /// Waits delayTime, shows the coin effect, waits dieTime, then returns the fish to the pool
    /// through ObjDestroy. The effect's last argument is false only for YQS_Fish_AllBomb.
    /// </summary>
    protected virtual IEnumerator CountSecond(float delayTime, int showNum, float dieTime = 2f)
    {
        yield return new WaitForSeconds(delayTime);
        if (FishType == FishType.YQS_Fish_AllBomb) //如果核弹鱼则播放场景特效
        {
            EffectMngr.Instance().ShowCoinScore(FishType, Position, m_hunterID, showNum, mIsCritical, false); //播放 "吃鱼播动画"(从鱼尸体播放动画到掉落奖池),
        }
        else
        {
            EffectMngr.Instance().ShowCoinScore(FishType, Position, m_hunterID, showNum, mIsCritical, true); //播放 "吃鱼播动画"(从鱼尸体播放动画到掉落奖池),
        }
        yield return new WaitForSeconds(dieTime);
        ObjDestroy();
    }

    protected override void _onDestroy()
    {

    }

    /// <summary>
    /// 设置鱼的渲染层次
    /// </summary>
    /// <param name="orderInLayer"></param>
    protected override void _setFishLayer(int orderInLayer = 0)
    {
        if (FishType == FishType.Boss)
            return; //Boss的动态层级SortingOrder要比普通鱼大
        int order;
        // Deeper fish and higher orders draw further back. Depth 3 with order 5 gives 640 - 30 -
        // 10 = 600.
        order = 640 - FishConfig.FishDepth * 10 - orderInLayer * 2;
        if (_tk2DSprite)
        {
            _tk2DSprite.SortingOrder = order;
        }
    }

    protected override void _onHit()
    {
        //iTween 有移速的鱼
        if (gameObject.GetComponent<iTween>())
        {
            return;
        }
        // No hit flash is shown in room 1100. Stopping by name before starting means each new hit
        // restarts the 0.5 s flash instead of stacking flashes.
        if (_tk2DSprite && GameMgr.Instance().RoomId != 1100)
        {
            StopCoroutine("OnHitDelay");
            StartCoroutine("OnHitDelay", 0.5f);
        }
    }

    /// <summary>
    /// Tints the sprite red for the given time and then back to white. If the fish is disabled
    /// mid-flash, OnEnable restores white.
    /// </summary>
    IEnumerator OnHitDelay(float time)
    {
        if (_tk2DSprite)
        {
            _tk2DSprite.color = m_red;
            yield return new WaitForSeconds(time);
            _tk2DSprite.color = m_white;
        }
    }

    void Update()
    {
        if (m_guideMgr.IsFishGuiding && IsSelectGuide)
        {
            // Viewport coordinates strictly inside (0,1) on both axes mean the fish is inside the
            // main camera's view.
            Vector3 vec = Camera.main.WorldToViewportPoint(transform.position);
            if (vec.x > 0 && vec.x < 1 && vec.y > 0 && vec.y < 1)
            {
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UINEWPLAYGUIDE) && !FirstGuideUI)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_GuideHolePos, vec);
                }
                else
                {
                    // The guide UI is not showing yet, or this is the first on-screen frame. Sends
                    // the fish's screen position to open or switch the guide and clears
                    // FirstGuideUI.
                    FirstGuideUI = false;
                    Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, (UICamera.currentCamera.WorldToScreenPoint(EffectMngr.Instance().SceneToUiPos(transform.position))));
                }
            }
            else
            {
                // Off screen, the guide UI is sent a null switch while it is showing.
                if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UINEWPLAYGUIDE))
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
                }
            }
        }

        // Pauses hoMove every frame while time remains. When time runs out, the timer is set to -1
        // and hoMove resumes once. With 0.5 s left and 0.02 s frames, about 25 frames pause and
        // then one resume follows.
        if (m_onFrezonTime > 0)
        {
            m_onFrezonTime -= Time.deltaTime;
            if (m_onFrezonTime <= 0)
            {
                m_onFrezonTime = -1;
                transform.GetComponent<hoMove>().Resume();
            }
            else
            {
                transform.GetComponent<hoMove>().Pause();
            }
        }

        if (m_onSpeedDownTime > 0)
        {
            // After one decrement reaches zero or below, the branch stops running, so originSpeed
            // is restored only once.
            m_onSpeedDownTime -= Time.deltaTime;
            if (m_onSpeedDownTime <= 0)
            {
                transform.GetComponent<hoMove>().ChangeSpeed(transform.GetComponent<hoMove>().originSpeed);
            }
        }

        if (!FrameWork.Define.IS_LOW_MECHINE && Shadow != null && GameMgr.Instance().IsPlaying)
        {
            // Keeps the shadow 0.8 units below the fish, or above it when the view is rotated.
            Shadow.transform.position = Position + 0.8f * ((GameMgr.Instance().IsRotated) ? Vector3.up : Vector3.down);
        }

        if (BuffObjDic.Count > 0)
        {
            Utils.ForEach(BuffObjDic, (k, v) => { v.Update(Time.deltaTime); });
        }

        // Per-frame hook for subclasses, run after the built-in timers and buffs.
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {

    }

    public override void _doSync(Vector3 pos, float bornTime, float leftTime, long time, string clip)
    {
    }

    public override void _doSync(Vector3 pos, float bornTime, float leftTime, DateTime time, string clip)
    {
    }

    public virtual void ChangeMat(string matPath, string shaderPath)
    {
    }
}
