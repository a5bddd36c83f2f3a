/*
 * Drives a pooled effect that either flies to a target position or circles around it. FlyToCannon
 * resets state, stores the target and chair, then starts a coroutine that waits, bobs the object
 * up and back with its TweenPosition, and hands the final move to iTween, whose completion
 * callback is the method named by string (here OnClose, which despawns to the LiLianChangEffect
 * pool). RotateOnPlayer instead sets state 2, which makes Update call OnRotate each frame to orbit
 * the target. OnFlyEnd and OnRotateEnd raise the open and close energy skill notifications for the
 * stored chair id.
 */
using UnityEngine;
using System.Collections;
using FrameWork;

/// <summary>
/// 发射炮台上面的蓄力特效
/// </summary>
public class EnergyOnPlayer : MonoBehaviour
{
    /// <summary>
    /// 待飞行计时
    /// </summary>
    private float m_timer;

    /// <summary>
    /// Orbit radius in world units used by OnRotate around m_endPos.
    /// </summary>
    private readonly float m_radius = 0.02f;

    /// <summary>
    /// Accumulated orbit angle in radians; Reset zeroes it so each orbit starts at angle 0, to the
    /// right of the centre.
    /// </summary>
    private float m_radian;

    private float m_duration = 20f;

    /// <summary>
    /// Orbit centre for OnRotate and flight target; both public entry methods set it.
    /// </summary>
    private Vector3 m_endPos = new Vector3();

    /// <summary>
    /// 0=结束或初始化, 1=移动到目标位置, 2=原地旋转
    /// </summary>
    private int m_state = 0;

    /// <summary>
    /// Chair id sent with the open and close energy skill notifications.
    /// </summary>
    private int chairId = 0;

    /// <summary>
    /// 飞行过去
    /// </summary>
    public void FlyToCannon(Vector3 startPos, Vector3 endPos, int chairId)
    {
        // Reset clears any running orbit, so Update stops circling until state becomes 2 again.
        Reset();
        m_endPos.Set(endPos.x, endPos.y, endPos.z);
        this.chairId = chairId;
        m_state = 1;
        // The local user's chair waits 0.5 s before the bob and other chairs wait 0.25 s; both
        // then take 0.6 s to reach endPos.
        if (GameMgr.Instance().CheckUserPlayerChairId(chairId))
        {
            float delayT = 0.5f;
            // iTween uses the string as the name of the method to call on completion, so it must
            // match a method on this object.
            StartCoroutine(UpAndDownFly(endPos, delayT, 0.6f, "OnClose"));
        }
        else
        {
            StartCoroutine(UpAndDownFly(endPos, 0.25f, 0.6f, "OnClose"));
        }
    }

    /// <summary>
    /// 炮台上面的特效旋转
    /// </summary>
    public void RotateOnPlayer(Vector3 pos, int chairId)
    {
        Reset();
        this.chairId = chairId;
        m_endPos.Set(pos.x, pos.y, pos.z);

        //  调整旋转方向
        Quaternion quaternion = transform.rotation;
        // Sets the rotation's z component to 180 for chairs GameMgr reports as upper seats and to
        // 0 otherwise.
        if (GameMgr.Instance().IsUpSeat(chairId))
        {
            quaternion.z = 180;
        }
        else
        {
            quaternion.z = 0;
        }
        transform.rotation = quaternion;

        // Set last: once it is 2, Update starts orbiting m_endPos on the next frame.
        m_state = 2;
    }

    private void Reset()
    {
        this.m_timer = 0f;
        m_timer = 0f;
        m_radian = 0f;
        m_state = 0;
    }

    private void Update()
    {
        if (m_state == 2)
        {
            OnRotate();
        }
    }

    /// <summary>
    /// 先上去再飞到目标炮台
    /// </summary>
    /// <param name="destination"></param>
    /// <returns></returns>
    private IEnumerator UpAndDownFly(Vector3 destination, float delayTime, float time, string onComplete)
    {
        yield return new WaitForSeconds(delayTime);

        // The bob is relative to the local position when the wait ends: up 90 units in 0.2 s, back
        // in 0.2 s, then a further 0.2 s pause before flying.
        Vector3 randomPos = this.transform.localPosition;
        TweenPosition uitp = this.transform.GetComponent<TweenPosition>();
        Vector3 offset = new Vector3(0, 90, 0);
        float offsetTime = 0.2f;
        uitp.duration = offsetTime;
        uitp.from = randomPos;
        uitp.to = randomPos + offset;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = randomPos + offset;
        uitp.to = randomPos;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime + 0.2f);

        // Moves in world space to destination with an ease-in curve, then calls onComplete by
        // name.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", destination, "time", time, "easetype", iTween.EaseType.easeInQuad, "oncomplete", onComplete));
    }

    /// <summary>
    ///炮台上的特效旋转
    /// </summary>
    private void OnRotate()
    {
        // At 15 rad/s one lap takes about 0.42 s (2π/15); x and y follow the circle around
        // m_endPos, while z is left unchanged.
        m_radian += Time.deltaTime * 15f;
        float x = m_radius * Mathf.Cos(m_radian) + m_endPos.x;
        float y = m_radius * Mathf.Sin(m_radian) + m_endPos.y;
        Vector3 vec = transform.position;
        vec.x = x;
        vec.y = y;
        transform.position = vec;
    }

    /// <summary>
    /// 飞到发射口后
    /// </summary>
    private void OnFlyEnd()
    {
        m_state = 2;
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Open_Energy_Skill, this.chairId);
    }

    /// <summary>
    /// 充电时间到
    /// </summary>
    private void OnRotateEnd()
    {
        m_state = 0;
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Close_Energy_Skill, this.chairId);
        OnClose();
    }

    public void OnClose()
    {
        Reset();
        // Expects this transform to have been spawned from the LiLianChangEffect pool.
        PoolManager.Pools["LiLianChangEffect"].Despawn(transform);
    }
}
