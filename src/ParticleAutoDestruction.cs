/*
 * Destroys its GameObject once every child ParticleSystem collected in Start has stopped, checking
 * on each frame.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour
{
    private ParticleSystem[] particleSystems;

    // Use this for initialization
    void Start()
    {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        bool destroyMe = true;
        // With no particle systems, the loop finds none running, so the object is destroyed on the
        // first Update.
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (!particleSystem.isStopped)
            {
                destroyMe = false;
            }
        }
        if (destroyMe)
        {
            Destroy(gameObject);
        }
    }
}
