/*
 * Awake binds the serialized fields by index through NguiBuf, wires the close button, and makes
 * the compose button ask MatchRoomMgr for one compose. Each time the popup is shown, the piece
 * count is read again from the bag, so it is current on every opening.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 核弹合成: 用核弹碎片合成核弹 (背包里碎片的"合成"打开)
/// </summary>
public class UINuclearCompose : UIPopView
{
    [NguiBufField(0)]
    Transform m_tfClose;

    /// <summary>
    /// 核弹碎片数量
    /// </summary>
    [NguiBufField(1)]
    UILabel m_labPieceNum;

    /// <summary>
    /// 合成按钮
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfCompose;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfCompose, go => { Singleton<MatchRoomMgr>.Instance().NuclearCompose(1); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        m_labPieceNum.text = Singleton<Bag>.Instance().GetItemNum(SpecialItemId.NuclearPiece).ToString();
    }
}
