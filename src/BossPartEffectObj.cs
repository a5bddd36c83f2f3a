/*
 * Base component for boss part effects, and BossPartEffect does nothing by default.
 */
using System;
using UnityEngine;
using FrameWork;
using DragonBones;
using Object = UnityEngine.Object;

public abstract class BossPartEffectObj : MonoBehaviour
{
    public virtual void BossPartEffect()
    {
    }
}
