using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeiRenYu : BossObj
{
    #region 初始化参数
    Transform parentObj;

    //特效父物件
    private GameObject m_parent;

    //MRY Boss本体在shader中透明度
    private Color m_mryColor;

    //Boss透明度的线程开始时间
    private float m_mryNowTime;

    //Boss计时器
    private float m_mryStartTime;

    #region 初始化参数
    /// <summary>
    ///初始化参数
    /// </summary>
    void Awake() {
        m_parent = FishNetPoolMngr.Instance().gameObject;

        parentObj = gameObject.GetComponentInParent<Transform>();

        m_bossAnimator = gameObject.GetComponent<Animator>();
        bossAnimator = gameObject.GetComponent<Animator>();
        m_bossBoxCollider = gameObject.GetComponent<BoxCollider>();
        //获取shader中透明度值
        m_bossSpriteRender = gameObject.GetComponent<SpriteRenderer>();
        bossHoMove = transform.parent.GetComponent<hoMove>();

        m_mryStartTime = Time.time;
    }
    #endregion

    #endregion

    #region 手动播放每一秒的音频

    /// <summary>
    /// 每隔一段时间播放语音
    /// </summary>
    void Update() {

        m_mryNowTime = Time.time;

        //播放每隔17秒播放一次音频，为一分钟4次语音
        if (m_mryNowTime - m_mryStartTime > 17f) {
            if (m_bossAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
                m_mryStartTime = Time.time;
                int randomValue = Random.Range(0, 2);
                if (randomValue == 0) {
                    MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_014_MRY_SPECH, false);
                } else {
                    MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_015_MRY_SPECH, false);
                }
            }
        }

        //MRY第一项测试
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A)) {
            CreateBossShadow();
        }
#endif
    }
    #endregion

    #region 技能进入
    /// <summary>
    /// 当玩家执行大招的时候
    /// </summary>
    public override void BossSkill(Skill bossSkill) {
        m_mryStartTime = Time.time;
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_017_MRY_SPECH, false);
        m_bossAnimator.SetTrigger("Attack");
        Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Boss_Skill_Hited, bossSkill);
    }
    #endregion

    #region 每帧播放的特效
    /// <summary>
    /// MRY受技能攻击的特效
    /// </summary>
    public void MRYSkillEffect() {

        //播放技能特效
        Transform mryAiXinTransForm = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.MEIRENYU_AIXIN, new Vector3(0, 1, 0),m_parent.transform);
        mryAiXinTransForm.position = parentObj.position;
        if (Singleton<GameMgr>.Instance().IsRotated) {
            mryAiXinTransForm.localEulerAngles += new Vector3(180, 180, 180);
        }
        ParticleLayer mryAixinTest = mryAiXinTransForm.GetComponent<ParticleLayer>();
        mryAixinTest.OnSpawn("BossEffectPools", 2f);
    }
    #endregion

    #region 覆写Boss死亡
    /// <summary>
    /// 覆写Boss死亡
    /// </summary>
    public override void BossDie() {
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_018_MRY_SPECH, false);
        m_bossBoxCollider.enabled = false;
        bossHoMove.Stop();
        SetMRYPosOnCenter();
        m_bossAnimator.SetTrigger("Die");
    }

    #endregion

    #region 覆写Boss存活
    /// <summary>
    /// 覆写Boss存活
    /// </summary>
    public override void BossSurvival() {
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_019_MRY_SPECH, false);

        bossHoMove.Stop();
        SetMRYPosOnCenter();

        m_bossAnimator.SetTrigger("Survival");
    }
    #endregion

    #region 创建部件
    /// <summary>
    /// 创建部件
    /// </summary>
    public override void CreateBossPart(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f) {
        Debuger.Log("产生Boss部件部件ID" + partId + "部件是否需要同步" + isSync);
        StartCoroutine(CreateBossPartDelay(partId, pos, isSync, pathPoint, speed));
    }

    IEnumerator CreateBossPartDelay(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f) {
        //获取路径
        GameObject bossObj = transform.parent.gameObject;

        yield return new WaitForSeconds(0.1f);

        /*
         * 部件数量多于路径数量，路径只有4个，按部件ID循环使用
         */
        int bossPathNum = partId - 1;
        bossPathNum = bossPathNum % 4;

        PathManager bossPartPath = FishPathMngr.Instance().GetBossPartPath(bossPathNum);

        if (!isSync) {
            Transform mryPartFlyObj = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.MRY_PARTFLY, Vector3.zero, m_parent.transform);

            ParticleSystem mryFlyParticle = mryPartFlyObj.GetChild(0).GetComponent<ParticleSystem>();
            int defaultNum = mryFlyParticle.maxParticles;
            mryFlyParticle.maxParticles = 0;

            ParticleLayer mryPartParticleLayer = mryPartFlyObj.GetComponent<ParticleLayer>();
            mryPartParticleLayer.Stop();

            mryPartFlyObj.position = bossObj.transform.position;
            yield return new WaitForSeconds(0.2f);

            mryFlyParticle.maxParticles = defaultNum;
            mryPartParticleLayer.Play();

            mryPartFlyObj.GetComponent<FlyObj>().FlyTo(bossPartPath.waypoints[0].position, 0.5f);
            yield return new WaitForSeconds(1.4f);
        }

        //取出部件
        Transform bossPart = FishPoolMngr.Instance().CreateBossPartFromPool(partId - 1);
        NormalFish bossPartNormalFish = bossPart.GetComponent<NormalFish>();
        hoMove bossPartHoMove = bossPart.GetComponent<hoMove>();
        bossPartNormalFish.FishId = partId;
        bossPartNormalFish.FishType = FrameWork.FishType.BossPart;
        bossPartNormalFish.IsFishDead = false;
        bossPartHoMove.pathContainer = bossPartPath;
        bossPart.position = pos;
        bossPartHoMove.currentPoint = pathPoint;
        bossPartHoMove.speed = speed;
        bossPartHoMove.Start();
    }

    #endregion

    #region 创造影子
    public void CreateBossShadow() {
        m_bossBoxCollider.enabled = false;
        Transform mryEffect = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.MEIRENYU_EFFECT,Vector3.zero, m_parent.transform);
        mryEffect.localEulerAngles = new Vector3(Singleton<GameMgr>.Instance().IsRotated ? 180 : 0, 0, 0);
        MeiRenYuShadow mryShadow = mryEffect.GetComponent<MeiRenYuShadow>();
        mryShadow.PlayMRYShadowEffect();
        ParticleLayer mryEffectParticle = mryEffect.GetComponent<ParticleLayer>();
        mryEffectParticle.OnSpawn("BossEffectPools", 7f);
        BossFade(7f);
    }
    #endregion

    #region Boss透明度白影功能

    /// <summary>
    /// Boss消失不见,或是渐渐显现出来，且增加碰撞体属性
    /// </summary>
    public void BossFade(float time = 0f) {
        m_mryColor = m_bossSpriteRender.color;
        m_mryColor.a = 0;
        m_bossSpriteRender.color = m_mryColor;
        if (time != 0) {
            StartCoroutine(BossFadeDelay(time));
        }
    }

    /// <summary>
    /// BossFade的延迟
    /// </summary>
    IEnumerator BossFadeDelay(float lastTime) {
        yield return new WaitForSeconds(lastTime);
        m_mryColor.a = 1;
        m_bossSpriteRender.color = m_mryColor;
        m_bossBoxCollider.enabled = true;
    }
    #endregion

    #region 设置Boss路径
    public override void SetPath(int bossId, PathManager pathObj, bool isSync, int pathPoint, Vector3 pos, float speed) {
        bossHoMove.enabled = true;
        bossID = bossId;
        bossHoMove.pathContainer = pathObj;
        Transform mryOBJ = gameObject.transform.parent;
        if (isSync) {
            mryOBJ.position = pos;
            bossHoMove.moveToPath = false;
        } else {
            mryOBJ.position = pathObj.waypoints[0].position;
        }
        bossHoMove.currentPoint = pathPoint;
        bossHoMove.StartMove();
    }
    #endregion

    #region 设置MRY到地图的中间位置
    /// <summary>
    /// 设置MRY到地图的中间位置
    /// </summary>
    void SetMRYPosOnCenter() {
        transform.parent.position = Vector3.zero;
        if (Singleton<GameMgr>.Instance().IsRotated) {
            transform.parent.localEulerAngles = new Vector3(90, -90, 0);
        } else {
            transform.parent.localEulerAngles = new Vector3(-90, -90, 0);
        }
    }
    #endregion
}
