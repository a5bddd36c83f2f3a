/*
 * Popup announcing a turret upgrade: initView plays the upgrade sound and shows the new level, and
 * the OK button hides it.
 */
using UnityEngine;

/// <summary>
/// 炮台升级成功标签
/// </summary>
public class UIPaoUpdateSucc : UIPopView
{

    [SerializeField]
    private Transform _btnOK;//确定按钮的说
    [SerializeField]
    private UILabel _lbNum;//炮台等级

    private Animator _ani;//动画控制器

    void Awake()
    {
        Utils.OnClick(_btnOK, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }


    public void initView(int val)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_NUCLEARGUN_UPDATE, false);
        _lbNum.text = val.ToString();
    }


    void OnClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
