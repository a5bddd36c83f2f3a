/*
 * Rule-description popup: Awake binds the three indexed fields from the object and makes the close
 * button hide it; InitView localizes the given title and description keys.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 规则说明
/// </summary>
public class UIRuleDescribe : UIPopView
{
    [NguiBufField(0)]
    private UILabel m_labTitle;
    [NguiBufField(1)]
    private UILabel m_labDes;
    [NguiBufField(2)]
    private Transform m_tfCancel;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfCancel, (GameObject go) =>
        {
            gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(string title, string description)
    {
        m_labTitle.text = Localization.Get(title);
        m_labDes.text = Localization.Get(description);
    }
}
