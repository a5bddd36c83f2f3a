/*
 * Drives a bomb-type fish's swim, hit and death visuals on a child named Fish, which Awake caches
 * once. Death comes in through _doDieAnim, which settles the new-player guide, plays a sound for
 * the bomb type and then calls OnDie. OnDie raises the sprite's sorting order and dispatches on
 * FishType to one handler per bomb kind. Every handler stops the hoMove component, disables the
 * child's collider and starts the inherited CountSecond coroutine with the money. Hits tint the
 * sprite red for a second, and OnEnable restores white when the object is reused.
 */
using UnityEngine;
using System.Collections;
using FrameWork;

public class BombFish : NormalFish
{
    private Transform m_transform;
    /// <summary>
    /// Every method below reads this child's components, so a prefab without a child named Fish
    /// fails with a null reference on first use.
    /// </summary>
    private Transform m_childFish;

    void Awake()
    {
        m_transform = transform;
        m_childFish = m_transform.Find("Fish");

        Listener();
    }

    protected override void _doSwinAnim()
    {
        m_childFish.GetComponent<tk2dSpriteAnimator>().Play("swim");
        m_childFish.GetComponent<BoxCollider>().enabled = true;
        this.IsFishDead = false;
    }

    /// <summary>
    /// Only the fish chosen as the guide target ends the guide, and only while the guide is
    /// running. Both flags are cleared before the notify, so a later death does not repeat it.
    /// </summary>
    protected override void _doDieAnim(int _money)
    { 
        if (this.IsSelectGuide && m_guideMgr.IsFishGuiding)
        {
            m_guideMgr.IsFishGuiding = false;
            this.IsSelectGuide = false;
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
            Singleton<GuideMgr>.Instance().CheckQuery();

        }
        if (this.FishType == FishType.local_Bomb)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_020_LOCAL_BOMB, false);
        }
        if (this.FishType == FishType.fullScreen_Bomb)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_021_FULLSCREEN_BOMB, false);
        }
        if (this.FishType == FishType.fixScreen_Bomb)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_018_FIXSCREEN_BOMB, false);
        }

        // Passes isBomb false, so the local, full-screen and fix-screen handlers skip their effect
        // or their ProsFixScreenBombDie call on this path. Outside callers of OnDie get isBomb
        // true by default.
        this.OnDie(FishType, _money, false);
    }

    public void OnDie(FishType type, int money, bool isBomb = true, float time = 0.0f)
    {
        //先初始化鱼的图层
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            // 1200 sits above any order _setFishLayer gives for a non-negative depth and
            // orderInLayer, so the dying fish draws over ordinary fish.
            m_childFish.GetComponent<tk2dSprite>().SortingOrder = 1200;
        }
        // Types outside these five get only the sorting change above.
        switch (type)
        {
            case FishType.local_Bomb:
                this.OnLocalBombExplode(money, isBomb);
                break;
            case FishType.fullScreen_Bomb:
                this.OnFullScreenBombExplode(money, isBomb);
                break;
            case FishType.fixScreen_Bomb:
                this.OnFixScreenBombExplode(money, isBomb, time);
                break;
            case FishType.YQS_Fish_LimitedBomb:
                this.OnCashCowLocalBombDie(money, isBomb, time);
                break;
            case FishType.YQS_Fish_AllBomb:
                this.OnCashCowFullScreenBombDie(money, isBomb, time);
                break;
        }
    }

    private void OnLocalBombExplode(int money, bool isBomb)
    {
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        if (isBomb)
            EffectMngr.Instance().CreateLiLianChangEffect(LiLianChangEffect.JuBu_ZhaDan, 2.0f, transform.position);
        StartCoroutine(CountSecond(0.0f, money,2.0f));
    }

    private void OnFullScreenBombExplode(int money, bool isBomb)
    {
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        if (isBomb)
            EffectMngr.Instance().CreateLiLianChangEffect(LiLianChangEffect.QuanPing_ZhaDan, 2.0f, transform.position);
        StartCoroutine(CountSecond(0.0f, money,2.0f));
    }

    private void OnFixScreenBombExplode(int money, bool isBomb, float time = 0.0f)
    {
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        // Hands the delay and the bomb's position to the pool manager instead of creating a local
        // effect.
        if (isBomb)
            FishPoolMngr.Instance().ProsFixScreenBombDie(time, transform.position);
        StartCoroutine(CountSecond(0.0f, money,2.0f));
    }

    private void OnCashCowLocalBombDie(int money, bool isBomb, float time = 0.0f)
    {
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        // Creates its particle effect whether or not isBomb is set.
        EffectMngr.Instance().CreateParticleEffect(this.Position, EN_PREFAB_TYPE.TULONGDAO_EFFECT_01);
        StartCoroutine(CountSecond(0.0f, money, 2.0f));
    }

    private void OnCashCowFullScreenBombDie(int money, bool isBomb, float time = 0.0f)
    {
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        if (isBomb)
            EffectMngr.Instance().CreateParticleEffect(this.Position, EN_PREFAB_TYPE.TONGLEIZHADAN_EFFECT_01);
        StartCoroutine(CountSecond(0.0f, money, 2.0f));
    }

    protected override void _setFishLayer(int orderInLayer = 0)
    {
        // Example: FishDepth 3 and orderInLayer 5 give 640 - 30 - 10 = 600. Deeper fish and higher
        // orderInLayer values get lower orders and draw further back.
        int order = 640 - (FishConfig.FishDepth * 10) - orderInLayer * 2;
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().SortingOrder = order;
        }
    }

    protected override void _onHit()
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1100)        //新手场设置不能显示抖动效果
        {
            return;
        }
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            // The coroutine is stopped and started by the same string name, which StopCoroutine
            // needs in order to find it. Restarting it keeps the sprite red until one second after
            // the last hit.
            StopCoroutine("OnHitDelay");
            StartCoroutine("OnHitDelay", 1.0f);
        }       
    }

    IEnumerator OnHitDelay(float time)
    {
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().color = m_red;
            yield return new WaitForSeconds(time);
            m_childFish.GetComponent<tk2dSprite>().color = m_white;
        }
    }

    /// <summary>
    /// Deactivating an object stops its coroutines, so a fish disabled mid-tint would come back red
    /// without this reset.
    /// </summary>
    private void OnEnable()
    {
        m_childFish.GetComponent<tk2dSprite>().color = m_white;
    }
}
