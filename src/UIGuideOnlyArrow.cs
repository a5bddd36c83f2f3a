/*
 * Shows a pointer arrow beside a target position for a limited time, then hides it and runs an
 * optional callback. SetInfo stores the callback, restores the pointer's base rotation and
 * positions it through ResetPos. If no side is given, GetPos picks one from the target's position.
 * The pointer is rotated and its bob tween is set to face that side. A delayed CloseByTime hides
 * the arrow, and disabling cancels that pending close.
 */
using UnityEngine;

public class UIGuideOnlyArrow : MonoBehaviour
{
	private Transform m_pointer;
	private System.Action m_action;
	private Quaternion m_oldRotation;
	private TweenPosition m_tpPointer;

    void Awake()
    {
        m_pointer = transform.Find("Pointer");
		// This base rotation is restored in SetInfo, because ResetPos uses Rotate, which adds to
		// the current rotation.
		m_oldRotation = m_pointer.localRotation;
		m_tpPointer = m_pointer.GetComponent<TweenPosition>();
    }

    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="Tf"></param> 需要依附的控件
    /// <param name="moveSpace"></param> 偏离控件距离
    /// <param name="pos"></param> 位置
    /// <param name="times"></param> 显示时间
    /// <param name="action"></param> 关闭回调
    public void SetInfo(Transform Tf, float moveSpace = 50f, EN_POS pos = EN_POS.NONE, float times = 5f, System.Action action = null)
    {
        SetInfo(Tf.position, moveSpace, pos, times, action);
    }

    public void SetInfo(Vector3 vec3, float moveSpace = 50f, EN_POS pos = EN_POS.NONE, float times = 5f, System.Action action = null)
    {
        m_action = action;

        gameObject.SetActive(true);

        Utils.SetActive(m_pointer, true);
        // Without this reset, two RIGHT calls would add up to 360 degrees and point the wrong way.
        m_pointer.localRotation = m_oldRotation;

        ResetPos(vec3, moveSpace, pos);

        Invoke("CloseByTime", times);
    }

    public void ResetPos(Vector3 vec3, float moveSpace = 50f, EN_POS pos = EN_POS.NONE)
    {
        if (pos == EN_POS.NONE)
        {
            pos = GetPos(vec3);
        }

		// LEFT keeps the base rotation; the other sides turn it by 180, 90 or 270 degrees, and the
		// tween moves it 20 to 50 units toward the target.
		switch(pos)
		{
		case EN_POS.LEFT:
				m_tpPointer.from = Vector3.left * 30;
				m_tpPointer.to = Vector3.left * 50;
			break;
		case EN_POS.RIGHT:
				m_pointer.Rotate(0, 0, 180);
				m_tpPointer.from = Vector3.right * 30;
				m_tpPointer.to = Vector3.right * 50;
			break;
		case EN_POS.BOTTOM:
				m_pointer.Rotate(0, 0, 90);
				m_tpPointer.from = Vector3.down * 20;
				m_tpPointer.to = Vector3.down * 40;
			break;
		case EN_POS.TOP:
				m_pointer.Rotate(0, 0, 270);
				m_tpPointer.from = Vector3.up * 20;
				m_tpPointer.to = Vector3.up * 40;
			break;
		}

        transform.position = vec3;
        // Moves the arrow away from the target on the chosen side. With RIGHT and the default 50
        // it shifts 50 left.
        transform.localPosition += GetOffSet(pos, moveSpace);
    }

    private Vector3 GetOffSet(EN_POS pos, float moveSpace)
    {
        switch (pos)
        {
            case EN_POS.RIGHT:
                return new Vector3(-moveSpace, 0,0);
            case EN_POS.LEFT:
                return new Vector3(moveSpace, 0,0);
            case EN_POS.BOTTOM:
                return new Vector3(0, moveSpace,0);
            case EN_POS.TOP:
                return new Vector3(0, -moveSpace,0);
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// The ratio is measured from y = 5. At (2, 7) it is 1, which is at least 9/16, so TOP. At (4,
    /// 6) it is 0.25, so x &gt; 0 gives RIGHT.
    /// </summary>
    private EN_POS GetPos(Vector3 worldPosition)
    {
        var x = worldPosition.x;
        var y = worldPosition.y;
        // When x is zero the ratio is skipped; y of 5 or less gives BOTTOM.
        if (x == 0)
        {
            return (y - 5) > 0 ? EN_POS.TOP : EN_POS.BOTTOM;
        }

        if (Mathf.Abs((y - 5) / x) >= 9f / 16f)
        {
            return (y - 5) > 0 ? EN_POS.TOP : EN_POS.BOTTOM;
        }
        else
        {
            return x > 0 ? EN_POS.RIGHT : EN_POS.LEFT;  
        }
    }

    /// <summary>
    /// 关闭回调
    /// </summary>
    /// <param name="go"></param>
    void Close(GameObject go)
    {
        if (m_action != null)
        {
            m_action();
        }

        Close();
    }

	void Close()
	{
		gameObject.SetActive(false);
	}

	private void CloseByTime()
	{
		Close(null);
	}

    void OnDisable()
    {
        // A hide before the timeout cancels the pending close, so the callback does not run later.
        CancelInvoke("CloseByTime");
    }
}
