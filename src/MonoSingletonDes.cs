/*
 * Lazy MonoBehaviour singleton without DontDestroyOnLoad: when the instance is destroyed with its
 * scene, Unity's null check treats it as null, so the next Instance call finds or creates another
 * one and runs Init again.
 */
using UnityEngine;


public class MonoSingletonDes<T>: MonoBehaviour where T : MonoSingletonDes<T>
{

    protected static T _instance;

    public static T Instance()
    {

        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(T)) as T;
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
            }
            _instance.Init();
            return _instance;
        }
        else
        {
            return _instance;
        }
    }
    public virtual void Init()
    {

    }
}
