/*
 * Restarts a serialized particle system whenever the object is enabled and returns the object to
 * ParticlePool after duration seconds through Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

public class ParticleComponent : MonoBehaviour
{
    //  计时停止
    [SerializeField]
    ParticleSystem particle;
    [SerializeField]
    float duration;

    void OnEnable()
    {
        Play();
    }

    public void Init(float duration)
    {
        // Affects only later plays; if OnEnable has already run, the pending despawn still uses
        // the old duration.
        this.duration = duration;
    }

    //创建特效
    public void Play()
    {
        particle.Stop();
        particle.Play();
        // Invoke calls DelayClose by name after duration seconds.
        Invoke("DelayClose", duration);
    }

    IEnumerator IPlay()
    {
        particle.Stop();
        particle.Play();
        yield return new WaitForSeconds(duration);
        particle.Stop();
        PoolManager.Pools["ParticlePool"].Despawn(transform);
    }

    void DelayClose()
    {
        PoolManager.Pools["ParticlePool"].Despawn(transform);
    }
}
