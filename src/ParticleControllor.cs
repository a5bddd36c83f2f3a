/*
 * Restarts its required ParticleSystem after a configurable delay of 0–10 s; Stop and OnDisable
 * cancel the pending restart and stop the particles.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 播放循环的粒子系统…
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleControllor : MonoBehaviour
{
    ParticleSystem ps;

    [Range(0f,10f)]
    public float delay;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void Play()
    {
        StartCoroutine(IPlay());
    }

    IEnumerator IPlay()
    {
        ps.Stop();
        yield return new WaitForSeconds(delay);
        ps.Play();
    }

    public void Stop()
    {
        // Cancels a pending IPlay so that a delayed Play cannot start the particles after Stop.
        StopAllCoroutines();
        ps.Stop();
    }

    void OnDisable()
    {
        Stop();
    }

}
