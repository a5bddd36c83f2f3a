/*
 * Spawns pooled net effects where a bullet lands and caps how many nets of each particle path stay
 * alive. CreatFishNet plays the bullet's net sound and returns early when there is no particle
 * path. It despawns the oldest net of that path once the cap is reached, then spawns and tracks a
 * new one. Some bullet IDs also get chair-coloured sprites, a seat-dependent rotation and a
 * CashCowNet play call. On the quit-room, boss-killed and boss-escape notifications, every net in
 * NetParticlePool is despawned.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;

public class FishNetPoolMngr : MonoSingleton<FishNetPoolMngr>
{
    /// <summary>
    /// Per-path cap that Awake sets to 1 on low-end machines and to 4 otherwise; because the field
    /// is static, the last Awake to run decides it.
    /// </summary>
    static int MAXNETCOUNT = 4;   //    当前屏幕允许最多的网数量
    /// <summary>
    /// Nets per particle path in oldest-first order; index 0 is evicted when the list is full.
    /// </summary>
    Dictionary<string, List<ParticleLayer>> _allNetArr = new Dictionary<string, List<ParticleLayer>>();
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        MAXNETCOUNT = Define.IS_LOW_MECHINE ? 1 : 4;
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, DestroyALLEffect);
        Utils.Register(UIGameMsgType.UINotify_Boss_Been_Killed, this, DestroyALLEffect);
        Utils.Register(UIGameMsgType.UINotify_Boss_Escape, this, DestroyALLEffect);
    }
    /// <summary>
    /// 创建渔网
    /// </summary>
    /// <param name="bullet"></param>
    /// <param name="pos"></param>
    public void CreatFishNet(Bullet bullet, Vector3 pos)
    {
        string soundPath = bullet.Data.netSoundPath;
        string path = bullet.Data.particlePath;
        if (!string.IsNullOrEmpty(soundPath))
        {
            MusicMngr.Instance().Play(soundPath, false);
        }
        // The sound still plays when the particle path is empty.
        if (string.IsNullOrEmpty(path))
            return;
        if (!_allNetArr.ContainsKey(path))
        {
            _allNetArr[path] = new List<ParticleLayer>();
        }

        //空间不够销毁之前的渔网特效
        if (_allNetArr[path].Count >= MAXNETCOUNT)
        {
            // With the low-end cap of 1, each new net of a path despawns the previous one
            // immediately.
            ParticleLayer speNet = _allNetArr[path][0];
            PoolManager.Pools["NetParticlePool"].Despawn(speNet.transform);
            _allNetArr[path].Remove(speNet);
            _allNetArr[path].Remove(speNet);
            _allNetArr[path].Remove(speNet);
        }
        //创建渔网特效
        ParticleLayer pl = PoolManager.Pools["NetParticlePool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(path), pos, Quaternion.identity).GetComponent<ParticleLayer>();

        // The layer receives the pool name it should return to, along with the bullet's
        // particleTime.
        pl.OnSpawn("NetParticlePool", bullet.Data.particleTime);
        (_allNetArr[path]).Add(pl);
        if (bullet.Data.ID == 59 || bullet.Data.ID == 60)
        {
            //设置为玩家颜色
            tk2dSprite[] spriteArr = pl.transform.GetComponentsInChildren<tk2dSprite>();
            foreach (var spr in spriteArr)
            {
                spr.color = Utils.GetNetColorById(bullet.ChairId);
            }
        }
        // The rotation and CashCowNet step apply to a wider set of IDs than the colouring above.
        if (bullet.Data.ID == 59 || bullet.Data.ID == 60 || bullet.Data.ID == 61 || bullet.Data.ID == 62)
        {
            //    调整旋转方向
            Quaternion quaternion = pl.transform.rotation;
            if (GameMgr.Instance().NeedRotate(bullet.ChairId))
            {
                quaternion.z = 180;
            }
            else
            {
                quaternion.z = 0;
            }
            pl.transform.rotation = quaternion;

            if (pl.transform.GetComponent<CashCowNet>())
            {
                pl.transform.GetComponent<CashCowNet>().PlayNet(bullet.Data.ID);
            }
        }
    }

    /// <summary>
    /// Shared handler for the three notifications registered in Awake; the argument is ignored.
    /// </summary>
    void DestroyALLEffect(object obj)
    {
        PoolManager.Pools["NetParticlePool"].DespawnAll();
    }

}
