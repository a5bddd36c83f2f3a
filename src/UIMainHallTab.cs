/*
 * Shows whichever of the HotBuy, Limitime or HuoBao badges matches the given TabType and hides the
 * other two, so any other type hides all three.
 */
using UnityEngine;

public class UIMainHallTab : MonoBehaviour
{
    public Transform m_tfHotBuy;
    public Transform m_tfLimitime;
    public Transform m_tfHuoBao;
   
	public void InitView(TabType ty)
    {
        Utils.SetActive(m_tfHotBuy, ty == TabType.HotBuy);
        Utils.SetActive(m_tfLimitime, ty == TabType.Limitime);
        Utils.SetActive(m_tfHuoBao, ty == TabType.HuoBao);
    }
}
