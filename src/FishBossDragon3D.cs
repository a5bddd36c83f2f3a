using System;
using UnityEngine;
using FrameWork;

/// <summary>
/// 龙巢的龙 (FishType.Fish_Boss_Dragon): 一条打不死的3D Boss, 停在鱼配置的位置 (stayPos) 不游走, 被打中只掉金币;
/// 龙的动画 (鱼配置的 stayAnim) 按服务器时间同步 (进场、断线重连、切换阶段之后), 外观随龙的阶段变化
/// </summary>
public class FishBossDragon3D : BossFish3D
{
    private const float SHAKE_TIME = 1.5f;      //切换阶段时龙抖动的时间

    /// <summary>
    /// 龙被打中掉金币 (龙不死)
    /// </summary>
    public void GoldFall(int money)
    {
        EffectMngr.Instance().ShowCoinScore(FishType, Position, m_hunterID, money, mIsCritical, true);
        // Cleared after display so the next hit is not shown as critical.
        mIsCritical = false;
        _onHit();
    }

    /// <summary>
    /// 按龙巢当前的阶段显示龙: 龙甲被摧毁之前带甲, 之后(二阶, 最后一击)不带甲
    /// </summary>
    public void OnChangeDragon(object obj)
    {
        DragonProgress progress = Singleton<DragonNestMgr>.Instance().CurDragonProgress;
        Transform armor = transform.Find("Fish/Armor");
        if (armor)
        {
            // A missing Armor child is skipped. Armor shows unless the progress is DestroyArmor or
            // LastAttack.
            armor.gameObject.SetActive(progress != DragonProgress.DestroyArmor && progress != DragonProgress.LastAttack);
        }
    }

    /// <summary>
    /// 切换阶段时龙抖动
    /// </summary>
    public void OnShake()
    {
        iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.3f, 0.3f, 0f), "time", SHAKE_TIME));
    }

    public void _doSync(Vector3 pos, float bornTime, float leftTime, DateTime time)
    {
        _doSync(pos, bornTime, leftTime, time, string.Empty);
    }

    /// <summary>
    /// 同步龙: 放到 pos (为零时用鱼配置的位置), 播放 clip (为空时用鱼配置的动画) 到服务器时间对应的进度;
    /// bornTime 为服务器发消息时龙已出现的秒数, time 为那条消息到达的时刻
    /// </summary>
    public override void _doSync(Vector3 pos, float bornTime, float leftTime, DateTime time, string clip)
    {
        transform.position = pos == Vector3.zero ? FishConfig.StayPos : pos;
        // For example, bornTime 10 with the message received 0.5 s ago gives 10.5.
        float runTime = bornTime + (float)(DateTime.Now - time).TotalSeconds;
        Animator animator = transform.Find("Fish").GetComponent<Animator>();
        float length = animator.GetCurrentAnimatorStateInfo(0).length;
        // This is the normalized start time: runTime 10.5 with length 4 gives 2.5 / 4 = 0.625. A
        // zero length starts at 0 instead of dividing by zero.
        animator.Play(string.IsNullOrEmpty(clip) ? FishConfig.StayAnim : clip, 0, length > 0f ? (runTime % length) / length : 0f);
        OnChangeDragon(null);
        DoSwimAnim();
    }
}
