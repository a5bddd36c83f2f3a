/*
 * Drives one pooled bullet from firing until it returns to "BulletPool". InitBullet resets
 * per-shot state and picks a path: a locked bullet hits its locked fish at once, a moveType 1
 * bullet follows a BultMoveBL path and can only hit once that path completes, and other bullets
 * fly straight from the gun, moved each frame by Update. Trigger contacts resolve to a fish or
 * boss part and go to OnHit, which records each fish once, spawns a net and asks FishPoolMngr to
 * resolve the hit. Quit and clear-bullet messages despawn the bullet.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Game/UIBullet")]
public class UIBullet : MonoBehaviour
{
    /// <summary>
    /// While false every contact is ignored; moveType 1 bullets keep it false until their path
    /// callback runs.
    /// </summary>
    protected bool m_canCollect = true;//是否可以碰触鱼

    protected Vector3 m_direction;

    protected Bullet self = null;

    protected float m_width = 0;

    protected float m_height = 0;

    /// <summary>
    /// Inset from the world edges, so bouncing starts once the bullet passes the width or height
    /// minus this margin.
    /// </summary>
    protected float m_gap = 0.05f;
    //回调
    protected OnBulletToDo m_callBack;

    /// <summary>
    /// Fish already hit by this bullet, one entry per fish; the whole list is sent with each hit
    /// request.
    /// </summary>
    protected List<NormalFish> m_fishes;

    protected BoxCollider m_bc;

    protected BultMoveBL m_movebl;

    void Awake()
    {
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuit);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Clear_Bullet, this, OnQuit);
        m_fishes = new List<NormalFish>();
        m_height = Define.WORLD_HEIGHT - m_gap;
        m_width = Define.WORLD_WIDTH - m_gap;
        m_bc = transform.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// 初始化现金场的子弹外观
    /// </summary>
    private void setCashBulSkin()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            // Only the child whose index equals the shooter's ChairId stays visible, e.g. ChairId
            // 2 shows the third child.
            if (i == self.ChairId)//该view展示相应的子弹外观
            {
                Utils.SetActive(trans, true);
            }
            else
            {
                Utils.SetActive(trans, false);
            }
        }
    }

    void OnDisable()
    {
        this.StopAllCoroutines();
    }

    private void OnQuit(object obj)
    {
        DeSpawn();
    }

    public virtual void InitBullet(Transform gun, Bullet bullet, OnBulletToDo callBack = null, OnBulletToDo onbirth = null, Vector3 clickPos = default(Vector3), GameObject fish = null)
    {
        m_canCollect = true;
        // Kept inactive while its state is reset; the locked path below never reactivates it.
        gameObject.SetActive(false);
        m_fishes.Clear();
        self = bullet;
        //初始化子弹外观(现金场)
        if (GameMgr.Instance().RoomId == 1100 && transform.childCount == 4)
        {
            // Seat skins are applied only in room 1100, and only when exactly four children exist.
            setCashBulSkin();
        }

        m_bc.enabled = true;
        this.m_callBack = callBack;

        // onbirth receives true for a free-flying shot and false for a locked one.
        if (onbirth != null) { onbirth(!self.isLockState); }
        if (self.isLockState)
        {
            if (GameMgr.Instance().GetPlayer(self.ChairId) == null)
            {
                DeSpawn();
                return;
            }
            // A locked hit is resolved here only for a robot seat or the local user's own seat;
            // bullets from any other seat just despawn.
            if (!GameMgr.Instance().GetPlayer(self.ChairId).IsRobot && !GameMgr.Instance().CheckUserPlayerChairId(self.ChairId))
            {
                DeSpawn();
                return;
            }
            OnHit(self.LockFishReference.gameObject);
        }
        else
        {
            if (self.Data.moveType == 1)
            {
                m_canCollect = false;
                m_movebl = new BultMoveBL();
                // Hits stay off until the path reports completion, and then any fish passed in is
                // hit directly.
                m_movebl.Init(transform.position, clickPos, transform, gun, () => { m_canCollect = true; if (fish != null) { OnHit(fish); } });
            }
            InitRotate(gun);
            gameObject.SetActive(true);
        }
    }


    protected void InitRotate(Transform gun)
    {
        // The gun's up axis, rotated into world space, becomes the flight direction.
        m_direction = gun.rotation * Vector3.up;
        //根据枪的方向设置子弹节点的夹角
        transform.eulerAngles = new Vector3(0f, 0f, gun.eulerAngles.z);
    }

    //设置子弹节点夹角
    protected void SetRotation(Vector3 dir)
    {
        Quaternion tmpQuaternion;
        tmpQuaternion = new Quaternion();
        // The z angle of the rotation from up to the new direction keeps the sprite facing its
        // travel after a bounce.
        tmpQuaternion.SetFromToRotation(Vector3.up, dir);
        transform.eulerAngles = new Vector3(0f, 0f, tmpQuaternion.eulerAngles.z);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!m_canCollect)
        {
            return;
        }
        if(other == null)
        {
            return;
        }
        GameObject target = other.gameObject;
        // A fish struck on any child collider resolves to its NormalFish root; boss parts count as
        // themselves; every other tag is ignored.
        if (other.tag == "fish" || other.CompareTag("fish"))
            target = other.transform.GetComponentInParent<NormalFish>().gameObject;
        else if (other.tag == "bosspart" || other.CompareTag("bosspart"))
            target = other.gameObject;
        else
            target = null;
        if (target != null)
        {
            OnHit(target);
        }
    }

    void OnHit(GameObject other)
    {
        // In room 1080 during DragonProgress.LastAttack, only bullets with Rate 1 can hit.
        if (GameMgr.Instance().RoomId == 1080 && DragonNestMgr.Instance().CurDragonProgress == DragonProgress.LastAttack && self.Rate != 1)
        {
            return;
        }
        if (!m_canCollect)
        {
            return;
        }
        if (other != null)
        {
            NormalFish fish = other.GetComponent<NormalFish>();

            // Boss_Play fish react only to the local user's bullets.
            if (fish != null && fish.FishType == FishType.Fish_Boss_Play && !GameMgr.Instance().CheckUserPlayerChairId(self.ChairId))
            {
                return;
            }

            //碰到鱼时说话
            if (fish != null && GameMgr.Instance().CheckUserPlayerChairId(self.ChairId))
            {
                FishPoolMngr.Instance().HitFishSpeak(fish);
            }
            // Repeat contacts with the same fish neither call OnBulletHit again nor spawn another
            // net.
            if (fish != null && !m_fishes.Contains(fish))
            {
                fish.OnBulletHit();
                m_fishes.Add(fish);

                if (!self.isLockState)
                {
                    MonoSingleton<FishNetPoolMngr>.Instance().CreatFishNet(self, transform.position);
                }

            }

            // Bullets without a timed life report at once: callback, a hit request with every fish
            // collected so far, then despawn unless isTrigger keeps the bullet alive to report
            // again on later contacts.
            if (self.Data.bulletTime <= 0)
            {
                if(m_callBack != null)
                {  
                    m_callBack(true);
                }
                FishPoolMngr.Instance().RequestHitFish(self, m_fishes, transform.position);
                if (!self.Data.isTrigger)
                {
                    DeSpawn();
                }
            }
        }
    }

    protected void DeSpawn()
    {
        // The check keeps a bullet that has already gone back to the pool, for example after its
        // hit, from being despawned a second time by a quit message.
        if (PoolManager.Pools["BulletPool"].IsSpawned(transform))
        {
            PoolManager.Pools["BulletPool"].Despawn(transform);
        }
    }

    protected void BulletMove()
    {
        if (self.Data.isBound)
        {
            // At most one axis is reflected per frame, x first; requiring movement toward the edge
            // keeps a bullet that is already past it from flipping back and forth.
            if (transform.position.x > m_width && m_direction.x > 0 || transform.position.x < -m_width && m_direction.x < 0)
            {
                m_direction.x = -m_direction.x;
                SetRotation(m_direction);
            }
            else if (transform.position.y > m_height && m_direction.y > 0 || transform.position.y < -m_height && m_direction.y < 0)
            {
                m_direction.y = -m_direction.y;
                SetRotation(m_direction);
            }
        }
        transform.Translate(m_direction * Time.deltaTime * self.Data.bulletSpeed, Space.World);
    }

    protected virtual void Update()
    {
        if (self.Data.isMove)
        {
            if (self.Data.moveType == 1)
            {
                m_movebl.BulletMove();
            }
            else
            {
                BulletMove();
            }
        }
    }
}
