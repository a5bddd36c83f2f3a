/*
 * Shows a localized tip bubble next to a target, with one of four arrows pointing toward it. The
 * bubble hides after a delay or when its background is clicked. SetInfo sets the text and anchors
 * the background to it. ResetPos then picks a side, with GetPos choosing it when none is given. It
 * shows the matching arrow, sizes that arrow's bob tween from the label size, and offsets the
 * bubble by half the label plus moveSpace. A click runs the stored callback before hiding, while
 * the timed close only hides.
 */
using UnityEngine;
using FrameWork;

public class UIGuidePop : MonoBehaviour {
    private UnityEngine.Transform[] m_Arrow = new UnityEngine.Transform[4];
	private UISprite m_bgSprite;
	private System.Action m_Action;
	private UILabel m_Label;
	private UIPanel m_panel;

    void Awake()
    {
        // Arrow index i is shown for the EN_POS whose value is i, so this order must match the
        // enum's numeric values.
        m_Arrow[0] = transform.Find("Label/SpriteTop");
        m_Arrow[1] = transform.Find("Label/SpriteBottom");
        m_Arrow[2] = transform.Find("Label/SpriteLeft");
        m_Arrow[3] = transform.Find("Label/SpriteRight");
		m_bgSprite = transform.Find ("Label/Sprite").GetComponent<UISprite> ();
		m_Label = transform.Find ("Label").GetComponent<UILabel> ();
		m_panel = GetComponent<UIPanel>();
        UIListener();
    }

    void UIListener()
    {
		// Only a click on the background sprite closes the bubble through the callback path.
		UIEventListener.Get (m_bgSprite.gameObject).onClickNoChangeScare = Close;
    }

    /// <summary>
    /// 关闭回调
    /// </summary>
    /// <param name="go"></param>
    void Close(GameObject go)
    {
        if (m_Action != null)
        {
            m_Action();
        }

        Close();
    }

	void Close()
	{
		gameObject.SetActive(false);
	}

    void OnDisable()
    {
        // This cancels the timed close when the bubble is hidden early, so it cannot fire later.
        CancelInvoke("Close");
    }

    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="Tf"></param> 需要依附的控件
    /// <param name="info"></param>  文本信息
    /// <param name="moveSpace"></param> 偏离控件距离
    /// <param name="pos"></param> 位置
    /// <param name="times"></param> 显示时间
    /// <param name="action"></param> 关闭回调
    public void SetInfo(Transform Tf, string info, float moveSpace = 50f, EN_POS pos = EN_POS.NONE, float times = 5f, System.Action action = null)
    {
		// Placing the bubble's panel one depth above the target's panel draws it on top; with no
		// parent panel, the depth stays unchanged.
		UIPanel parent = NGUITools.FindInParents<UIPanel> (Tf.gameObject);
		if(parent != null)
		{
			m_panel.depth = parent.depth + 1;
		}
        SetInfo(Tf.position, info, moveSpace, pos, times, action);
    }

    public void SetInfo(Vector3 vec3, string info, float moveSpace = 50f, EN_POS pos = EN_POS.NONE, float times = 5f, System.Action action = null)
    {
        m_Action = action;

		m_Label.gameObject.SetActive (true);
		m_Label.text = Localization.Get(info); //使用多语言
		// Anchoring the background to the label lets it follow the label's size for each text.
		m_bgSprite.SetAnchor (m_Label.transform);

        gameObject.SetActive (true);

        ResetPos(vec3, moveSpace, pos);

        // Invoke by name calls the parameterless Close, so the timeout hides the bubble without
        // running m_Action.
        Invoke("Close", times);
    }

    public void ResetPos(Vector3 vec3, float moveSpace = 50f, EN_POS pos = EN_POS.NONE)
    {
        if (pos == EN_POS.NONE)
        {
            pos = GetPos(vec3);
        }

        for (int i = 0; i < m_Arrow.Length; i++)
        {
            // Only the arrow for the chosen side stays active; the other three are hidden on every
            // call.
            m_Arrow[i].gameObject.SetActive(pos == (EN_POS)i);

            if (pos == (EN_POS)i && m_Arrow[i].GetComponent<TweenPosition>())
            {
                m_Arrow[i].GetComponent<TweenPosition>().enabled = true;
                switch (pos)
                {
                    case EN_POS.LEFT:
                        // Arrow tween distances start from the label's half size: a 200-wide label
                        // on LEFT bobs from 130 to 150 units left.
                        m_Arrow[i].GetComponent<TweenPosition>().from = Vector3.left * (m_Label.width / 2 + 30);
                        m_Arrow[i].GetComponent<TweenPosition>().to = Vector3.left * (m_Label.width / 2 + 50);
                        break;
                    case EN_POS.RIGHT:
                        m_Arrow[i].GetComponent<TweenPosition>().from = Vector3.right * (m_Label.width / 2 + 30);
                        m_Arrow[i].GetComponent<TweenPosition>().to = Vector3.right * (m_Label.width / 2 + 50);
                        break;
                    case EN_POS.BOTTOM:
                        m_Arrow[i].GetComponent<TweenPosition>().from = Vector3.down * (m_Label.height / 2 + 20);
                        m_Arrow[i].GetComponent<TweenPosition>().to = Vector3.down * (m_Label.height / 2 + 40);
                        break;
                    case EN_POS.TOP:
                        m_Arrow[i].GetComponent<TweenPosition>().from = Vector3.up * (m_Label.height / 2 + 20);
                        m_Arrow[i].GetComponent<TweenPosition>().to = Vector3.up * (m_Label.height / 2 + 40);
                        break;
                }
            }
        }
        transform.position = vec3;
        transform.localPosition += GetOffSet(pos, moveSpace);
    }

    private Vector3 GetOffSet(EN_POS pos, float moveSpace)
    {
        switch (pos)
        {
            case EN_POS.RIGHT:
                // With a 200-wide label and a moveSpace of 50, RIGHT shifts the bubble 150 left,
                // so its edge clears the target by 50.
                return new Vector3(-m_Label.width / 2f - moveSpace, 0f);
            case EN_POS.LEFT:
                return new Vector3(m_Label.width / 2f + moveSpace, 0f);
            case EN_POS.BOTTOM:
                return new Vector3(0f, m_Label.height / 2f + moveSpace);
            case EN_POS.TOP:
                return new Vector3(0f, -m_Label.height / 2f - moveSpace);
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// This uses the same side rule as the pointer arrow: the slope from y = 5 is compared with
    /// 9/16, and x of zero goes straight to TOP or BOTTOM.
    /// </summary>
    private EN_POS GetPos(Vector3 worldPosition)
    {
        var x = worldPosition.x;
        var y = worldPosition.y;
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
}
