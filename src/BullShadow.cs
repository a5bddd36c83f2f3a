/*
 * A shadow stays fully visible or fades out over FADE_TIME seconds. It is switched off and its
 * parent is returned to the "BossEffectPools" pool when the fade ends or when its boss is gone or
 * inactive.
 */
using UnityEngine;

/// <summary>
/// Boss：黑暗贝吉塔抵挡子弹时生成的影子, 沿Boss的路径跑动并渐隐, 渐隐结束后回收
/// </summary>
public class BullShadow : MonoBehaviour {

    /// <summary>
    /// 渐隐时间, 与Boss无敌(碰撞体关闭)的时间一致, 见 BullDemonKingAnimator.BullFade
    /// </summary>
    public const float FADE_TIME = 4.6f;

    private bool m_keep;
    private Transform m_boss;
    private float m_time;
    private SpriteRenderer m_sprite;

    /// <summary>
    /// 设置影子
    /// </summary>
    /// <param name="keep">是否一直显示 (不渐隐)</param>
    /// <param name="startPoint">影子出发的路径点</param>
    /// <param name="boss">影子所属的Boss</param>
    public void ShadowItemSet(bool keep, int startPoint, Transform boss) {
        m_keep = keep;
        m_boss = boss;
        m_time = 0f;
        m_sprite = GetComponentInChildren<SpriteRenderer>();
        gameObject.SetActive(true);
        SetAlpha(1f);
    }

    void Update() {
        //Boss已消失, 影子一起消失
        if (m_boss == null || !m_boss.gameObject.activeInHierarchy) {
            End();
            return;
        }
        if (m_keep) {
            return;
        }
        m_time += Time.deltaTime;
        if (m_time >= FADE_TIME) {
            End();
            return;
        }
        // Alpha falls linearly: at m_time 2.3 it is 1 - 2.3 / 4.6 = 0.5.
        SetAlpha(1f - m_time / FADE_TIME);
    }

    void SetAlpha(float alpha) {
        if (m_sprite == null) {
            return;
        }
        Color color = m_sprite.color;
        color.a = alpha;
        m_sprite.color = color;
    }

    void End() {
        GetComponent<iMove>().Stop();
        gameObject.SetActive(false);
        // The parent is despawned only if the pool reports it as spawned, so End can run more than
        // once without a second despawn.
        if (PoolManager.Pools["BossEffectPools"].IsSpawned(transform.parent)) {
            PoolManager.Pools["BossEffectPools"].Despawn(transform.parent);
        }
    }
}
