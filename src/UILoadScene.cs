/*
 * Loading bar that takes a progress value from 0 to 1 with optional text, and shows a whole-number
 * percentage when the text is empty.
 */
using UnityEngine;

/// <summary>
/// 加载进度条（PrefabsUI/Login/LoadScene）：SetPress 设置进度（0~1）与提示文字，文字为空时显示百分比
/// </summary>
public class UILoadScene : MonoBehaviour
{
    private UISlider m_slider;
    private UILabel m_label;

    void Awake()
    {
        m_slider = transform.Find("Slider").GetComponent<UISlider>();
        m_label = transform.Find("Slider/Label").GetComponent<UILabel>();
    }

    public void SetPress(float percent, string text = null)
    {
        if (m_slider == null)
        {
            // Runs Awake itself if SetPress is called before Unity has run it, so the controls are
            // found.
            Awake();
        }
        percent = Mathf.Clamp01(percent);
        m_slider.value = percent;
        // The cast truncates, e.g. 0.456 gives 45, shown as "45%".
        m_label.text = string.IsNullOrEmpty(text) ? string.Format("{0}%", (int)(percent * 100)) : text;
    }
}
