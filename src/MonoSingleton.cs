/*
 * Gives each MonoBehaviour subclass one lazily found or created instance that outlives scene
 * loads. Instance returns null outside play mode; otherwise it reuses a scene object of type T or
 * creates a GameObject named after the type, calls Init once, and marks it DontDestroyOnLoad.
 */
using UnityEngine;


public class MonoSingleton<T>: MonoBehaviour where T : MonoSingleton<T>
{

    protected static T _instance;

    public static T Instance()
    {

        if (null == _instance)
        {
            if (!Application.isPlaying)
            {
                return null;
            }
            else
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (null == _instance)
                {
                    _instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
                }
                _instance.Init();
                DontDestroyOnLoad(_instance);
            }
        }

        return _instance;
    }
    protected virtual void Init()
    {
       
    }

}
