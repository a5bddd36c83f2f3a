/*
 * Slides a bomb-selection bar in and out with a TweenPosition. A click on this object or a
 * broadcast message toggles it. Awake fills the NGUI fields from the buffer and registers three
 * messages: quitting a room and a regular-room return close the bar, and the open message with
 * payload 1 toggles it. In room 1060 both torpedo entries are hidden and the open position becomes
 * (-210, 0, 0).
 */
using FrameWork;
using UnityEngine;

public class PropsBombSelect : MonoBehaviour
{
    [NguiBufField(0)]
    private TweenPosition m_tween;
    [NguiBufField(1)]
    private Transform m_tfTorpedo;
    [NguiBufField(2)]
    private Transform m_tfTorpedoMulti;
    [NguiBufField(3)]
    private UIGrid m_grid;
    /// <summary>
    /// Set once the room-1060 layout has been applied, so later toggles do not hide and reposition
    /// the entries again.
    /// </summary>
    private bool m_HasChange;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(base.transform, new UIEventListener.VoidDelegate(this.SwitchBombSelect), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        this.m_HasChange = false;
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(this.ChangeRoom));
        Utils.Register(UIGameMsgType.UINotify_Open_BombSelect, this, new NotifyCallBack(this.OnclickBombSelect));
        Utils.Register(UIGameMsgType.UINotify_RegularRoomPopReturn, this, new NotifyCallBack(this.CloseBombSelect));
    }

    public void ChangeRoom(object obj)
    {
        this.m_tween.PlayReverse();
    }

    private void CloseBombSelect(object obj = null)
    {
        // The bar closes only when it sits exactly at its open position; a closed bar or one
        // mid-slide is left alone.
        if (this.m_tween.transform.localPosition == this.m_tween.to)
        {
            this.m_tween.PlayReverse();
        }
    }

    private void OnclickBombSelect(object obj)
    {
        if (base.gameObject.activeInHierarchy && (obj != null))
        {
            // Payload 1 is this bar's toggle; PropsTorpedo reacts to payload 2 on the same
            // message.
            if (((int) obj) == 1)
            {
                this.SwitchBombSelect(null);
            }
        }
    }

    private void RefreshView()
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1060)
        {
            Utils.SetActive(this.m_tfTorpedo, false);
            Utils.SetActive(this.m_tfTorpedoMulti, false);
            this.m_tween.to = new Vector3(-210f, 0f, 0f);
        }
    }

    private void SwitchBombSelect(GameObject go = null)
    {
        if ((Singleton<GameMgr>.Instance().RoomId == 1060) && !this.m_HasChange)
        {
            Utils.SetActive(this.m_tfTorpedo, false);
            Utils.SetActive(this.m_tfTorpedoMulti, false);
            // Repositioning the grid closes the gaps left by the two hidden entries.
            this.m_grid.Reposition();
            this.m_tween.to = new Vector3(-210f, 0f, 0f);
            this.m_HasChange = true;
        }
        // A bar at from opens, a bar fully at to closes, and a bar anywhere in between ignores the
        // click.
        if (this.m_tween.transform.localPosition != this.m_tween.from)
        {
            if (this.m_tween.transform.localPosition == this.m_tween.to)
            {
                this.m_tween.PlayReverse();
            }
        }
        else
        {
            this.m_tween.PlayForward();
        }
    }
}
