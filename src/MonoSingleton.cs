/*
 * Generic singleton base whose Instance getter creates a new GameObject named after T, with a T
 * component, when none is set; Awake overwrites it with the latest component to wake.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 单例基类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }

    protected virtual void OnSingletonInit()
    {

    }
}
