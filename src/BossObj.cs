/*
 * Abstract base component for bosses. It holds the boss ID, a death flag, the Unity animator,
 * collider and sprite renderer, and two movement components. Each is exposed through a plain
 * property that only reads or writes the field. Subclasses must supply skill use, death, path
 * setup and survival behaviour. ReWalking and CreateBossPart do nothing unless overridden.
 */
using System;
using UnityEngine;
using FrameWork;
using DragonBones;
using Object = UnityEngine.Object;

public abstract class BossObj : MonoBehaviour
{
    protected int m_ID;
    /// <summary>
    /// 是否死亡
    /// </summary>
    protected bool m_bossIsDie;
    /// <summary>
    /// 动画
    /// </summary>
    protected Animator m_bossAnimator;
    /// <summary>
    /// 碰撞器
    /// </summary>
    protected BoxCollider m_bossBoxCollider;
    /// <summary>
    /// 渲染
    /// </summary>
    protected SpriteRenderer m_bossSpriteRender;
    /// <summary>
    /// 主Boss移动位置
    /// </summary>
    protected iMove m_bossIMove;
    /// <summary>
    /// 主Boss移动位置
    /// </summary>
    protected hoMove m_bosshoMove;

    public int bossID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }
    public bool bossIsDie
    {
        get { return m_bossIsDie; }
        set { m_bossIsDie = value; }
    }
    public Animator bossAnimator
    {
        get { return m_bossAnimator; }
        set { m_bossAnimator = value; }
    }
    public SpriteRenderer bossSpriteRender
    {
        get { return m_bossSpriteRender; }
        set { m_bossSpriteRender = value; }
    }
    public BoxCollider  bossBoxCollider
    {
        get { return m_bossBoxCollider; }
        set { m_bossBoxCollider = value; }
    }
    public iMove bossIMove
    {
        get { return m_bossIMove; }
        set { m_bossIMove = value; }
    }
    public hoMove bossHoMove
    {
        get { return m_bosshoMove; }
        set { m_bosshoMove = value; }
    }
    /// <summary>
    /// Boss技能
    /// </summary>
    /// <param name="bossSkill"></param>
    public abstract void BossSkill(Skill bossSkill);
    /// <summary>
    /// Boss死亡
    /// </summary>
    public abstract void BossDie();
    /// <summary>
    /// Boss寻路
    /// </summary>
    public abstract void SetPath(int bossId, PathManager path, bool isSync, int pathPoint, Vector3 pos, float speed);
    /// <summary>
    /// Boss存在
    /// </summary>
    public abstract void BossSurvival();

    public virtual void ReWalking()
    {
    }
    /// <summary>
    /// Does nothing here. A call on a boss that does not override it creates no part, and speed
    /// defaults to 0.3.
    /// </summary>
    public virtual void CreateBossPart(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f)
    {
    }
}
