/*
 * Banner announcing a title a player earned: InitView writes the title followed by a localized
 * suffix into the Content label, and OnFinished removes the banner by destroying its object.
 */
using UnityEngine;

[AddComponentMenu("Game/UINBAchieveComeView")]
public class UINBAchieveComeView : MonoBehaviour
{
	#region private field

    private Transform m_transform;

    private UILabel m_tipContent;

	#endregion

	#region override method

    void Awake()
    {
        m_transform = this.transform;

        m_tipContent = m_transform.Find("Content").GetComponent<UILabel>();
    }

	#endregion

	#region public method
    /// <summary>
    /// 初始化房间称谓内容
    /// </summary>
    /// <param name="achieveName"></param>
    public void InitView(string achieveName)
    {
        // One specific title also plays its own sound before the text is set.
        if(achieveName == "众神之王")
        {
            Debuger.Log("===============众神之王出现音效================");
            //播发一条声音，玩家获得众神之王称谓
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_035_MANEYKINGWILLSIT, false);
        }
        m_tipContent.text = achieveName + Localization.Get("JangLin");
    }

    /// <summary>
    /// 界面消失回调
    /// </summary>
    public void OnFinished()
    {
        Destroy(this.gameObject);
    }

	#endregion
}
