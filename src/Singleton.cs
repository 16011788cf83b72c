/*
 * Lazily creates one instance of T on first access to Instance; the double-checked lock keeps
 * concurrent first calls from making two.
 */
using UnityEngine;

public abstract class Singleton<T> where T : new()
{
    private static T _instance;//申明实例
    private static readonly object _lock = new object();

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lock)//锁定防止同一时间访问_instance对象  
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                    }

                }

            }

            return _instance;

        }

    }
}
