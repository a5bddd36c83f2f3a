/*
 * Exposes this singleton MonoBehaviour's coroutine start and stop, so code that has no
 * MonoBehaviour of its own can run enumerators through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class MonoFouction : MonoSingleton<MonoFouction> {

    public void RunCoroutine(IEnumerator enumerator)
    {
        StartCoroutine(enumerator);
    }
    public void StopCoroutineFunc(IEnumerator enumerator)
    {
        StopCoroutine(enumerator);
    }
}
