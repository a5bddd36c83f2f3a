/*
 * Shows one fill value on one of two display sets, sprite1/slider1 while growing and
 * sprite2/slider2 with the particle layer otherwise, hiding the other set and zeroing its slider.
 * Any field may be left unassigned; null fields are skipped.
 */
using UnityEngine;

public class UIRageSkillSlider : MonoBehaviour
{
    public UISprite m_sprite1;
    public UISprite m_sprite2;

    public UISlider m_slider1;
    public UISlider m_slider2;

    public ParticleLayer m_pl;
    public TweenColor m_TC;

    /// <summary>
    /// Replays the color tween, when one is assigned, as a flash.
    /// </summary>
    public void Shine()
    {
        if (m_TC != null)
        {
            m_TC.Replay();
        }
    }

    /// <summary>
    /// v is written both as sprite fillAmount and as slider value, which NGUI reads on a 0 to 1
    /// scale.
    /// </summary>
    public void SetValue(float v, bool isGrow)
    {
        if (isGrow)
        {
            // Activity is checked before each toggle, so only widgets in the wrong state get
            // switched.
            if (m_pl != null && m_pl.gameObject.activeInHierarchy)
            {
                Utils.SetActive(m_pl, false);
            }
            if (m_sprite2 != null && m_sprite2.gameObject.activeInHierarchy)
            {
                Utils.SetActive(m_sprite2, false);
            }
            if (m_slider2 != null)
            {
                if (m_slider2.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_slider2, false);
                }
                // The hidden slider is reset to zero so that it starts empty when its set is shown
                // again.
                m_slider2.value = 0;
            }
            if (m_sprite1 != null)
            {
                if (!m_sprite1.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_sprite1, true);
                }
                m_sprite1.fillAmount = v;
            }
            if (m_slider1 != null)
            {
                if (!m_slider1.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_slider1, true);
                }
                m_slider1.value = v;
            }
        }
        else
        {
            // The particle layer shows only in the non-growing state.
            if (m_pl!=null && !m_pl.gameObject.activeInHierarchy)
            {
                Utils.SetActive(m_pl, true);
            }
            if (m_sprite1 != null && m_sprite1.gameObject.activeInHierarchy)
            {
                Utils.SetActive(m_sprite1, false);
            }
            if (m_slider1 != null)
            {
                if (m_slider1.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_slider1, false);
                }
                m_slider1.value = 0;
            }
            if (m_sprite2 != null)
            {
                if (!m_sprite2.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_sprite2, true);
                }
                m_sprite2.fillAmount = v;
            }
            if (m_slider2 != null)
            {
                if (!m_slider2.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_slider2, true);
                }
                m_slider2.value = v;
            }
        }
    }
}
