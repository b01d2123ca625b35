/*
 * Lazily finds the scene object of type T on Instance access and calls its Init when found; if
 * none exists it logs a warning, returns null and searches again next time.
 */
using UnityEngine;

public abstract class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    static T instance = null;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance != null)
                {
                    instance.Init();
                }
                else
                {
                    Debug.LogWarning("Error init");
                }
            }
            return instance;
        }
    }

    protected virtual void Init()
    {
    }
}
