/*
 * Extends InteractiveEffect with a second transform for the flower effect, which these methods
 * position locally and show or hide.
 */
using UnityEngine;

public class XianHuaEffect : InteractiveEffect
{

    [SerializeField]
    Transform m_trXianHuaFX;

    public void SetXianHuafx(Vector3 pos)
    {
        m_trXianHuaFX.localPosition = pos;
    }

    public void ShowXianHua(bool isTrue)
    {
        Utils.SetActive(m_trXianHuaFX, isTrue);
    }
}
