/*
 * Shows or hides a cell's border object and plays the border animation that matches the chosen
 * colour.
 */
using UnityEngine;

/// <summary>
/// 格子的边框：五种颜色
/// </summary>
public class Border : MonoBehaviour
{
    /// <summary>
    /// 随机一种边框颜色
    /// </summary>
    public static EN_BORDER_COLOR RandomColor
    {
        get
        {
            // The integer Random.Range excludes its upper bound, so this yields the values 0 to 4.
            return (EN_BORDER_COLOR)Random.Range(0, 5);
        }
    }

    public EN_BORDER_COLOR Color { get; private set; }

    public void Show(EN_BORDER_COLOR color)
    {
        Color = color;
        gameObject.SetActive(true);
        // The animation clip name is "border_" followed by the enum member's name.
        GetComponent<tk2dSpriteAnimator>().Play("border_" + color);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
