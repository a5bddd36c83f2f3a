/*
 * A skill bullet built on UIBullet, with optional fan-shaped child prongs and timed flash effects.
 * InitBullet resets state, aims along the gun, and then may time the bullet's life, tween it to a
 * clicked point, or both. It also fans out each UIBulletSon and gives each prong a delayed
 * particle. While prongs exist the root stays in place and only the prongs move.
 */
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISkillBullet : UIBullet
{
    public float randomBoomDelay = 0.5f;

    public float randomBoomDis = 0.2f;

    public List<UIBulletSon> bulletSon;

    public List<Transform> bulletBGSon;

    //自带的闪烁效果
    public List<ParticleLayer> randomBoom;

    private static System.Action<ParticleLayer> asr;

    protected override void Update()
    {
        // Prongs move themselves, so the root moves only when there are none.
        if (self.Data.isMove && bulletSon.Count <= 0)
        {
            BulletMove();
        }
    }

    public override void InitBullet(Transform gun, Bullet bullet, OnBulletToDo callBack = null, OnBulletToDo onbirth = null, Vector3 clickPos = default(Vector3), GameObject fish = null)
    {
        m_canCollect = true;
        gameObject.SetActive(false);
        m_fishes.Clear();
        self = bullet;

        if (m_bc)
        {
            m_bc.enabled = !self.Skill.isNormal;
        }

        this.m_callBack = callBack;

        if (onbirth != null) { onbirth(!self.isLockState); }

        InitRotate(gun);
        gameObject.SetActive(true);

        // Timed life, e.g. collectTime 1 and bulletTime 3: hits are reported at 1 second,
        // collecting stops, and the bullet despawns at 3 seconds.
        if (self.Data.bulletTime > 0)
        {
            StartCoroutine(DestroyBullet(self.Data.collectTime, self.Data.bulletTime));
        }
        if (!bullet.Data.isMove && bullet.Data.isTarget)
        {
            // The target point lies ClickDistance along the gun's up axis from the gun's position.
            ReachTarget(gun.transform.position + gun.transform.up.normalized * bullet.ClickDistance);
        }
        if (bulletSon.Count > 0)
        {
            Utils.ForEach(bulletSon.Count, (i) => {
                if (bulletBGSon.Count > i)
                {
                    // Prong i turns by -i*r plus (n-1)*r/2, so the prongs fan evenly around the
                    // gun direction; n=3 and r=15 give 15, 0 and -15 degrees.
                    bulletBGSon[i].localEulerAngles = new Vector3(0f, 0f, -i * self.Data.bulletRadian + (self.Data.bulletNum - 1) * self.Data.bulletRadian / 2);
                    bulletBGSon[i].GetComponent<ParticleLayer>().Stop();
                    // Each prong's particle is stopped, then restarted 0.3 seconds after spawn.
                    StartCoroutine(IDalyeBoom(bulletBGSon[i].GetComponent<ParticleLayer>()));
                }
                bulletSon[i].Init(this, self,self.ChairId,new Vector3(0f, 0f, -i * self.Data.bulletRadian+(self.Data.bulletNum - 1) * self.Data.bulletRadian / 2));
            });
        }

        // Low-end devices skip the flash effects while playing.
        if (Define.IS_LOW_MECHINE && Application.isPlaying)
        {
            return;
        }
        
        if (randomBoom.Count>0)
        {
            randomBoom.ForEach((ParticleLayer r) => {
                r.Stop();
            });
            // Stopping by name first restarts the sequence rather than running two copies at once.
            StopCoroutine("IRandomBoom");
            StartCoroutine("IRandomBoom");
        }

    }

    private IEnumerator IDalyeBoom(ParticleLayer pl)
    {
        yield return new WaitForSeconds(0.3f);
        pl.Replay();
    }

    IEnumerator IRandomBoom()
    {
        // The flashes replay one after another, randomBoomDis seconds apart, after an initial
        // randomBoomDelay.
        yield return new WaitForSeconds(randomBoomDelay);
        for (int i = 0; i < randomBoom.Count; i++)
        {
            randomBoom[i].Replay();
            yield return new WaitForSeconds(randomBoomDis);
        }
    }

    /// <summary>
    /// Tween time is distance divided by bulletSpeed, so the bullet travels at its normal speed; on
    /// arrival it reports, drops a net at the target, requests the hit and despawns.
    /// </summary>
    void ReachTarget(Vector3 vec3)
    {
        //子弹发生容器（子弹跟随移动）
        FlyTween.Build(this.gameObject).SetEndPos(vec3).SetTotalTime(Vector3.Distance(transform.position, vec3) / self.Data.bulletSpeed).SetOnComplete((g) =>
        {
            //子弹使用的最后报文
            if (m_callBack != null)
            {
                m_callBack(true);
            }
            //最后一条网（点击定位打渔杀虾）
            MonoSingleton<FishNetPoolMngr>.Instance().CreatFishNet(self, vec3);
            FishPoolMngr.Instance().RequestHitFish(self, m_fishes, vec3);
            DeSpawn();
        }).Run();
    }


    IEnumerator DestroyBullet(float collectTime, float time)
    {
        yield return new WaitForSeconds(collectTime);
        //子弹使用的最后报文
        if (m_callBack != null)
        {
            m_callBack(true);
        }
        // The timed report passes Vector3.zero as the hit position, unlike the tween path, which
        // passes the target point.
        FishPoolMngr.Instance().RequestHitFish(self, m_fishes, Vector3.zero);
        m_canCollect = false;
        yield return new WaitForSeconds(time - collectTime);
        DeSpawn();
    }
}
