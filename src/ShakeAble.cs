/*
 * Shakes this object's local position on X and Y around the spot where the shake started, with the
 * amplitude shrinking linearly to zero, then puts it back. A Shake during a running shake only
 * resets the timer.
 */
using UnityEngine;

/// <summary>
/// 可抖动的物体: Shake 后在原位置附近抖动一段时间, 幅度逐渐减小, 结束后回到原位置
/// </summary>
public class ShakeAble : MonoBehaviour
{
	public float m_amount = 0.05f;		//抖动幅度
	public float m_time = 0.3f;			//抖动时间

	private float m_leftTime;
	private Vector3 m_origin;

	public void Shake()
	{
		if (m_leftTime <= 0)
		{
			// The origin is saved only when no shake is running, so a repeated Shake never saves a
			// position that is already offset.
			m_origin = transform.localPosition;
		}
		m_leftTime = m_time;
	}

	void Update()
	{
		if (m_leftTime <= 0)
		{
			return;
		}
		m_leftTime -= Time.deltaTime;
		if (m_leftTime <= 0)
		{
			transform.localPosition = m_origin;
			return;
		}
		// Amplitude scales with the remaining time, e.g. amount 0.05, time 0.3, 0.15 left gives
		// ±0.025.
		float amount = m_amount * m_leftTime / m_time;
		transform.localPosition = m_origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
	}

	void OnDisable()
	{
		if (m_leftTime > 0)
		{
			m_leftTime = 0;
			transform.localPosition = m_origin;
		}
	}
}
