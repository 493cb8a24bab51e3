/*
 * Gives each subclass T one static Instance: Awake stores the newest object, and a read before any
 * Awake searches the scene with FindObjectOfType; IsInstantiated never searches.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();

            return instance;
        }
    }

    public static bool IsInstantiated { get { return instance != null; } }

    protected virtual void Awake()
    {
        instance = (T)this;
    }
}
