/*
 * Handles the on/off switches for music, sound and the danmu (pmd) setting. Awake builds one
 * DataSetting per Toggle from a child named music, sound or danmu, and hides danmu. OnEnable loads
 * each value from SetMgr and snaps its thumb into place. Clicking a thumb flips the value, applies
 * or saves it, tweens the thumb over m_moveTime, and only then syncs the UIToggle.
 */
using SimpleJson; using FrameWork;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Game/Setting")]
public class UISetting : MonoBehaviour
{
    /// <summary>
    /// Holds only the three keys added in Awake; OnClickSetting indexes it directly, so any other
    /// Toggle value would throw.
    /// </summary>
    Dictionary<Toggle, DataSetting> m_data = new Dictionary<Toggle, DataSetting>();
    public float m_moveTime = 0.1f;

    void Awake()
    {
        m_data[Toggle.Music] = new DataSetting(Toggle.Music, transform, "music", OnClickSetting);
        m_data[Toggle.Sound] = new DataSetting(Toggle.Sound, transform, "sound", OnClickSetting);
        m_data[Toggle.pmd] = new DataSetting(Toggle.pmd, transform, "danmu", OnClickSetting);
        Utils.SetActive(m_data[Toggle.pmd].self, false);
    }

    void OnEnable()
    {
        Utils.ForEach(m_data, (t, d) =>
        {
            d.value = Singleton<SetMgr>.Instance().Get(t);
            // A true value puts the thumb at the Off position, which matches the tween in
            // OnClickSetting where true also moves to Off.
            d.Thumb.localPosition = d.value ? d.Off.localPosition : d.On.localPosition;
            d.toggle.value = d.value;

        });
    }
    void OnClickSetting(Toggle type)
    {
        // Flips the value first, so every branch below acts on the new state.
        m_data[type].value = !m_data[type].value;
        switch (type)
        {
            case Toggle.Music:
                MusicMngr.Instance().SetMusicOnOff(m_data[type].value);
                break;
            case Toggle.Sound:
                MusicMngr.Instance().SetMusicFxOnOff(m_data[type].value);
                break;
            case Toggle.pmd:
                // Only pmd is saved through SetMgr here; music and sound are handed to MusicMngr.
                Singleton<SetMgr>.Instance().SaveToggleDB(Toggle.pmd, m_data[type].value);
                break;
            default:
                break;
        }
        // The UIToggle is updated only in the tween's completion callback, so it lags the stored
        // value by m_moveTime (0.1 s by default).
        if (m_data[type].value)
        {
            FlyTween.Build(m_data[type].Thumb.gameObject)
            .SetEndPos(m_data[type].Off.localPosition)
            .FlyTweenSetType(FlyTweenType.LOCALPOSITON)
            .SetTotalTime(m_moveTime)
            .SetOnComplete(g =>
            {
                m_data[type].toggle.value = m_data[type].value;
            })
            .Run();
        }
        else
        {
            FlyTween.Build(m_data[type].Thumb.gameObject)
            .SetEndPos(m_data[type].On.localPosition)
            .FlyTweenSetType(FlyTweenType.LOCALPOSITON)
            .SetTotalTime(m_moveTime)
            .SetOnComplete(g =>
            {
                m_data[type].toggle.value = m_data[type].value;
            })
            .Run();
        }
    }

    private class DataSetting
    {
        public Toggle type;
        public bool value;
        public UIToggle toggle;
        public Transform On;
        public Transform Off;
        public Transform Thumb;
        public Transform self;

        /// <summary>
        /// Expects par/key/ON_OFF with On, Off and Thumb children. The click is bound to Thumb, not
        /// to the toggle, and plays the button sound.
        /// </summary>
        public DataSetting(Toggle _type, Transform par, string key, System.Action<Toggle> action)
        {
            type = _type;
            self = par.Find(key);
            toggle = self.Find("ON_OFF").GetComponent<UIToggle>();
            On = toggle.transform.Find("On");
            Off = toggle.transform.Find("Off");
            Thumb = toggle.transform.Find("Thumb");
            Utils.OnClick(Thumb, g =>
            {
                action(type);
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
    }
}
