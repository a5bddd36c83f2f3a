/*
 * Shows its tip label only when InitView gets 1; any other value, including the default 0, hides
 * it.
 */
using UnityEngine;

/// <summary>
/// 提示
/// </summary>
public class UIPopDragonSyn : MonoBehaviour {
    [NguiBufField(new int[] { 0 })]
    private UILabel m_tftip;

    public void InitView(int t = 0)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.SetActive(m_tftip.transform, t == 1);
    }
}
