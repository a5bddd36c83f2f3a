/*
 * A tab that shows its "Sprite" child while selected. Selecting through the state setter also asks
 * a UIBetterToggleGroup on the parent to unselect the other tabs. SetState only changes this tab's
 * look and stored state. The group uses it so that unselecting never calls back into the group.
 */
using UnityEngine;

/// <summary>
/// 页签：点击选中，选中时显示子节点 Sprite（选中底图）；
/// 父节点上有 UIBetterToggleGroup 时同组只有一个选中。
/// </summary>
public class UIBetterToggle : MonoBehaviour
{
    private EN_BETTER_TOGGLE_STATE m_state = EN_BETTER_TOGGLE_STATE.UNSELECT;

    public EN_BETTER_TOGGLE_STATE state
    {
        get { return m_state; }
        set
        {
            SetState(value);
            if (value == EN_BETTER_TOGGLE_STATE.SELECT && transform.parent != null)
            {
                UIBetterToggleGroup group = transform.parent.GetComponent<UIBetterToggleGroup>();
                if (group != null)
                {
                    group.UnSelectOthers(this);
                }
            }
        }
    }

    /// <summary>
    /// Applies the starting state so the "Sprite" child matches it before any click.
    /// </summary>
    void Awake()
    {
        SetState(m_state);
    }

    void OnClick()
    {
        state = EN_BETTER_TOGGLE_STATE.SELECT;
    }

    internal void SetState(EN_BETTER_TOGGLE_STATE value)
    {
        m_state = value;
        Transform select = transform.Find("Sprite");
        if (select != null)
        {
            select.gameObject.SetActive(value == EN_BETTER_TOGGLE_STATE.SELECT);
        }
    }
}
