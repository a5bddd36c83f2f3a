/*
 * Moves a bullet along a quadratic Bezier curve from its start point to the clicked point, turning
 * it to face along the curve. Init must be called before the first BulletMove. BulletMove is then
 * called every frame: it advances along the curve, fires onArrive once when the curve ends, and
 * after that only translates the bullet in a straight line.
 */
using System;
using UnityEngine;

/// <summary>
/// 子弹的曲线移动 (子弹模板 moveType == 1):
/// 子弹沿炮管方向出膛, 沿二次贝塞尔曲线飞到点击的位置, 到达时回调一次(此后子弹才能碰鱼),
/// 之后沿到达时的方向继续直线飞行
/// </summary>
public class BultMoveBL
{
    public const float SPEED = 8f;              //飞行速度(世界单位/秒)

    private Transform m_bullet;
    private Vector3 m_start;
    private Vector3 m_control;                  //控制点: 炮管方向上, 起点到终点距离的一半处
    private Vector3 m_end;
    private float m_duration;                   //飞到点击位置所用的时间
    private float m_time;
    private Vector3 m_direction;
    private bool m_arrived;
    private Action m_onArrive;

    public void Init(Vector3 startPos, Vector3 endPos, Transform bullet, Transform gun, Action onArrive)
    {
        // The end point is given the start's z, so the distance and the curve lie in the bullet's
        // plane.
        endPos.z = startPos.z;
        float distance = Vector3.Distance(startPos, endPos);
        m_bullet = bullet;
        m_start = startPos;
        m_end = endPos;
        // Example: start (0,0), end (3,4) and gun.up (0,1) give distance 5, control point (0,2.5)
        // and duration 5 / 8 = 0.625 s.
        m_control = startPos + gun.up * (distance * 0.5f);
        m_duration = distance / SPEED;
        m_time = 0f;
        m_direction = gun.up;
        m_arrived = false;
        m_onArrive = onArrive;
    }

    public void BulletMove()
    {
        if (m_arrived)
        {
            m_bullet.Translate(m_direction * (Time.deltaTime * SPEED), Space.World);
            return;
        }

        m_time += Time.deltaTime;
        // With a zero distance, t is 1 straight away, so the bullet arrives on the first call.
        float t = m_duration > 0f ? Mathf.Clamp(m_time / m_duration, 0f, 1f) : 1f;
        float u = 1f - t;
        m_bullet.position = m_start * (u * u) + m_control * (2f * u * t) + m_end * (t * t);

        //曲线切线方向, 子弹头朝向
        Vector3 tangent = (m_control - m_start) * (2f * u) + (m_end - m_control) * (2f * t);
        if (tangent != Vector3.zero)
        {
            m_direction = Vector3.Normalize(tangent);
            // Atan2(-x, y) turns the sprite so its up axis points along the motion; for example,
            // direction (1,0) gives a z angle of -90.
            m_bullet.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(-m_direction.x, m_direction.y) * Mathf.Rad2Deg);
        }

        if (t >= 1f)
        {
            // m_arrived is set before the callback runs, so onArrive fires only once. The straight
            // flight then keeps the last tangent direction, which is end minus control.
            m_arrived = true;
            if (m_onArrive != null)
            {
                m_onArrive();
            }
        }
    }
}
