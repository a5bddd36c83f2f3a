using UnityEngine;

/// <summary>
/// 好运珍珠特效 (对象池 CoinPool):
/// 珍珠贝死亡时在鱼的位置播放一次后回收 (Init);
/// 打中珍珠贝的玩家炮台上一直播放, 直到 EffectMngr.StopLuckPearlEffect 回收 (RoundOnPlayer)
/// </summary>
public class EffectLuckPearl : MonoBehaviour
{
    private const string POOL_NAME = "CoinPool";
    private const float DIE_EFFECT_TIME = 2f;   //死亡特效的时间

    public void Init()
    {
        GetComponent<ParticleLayer>().OnSpawn(POOL_NAME, DIE_EFFECT_TIME);
    }

    public void RoundOnPlayer()
    {
        ParticleLayer particle = GetComponent<ParticleLayer>();
        // Cancels any timed recycle left over from Init, so this copy keeps playing until
        // StopLuckPearlEffect.
        particle.StopAllCoroutines();
        particle.Replay();
    }
}
