/*
 * Makes one room-selection entry clickable. The entry's GameObject name, read as a number, gives
 * its GameType. The GameType decides where the lock icon lives, whether the entry is shown at all,
 * and which enter request a click sends. The lock starts hidden except for DragonNest_Room. Level
 * or info change messages can hide the lock once the room limits are met, and nothing in this
 * class shows it again.
 */
using FrameWork;
using UnityEngine;
using SimpleJson;

[AddComponentMenu("Game/UIKindItem")]
public class UIKindItem : MonoBehaviour
{
    // 加锁后钥匙图标
    private Transform m_lock;
    // 加锁后的限制描述
    private UILabel m_lockDes;
    private Transform m_tflockDes;
    private FrameWork.GameType m_gameType;
    FrameWork.Player m_player = Singleton<GameMgr>.Instance().Self;

    void Awake()
    {
        m_gameType = Utils.ParseEnum(Utils.TryParseInt(transform.name), GameType.Room_Max);

        // These three room types keep their lock under UIframe; all other types keep it directly
        // below this object.
        if( m_gameType == GameType.Match_Room || m_gameType == GameType.DragonNest_Room  || m_gameType == GameType.Regular_Room)
        {
            m_lock = transform.Find("UIframe/lock");
            m_tflockDes = transform.Find("UIframe/lock/Label");
        }
        else
        {
            m_lock = transform.Find("lock");
            m_tflockDes = transform.Find("lock/Label");
        }
        Utils.Register(UIGameMsgType.UINotify_Change_level, this, OnChangeLock);
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeLock);
        // Boss_room entries are hidden while OpenAppraisal is on.
        if (m_gameType == GameType.Boss_room)
            gameObject.SetActive(!Singleton<VersionSwitch>.Instance().OpenAppraisal);
        Utils.OnClick(transform, OnOpenGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void Start()
    {
        if (m_gameType == GameType.DragonNest_Room)
        {
            if (m_lock != null)
                Utils.SetActive(m_lock, !Singleton<VersionSwitch>.Instance().OpenDragonNestRoom);
            if(!Singleton<VersionSwitch>.Instance().OpenDragonNestRoom && m_lockDes != null)
            {
                m_lockDes.text = "暂未开启";
            }
        }
        else if (m_lock != null)
        {
            Utils.SetActive(m_lock, false);
        }
    }

    private void OnChangeLock(object obj)
    {
        // A hidden lock is never re-checked, so this handler can only remove a lock, never add
        // one.
        if (m_lock != null && m_lock.gameObject.activeInHierarchy)
        {
            if (Singleton<RoomMgr>.Instance().CheckRoomLimits(m_gameType, false))
            {
                m_lock.gameObject.SetActive(false);
            }
        }
    }

    private void OnOpenGame(GameObject go)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        if (FrameWork.GameType.DragonNest_Room == this.m_gameType && !Singleton<VersionSwitch>.Instance().OpenDragonNestRoom)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_POPS_CLOSEDRAGONNESTROOM");
            return;
        }

        // An open DragonNest_Room skips the limit check; every other type must pass
        // CheckRoomLimits before any request is sent.
        if (FrameWork.GameType.DragonNest_Room != this.m_gameType && !Singleton<RoomMgr>.Instance().CheckRoomLimits(this.m_gameType))
        {
            return;
        }

        if (m_gameType == GameType.Nuclear_War)
        {
            // Nuclear_War enters through a sit-down request instead of the generic enter-room
            // request.
            Singleton<NuclearWarMgr>.Instance().RequestSitdown(65535, 65535);
        }
        else
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(this.m_gameType, null);
        }
    }
}
