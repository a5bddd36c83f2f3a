/*
 * Shows a bomb warning. Awake lets NguiBuf fill the three fields by their NguiBufField index, and
 * InitView restarts both tweens from the beginning and sets the localized name.
 */
using UnityEngine;
using FrameWork;

public class PropsHeDan : MonoBehaviour
{
    [NguiBufField( 0 )]
    private TweenPosition m_tpWarn;

    [NguiBufField( 1 )]
    private TweenAlpha m_taFlash;

    [NguiBufField(2)]
    private UILabel m_labName;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize( this,gameObject );
    }

    public void InitView(PropType propType)
    {
        m_tpWarn.ResetToBeginning();
        m_tpWarn.PlayForward();

        m_taFlash.ResetToBeginning();
        m_taFlash.PlayForward();

        // TEXT_BOMB_02 is the key for any type other than Torpedo and Nuclear_Bomb.
        string text = "TEXT_BOMB_02";
        switch (propType)
        {
            case PropType.Torpedo:
                text = "TEXT_BOMB_05";
                break;
            case PropType.Nuclear_Bomb:
                text = "TEXT_BOMB_06";
                break;
        }
        m_labName.text = Localization.Get(text);
    }
}
