/*
 * Fades every tk2dSprite under this object to transparent over a given time. StartAlpha saves the
 * original colors only when no fade is running. Update scales each saved alpha by the fraction of
 * time left. OnDisable puts the saved colors back.
 */
using UnityEngine;

/// <summary>
/// tk2d 精灵渐隐: StartAlpha 后物体及其子物体上的 tk2dSprite 在给定时间内透明度降到0,
/// 物体隐藏(回收到对象池)时恢复原来的颜色
/// </summary>
public class Tk2dSpAlpha : MonoBehaviour
{
    private tk2dSprite[] m_sprites;
    private Color[] m_colors;
    private float m_time;
    private float m_leftTime;

    public void StartAlpha(float time)
    {
        if (m_leftTime <= 0)
        {
            m_sprites = GetComponentsInChildren<tk2dSprite>();
            m_colors = new Color[m_sprites.Length];
            for (int i = 0; i < m_sprites.Length; i++)
            {
                m_colors[i] = m_sprites[i].color;
            }
        }
        m_time = time;
        m_leftTime = time;
    }

    void Update()
    {
        if (m_leftTime <= 0)
        {
            return;
        }
        m_leftTime -= Time.deltaTime;
        // Example: time 2 with 0.5 left gives rate 0.25, so an alpha of 1 becomes 0.25. Once time
        // runs out the rate is exactly 0, so the last frame ends fully transparent.
        float rate = m_leftTime > 0 ? m_leftTime / m_time : 0f;
        for (int i = 0; i < m_sprites.Length; i++)
        {
            Color color = m_colors[i];
            color.a *= rate;
            m_sprites[i].color = color;
        }
    }

    void OnDisable()
    {
        if (m_sprites == null)
        {
            return;
        }
        m_leftTime = 0;
        for (int i = 0; i < m_sprites.Length; i++)
        {
            m_sprites[i].color = m_colors[i];
        }
    }
}
