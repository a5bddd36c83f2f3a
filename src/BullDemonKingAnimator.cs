/*
 * Drives one boss on its parent's path through iMove. It plays an idle voice line every 17 seconds
 * while idling, and its skill shakes the camera and reports the hit. When attacked, it launches
 * shadow copies along the same path and disables its collider for a while. It also handles the
 * death and escape effects, a UI countdown, and spawning boss parts from a pool onto part paths.
 * Several coroutines share the animator, camera and collider, and their waits set the timing of
 * each sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Boss：黑暗贝吉塔Boss行为控制器
/// </summary>
public class BullDemonKingAnimator : BossObj {

    /// <summary>
    /// 黑暗贝吉塔影子对象
    /// </summary>
    public GameObject m_bullShadow;

    /// <summary>
    /// 倒计时对象
    /// </summary>
    public GameObject m_countDown;

    /// <summary>
    /// 死亡岩石特效对象
    /// </summary>
    public GameObject m_rockExplosion;

    /// <summary>
    /// 光芒特效对象
    /// </summary>
    public GameObject m_LightRim;

    //贝吉塔黑暗王的移动属性
    private iMove bullIMove;

    //贝吉塔黑暗王所承受的子弹数
    private int bullUnderAttackNum;

    //贝吉塔默认出场时间
    private float bullTime;

    /// <summary>
    /// Time of the last idle voice line or skill. Update and BossSkill reset it, so both restart
    /// the 17-second wait.
    /// </summary>
    private float bullStartTime;
    
    private float bullNowTime;

    //贝吉塔的死亡特效
    private BullDemonDeath bullDeath;

    //播放效果
    private Transform effect;
    private Transform effect_2;

    //特效父物件
    private GameObject m_parent;

    //Boss贴图
    private SpriteRenderer m_spriteRender;

    //获取主场景的摄像机
    private Camera m_camera;
    //路径容器
    private PathManager m_bullPath;

    //考虑倒计时面板，所以需要获取相对的UIRoot后生成倒计时面板为好
    private GameObject m_parentUIRoot;
    //Bossmaterial贴图，用于当做溶解背景
    private Material m_mat;
    //技能类型
    private Skill m_skill;

    //技能伤害出现位置
    public Vector3 m_skillPos = new Vector3(2, -2, 0);
 

    #region 初始化参数
    /// <summary>
    ///初始化参数
    /// </summary>
    void Awake() {
        // The countdown panel is added under this object rather than the boss, so it lives in the
        // UI hierarchy.
        m_parentUIRoot = GameObject.Find("UI Root");
        m_bossBoxCollider = gameObject.GetComponent<BoxCollider>();
       
        // Fills the inherited field; bullIMove below reads the same parent component and is the
        // one most methods drive.
        m_bossIMove = gameObject.GetComponentInParent<iMove>();
        
        m_camera = Camera.main;

        m_parent = FishNetPoolMngr.Instance().gameObject;

        m_spriteRender = gameObject.GetComponent<SpriteRenderer>();

        bullStartTime = Time.time;

        bullTime = 120;

        m_bossAnimator = gameObject.transform.GetComponent<Animator>();

        bullIMove = gameObject.transform.GetComponentInParent<iMove>();
        
        bullDeath = gameObject.GetComponent<BullDemonDeath>();

        bullUnderAttackNum = 0;

        // Kept low while alive; BullDieAni raises it to 800 so the death animation draws above
        // everything else.
        m_spriteRender.sortingOrder = 20;
    }
    #endregion

    #region Boss路径同步
    /// <summary>
    /// Places the boss and starts its movement. With isSync, the boss jumps to pos, and the x
    /// offset from the previous waypoint is kept in sizeToAdd_x. For example, pathPoint 5 becomes
    /// 4, the offset is taken from waypoints[3], and currentPoint is set to 5. Without isSync, the
    /// boss starts at waypoint 0 and currentPoint is pathPoint plus 1.
    /// </summary>
    public override void SetPath(int bossId, PathManager pathObj, bool isSync, int pathPoint, Vector3 pos, float speed) {
        try {
            bossID = bossId;
            Transform bullOBJ = transform.parent.transform;

            if (isSync) {
                if (pathPoint > 1) {
                    pathPoint--;
                }
                float deltaX = pos.x - pathObj.waypoints[pathPoint - 1].position.x;
                bullIMove.sizeToAdd_x = deltaX;
                bullOBJ.position = pos;
                bullIMove.moveToPath = true;
            } else {
                bullOBJ.position = pathObj.waypoints[0].position;
            }
            bullIMove.currentPoint = pathPoint + 1;
            bullIMove.speed = speed;
            bullIMove.onStart = true;
            bullIMove.Start();
        } catch (System.Exception e) {
            // Failures, such as an out-of-range waypoint index, are logged instead of propagating
            // to the caller.
            Debuger.Log("error =====" + e);
        }
    }
    #endregion

    #region 手动播放每一秒的音频
    /// <summary>
    /// 更新
    /// </summary>
    void Update() {

        //播放每隔一段时间的语音
        bullNowTime = Time.time;
        // The timer only resets once a line plays. If the boss is busy after 17 seconds, the line
        // plays on the first later frame where it is back in BullIdle.
        if (bullNowTime - bullStartTime > 17f) {
            if (m_bossAnimator.GetCurrentAnimatorStateInfo(0).IsName("BullIdle")) {
                //播放符合语境的音频
                MusicMngr.Instance().PlayRandomWordsByNmw();
                bullStartTime = Time.time;
            }
        }
    }
    #endregion

    #region NGUI事件触发使用子弹攻击贝吉塔王时响应
    /// <summary>
    /// 碰撞检测如果是子弹
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("bullet")) {
        }
    }
    #endregion

    #region Boss抵挡所有的子弹
    /// <summary>
    /// 抵挡子弹
    /// </summary>
    public void BullUnderAttack() {
        // Starts the shadow sequence, which also disables the collider for 4.6 seconds.
        BullCreateShadow(2);
    }
    #endregion

    #region Boss死亡

    /// <summary>
    /// 覆写死亡
    /// </summary>
    public override void BossDie() {
        // The parent is moved to the world origin so the death plays at screen center. The fire
        // effect is parented to the camera, 2 units in front of it.
        m_bossAnimator.SetTrigger("bullDie");
        m_bossAnimator.transform.parent.position = Vector3.zero;

        Transform effect1 = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.ROUNDFIRE, new Vector3(0, 0, 2),m_camera.transform);
        ParticleLayer skillEffect1 = effect1.GetComponent<ParticleLayer>();
        skillEffect1.OnSpawn("BossEffectPools", 3.0f);
    }

    /// <summary>
    /// 播放死亡动画与声效
    /// </summary>
    public void BullDieAni() {
        //Boss停止移动
        bullIMove.Stop();
        //碰撞体消失
        m_bossBoxCollider.enabled = false;
        //提高Boss渲染层级
        m_spriteRender.sortingOrder = 800;
        //播放贝吉塔死亡声线
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_012_NMW_SPECH, false);

        // The coroutine re-fires the die trigger after 0.5 seconds together with the death sound.
        // Its final 1.2-second wait leads to no further step.
        StartCoroutine(BullDeathEffect());
    }

    /// <summary>
    /// Boss死亡特效
    /// </summary>
    IEnumerator BullDeathEffect() {
        yield return new WaitForSeconds(0.5f);
        m_bossAnimator.SetTrigger("bullDie");
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_005_NMW_DEATH, false);
        yield return new WaitForSeconds(1.2f);
    }
    #endregion

    #region 死亡摄像机抖动
    /// <summary>
    /// 相机震动
    /// </summary>
    /// <param name="lastTime"></param>
    public void BullDieShakeCamera(float lastTime = 0.5f) {
        //野蛮震动
        iTween.ShakePosition(m_camera.gameObject, iTween.Hash("amount", new Vector3(0.5F, 0.5F, 0), "time", lastTime));
    }
    #endregion

    #region 死亡岩石震动
    /// <summary>
    /// 死亡岩石效果
    /// </summary>
    public void BullDeathEffectRock() {
        //在特效父物件下创建光芒特效
        GameObject deathLight = NGUITools.AddChild(m_parent, m_LightRim);
        // The light flash sits 1.5 units above the boss and is destroyed after 1 second. The rock
        // burst follows 0.8 seconds later, 0.6 units above the boss, and lasts 3.5 seconds.
        deathLight.transform.position = gameObject.transform.position;
        deathLight.transform.position += new Vector3(0, 1.5f, 0);
        ParticleLayer lightParticle = deathLight.GetComponent<ParticleLayer>();
        StartCoroutine(BullDeathEffectRockDelay());
        lightParticle.Play();
        GameObject.DestroyObject(deathLight, 1f);
    }
    IEnumerator BullDeathEffectRockDelay() {
        yield return new WaitForSeconds(0.8f);

        //在特效父物件下创建岩石特效
        GameObject deathRock = NGUITools.AddChild(m_parent, m_rockExplosion);
        deathRock.transform.position = gameObject.transform.position;
        deathRock.transform.position += new Vector3(0, 0.6f, 0);
        Animator deathRockAnimator = deathRock.GetComponent<Animator>();
        deathRockAnimator.SetTrigger("Explosion");
        GameObject.DestroyObject(deathRock, 3.5f);
        yield return new WaitForSeconds(2.5f);
    }
    #endregion

    #region 当玩家有半血逃脱的时候

    /// <summary>
    /// 当玩家半血逃脱的时候
    /// </summary>
    public override void BossSurvival() {
        //播放贝吉塔黑暗王存活动画
        m_bossAnimator.SetTrigger("bullSurvival");
    }

    /// <summary>
    /// 贝吉塔黑暗王存活动画的播放
    /// </summary>
    private void BullSurvivalAni() {

        //停止移动
        bullIMove.Stop();
        //碰撞体失效
        this.transform.GetComponent<BoxCollider>().enabled = false;

        // Stops the boss and disables its collider before the escape voice plays.
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_013_NMW_SPECH, false);
    }
    #endregion

    #region 贝吉塔黑暗王的技能
    /// <summary>
    /// 贝吉塔的技能
    /// </summary>
    public override void BossSkill(Skill skill) {
        // The skill only runs from the idle or under-attack states. In any other state the call
        // does nothing, and m_skill keeps its previous value.
        if ((m_bossAnimator.GetCurrentAnimatorStateInfo(0).IsName("BullIdle")) || (m_bossAnimator.GetCurrentAnimatorStateInfo(0).IsName("BullUnderAttack"))) {
            MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_011_NMW_SPECH, false);

            bullStartTime = Time.time;
            bullIMove.Stop();
            //播放技能动画
            m_bossAnimator.SetTrigger("bullSkill_earthquake");
            // Lowers the game music to 0.5 for 2.3 seconds so the skill voice is heard, then sets
            // it to 0.8.
            StartCoroutine(PlayBossSoundDelay());
            if (Singleton<GameMgr>.Instance().IsRotated) {
                m_skillPos.x = 2;
            } else {
                m_skillPos.x = 2;
            }
            // Stored for PlayBossSkillEffect, which passes it to the hit notification when the
            // ground fire spawns.
            m_skill = skill;
        }
    }

    /// <summary>
    /// 播放黑暗王技能效果
    /// </summary>
    public void PlayBossSkillEffect() {
        // Spawns the ground fire at m_skillPos under the boss, with a 2-second argument to the
        // pool, then runs the hit sequence.
        effect = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.BULLSKILLGROUNDFIRE, m_skillPos, transform);
        ParticleLayer normalFireEffect = effect.GetComponent<ParticleLayer>();
        normalFireEffect.OnSpawn("BossEffectPools", 2.0f);

        //create gradually hit animation
        StartCoroutine(BullHitPlayer(m_skill));
    }

    /// <summary>
    /// 播放Boss声音的延迟
    /// </summary>
    IEnumerator PlayBossSoundDelay() {
        MusicMngr.Instance().SetGameMusicVolume(0.5f);
        yield return new WaitForSeconds(2.3f);
        MusicMngr.Instance().SetGameMusicVolume(0.8f);
    }

    /// <summary>
    /// 播放相机的延迟
    /// </summary>
    IEnumerator BullHitPlayer(Skill skill) {
        // The hit is reported right away; the 1-second camera shake starts 0.3 seconds later.
        Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Boss_Skill_Hited, skill);
        yield return new WaitForSeconds(0.3f);
        iTween.ShakePosition(m_camera.gameObject, iTween.Hash("amount", new Vector3(0.5F, 0.5F, 10), "time", 1.0f, "oncomplete", "BullHitPlayerComplete"));
    }

    /// <summary>
    /// Boss镜头震动完成恢复
    /// </summary>
    void BullHitPlayerComplete() {
        // The shake moves the camera in z as well, so on completion the camera is put back at a
        // fixed (0, 0, -60) rather than its pre-shake position.
        m_camera.transform.position = new Vector3(0, 0, -60f);
    }
    #endregion

    #region 创造影子

    #region 向创造器发送消息创造影子
    /// <summary>
    /// 创造影子
    /// </summary>
    void BullCreateShadow(float speed) {
        StartCoroutine(BullShadowDelay());
    }

    /// <summary>
    /// Starts the shadows one waypoint ahead of the boss and wraps past 17 to 0; for example, point
    /// 5 gives 6, and point 17 gives 0.
    /// </summary>
    IEnumerator BullShadowDelay() {
        //获取Boss当前位置,从而确定影子生成的路径，然后替换影子身上的路径脚本

        FrameWork.Player currentPlayer = Singleton<GameMgr>.Instance().Self;
        int playerChair = currentPlayer.ChairId;

        int bullCurrentPoint = m_bossIMove.currentPoint;
        m_bullPath = m_bossIMove.pathContainer;
        bullCurrentPoint++;
        if (bullCurrentPoint > 17) {
            bullCurrentPoint = 0;
        }

        //生成影子
        Transform shadowTransForm = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.SHADOW,Vector3.zero, m_parent.transform);
        GameObject shadow = shadowTransForm.gameObject;
        for (int i = 0; i < shadow.transform.childCount; i++) {
            Transform tempChild = shadow.transform.GetChild(i);
            // For chairs above 1, each shadow's first child is turned 180 degrees about x to match
            // that player's flipped view.
            if (playerChair > 1) {
                Vector3 eulerAngles = tempChild.GetChild(0).localEulerAngles;
                tempChild.GetChild(0).localEulerAngles = new Vector3(eulerAngles.x + 180f, eulerAngles.y, eulerAngles.z);
            }
            iMove shadowMove = tempChild.GetComponent<iMove>();
            shadowMove.pathContainer = m_bullPath;
            // Child i starts i units left of the waypoint, and its path offset is i × 60.5, so the
            // shadows trail in a row.
            tempChild.position = m_bullPath.waypoints[bullCurrentPoint].position - new Vector3(i * 1, 0, 0);
            shadowMove.currentPoint = bullCurrentPoint;

            //是否移动至路径点（将移动至路径点关闭，则启用同步加速后的移动速度）
            shadowMove.moveToPath = true;
            //设置速度为5f
            shadowMove.speed = 5f;

            shadowMove.sizeToAdd_x = i * 60.5f;
            shadowMove.Start();
            BullShadow bullShadowTemp = tempChild.GetComponent<BullShadow>();
            bullShadowTemp.ShadowItemSet(false, bullCurrentPoint, gameObject.transform.parent);
        }
        // The boss cannot be hit while the shadows run; BullFade turns the collider back on after
        // 4.6 seconds.
        m_bossBoxCollider.enabled = false;

        BullFade(4.6f);
        //generate bull demon king shadow sound
        yield return new WaitForSeconds(0.5f);
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_009_NMW_SPECH, false);
    }
    #endregion

    #region Boss透明度白影功能

    /// <summary>
    /// 延迟后恢复碰撞体属性
    /// </summary>
    public void BullFade(float time = 0f) {
        // Only re-enables the collider after the delay. A time of 0 starts nothing, so the
        // collider keeps its current state.
        if (time != 0) {
            StartCoroutine(BullFadeDelay(time));
        }
    }

    IEnumerator BullFadeDelay(float m_time) {
        yield return new WaitForSeconds(m_time);
        m_bossBoxCollider.enabled = true;
    }

    /// <summary>
    /// 贝吉塔王显现
    /// </summary>
    public void BullShowUp() {
        Color color = m_spriteRender.color;
        color.a = 1;
        m_spriteRender.color = color;
    }

    #endregion 

    #endregion

    #region 倒计时
    /// <summary>
    /// The countdown is added under UI Root at local (0, 2, 0) and starts counting from countTime
    /// seconds.
    /// </summary>
    public void StartCountDown(float countTime = 10f) {
        GameObject countDown = NGUITools.AddChild(m_parentUIRoot, m_countDown);
        countDown.transform.localPosition = new Vector3(0, 2, 0);
        UICountDown tempCountDown = countDown.GetComponent<UICountDown>();
        tempCountDown.OnStart(countTime);
    }
    #endregion

    #region 创建Part
    /// <summary>
    /// Part ids start at 1, so part n uses path and pool index n minus 1.
    /// </summary>
    public override void CreateBossPart(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f) {
        StartCoroutine(CreateBossPartDelay(partId, pos, isSync, pathPoint, speed));
    }

    IEnumerator CreateBossPartDelay(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f) {
        //创建部件
        //获取路径
        GameObject bossObj = transform.parent.gameObject;
        PathManager bossPartPath = FishPathMngr.Instance().GetBossPartPath(partId - 1);
        Vector3 startWaypoints = bossPartPath.waypoints[0].position;
        // The boss plays its under-attack animation 0.5 seconds before any part effect appears.
        m_bossAnimator.SetTrigger("bullUnderAttack");

        yield return new WaitForSeconds(0.5f);
       
        //播放BOSS放技能的特效
        if (!isSync) {
            // Only unsynced spawns show the electric burst and the fly effect, adding about 2.7
            // seconds before the part appears.
            Transform bossElectric = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.ELECTRIC,Vector3.zero,bossObj.transform);
            ParticleLayer normalElectric = bossElectric.GetComponent<ParticleLayer>();
            normalElectric.OnSpawn("BossEffectPools", 0.7f);
            yield return new WaitForSeconds(1.0f);
            //播放BOSS部件飞行特效
            Transform partParticle = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.BULLPARTEFFECTFLY, Vector3.zero, gameObject.transform);

            ParticleSystem bossFlyParticle = partParticle.GetChild(0).GetComponent<ParticleSystem>();
            int defaultNum = bossFlyParticle.maxParticles;
            // Emission is zeroed and the layer stopped while the effect moves to the boss. This
            // way no particles trail from its spawn point, and the limit is restored 0.2 seconds
            // later before it flies to the path start.
            bossFlyParticle.maxParticles = 0;
            ParticleLayer partFlyParticle = partParticle.GetComponent<ParticleLayer>();
            partFlyParticle.Stop();
            partParticle.position = bossObj.transform.position;
            yield return new WaitForSeconds(0.2f);
            //新建Boss粒子特效
            bossFlyParticle.maxParticles = defaultNum;
            partFlyParticle.Play();
            partParticle.GetComponent<FlyObj>().FlyTo(startWaypoints, 0.5f);
            yield return new WaitForSeconds(1.5f);
        }

        Transform trans_Part = FishPoolMngr.Instance().CreateBossPartFromPool(partId - 1);
        //获取组件
        iMove move = trans_Part.GetComponent<iMove>();
        NormalFish nfish = trans_Part.GetComponent<NormalFish>();
        nfish.FishId = partId;
        nfish.FishType = FrameWork.FishType.Boss;
        nfish.IsFishDead = false;
        // Tags the pooled part as a boss fish with a live state before it is placed.
        nfish.SetFishType(nfish.FishType, 2);
        move.pathContainer = bossPartPath;
        // An unsynced part starts at waypoints[pathPoint]; a synced one starts at waypoint 0.
        if (!isSync) {
            startWaypoints = bossPartPath.waypoints[pathPoint].position;
        }else{
            startWaypoints = bossPartPath.waypoints[0].position;
        }
        trans_Part.position = startWaypoints;

        move.currentPoint = pathPoint;
        // The part is left stopped at its start point, with only its speed set here.
        move.Stop();
        move.speed = speed;
    }
    #endregion

    /// <summary>
    /// 恢复走动
    /// </summary>
    public override void ReWalking() {
        // Resumes the path from where it stopped, heading back to the path first.
        bossIMove.moveToPath = true;
        bossIMove.StartMove();
    }
}
