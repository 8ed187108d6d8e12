using System.Linq;
using UnityEngine;

/// <summary>
/// The scene's one instance of T, found again when it is missing or destroyed, inactive objects
/// included.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectsOfType<T>(true).FirstOrDefault();
            }
            return s_Instance;
        }
    }
}

public class Singleton<T> where T : class, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new T();
            }
            return s_Instance;
        }
    }
}
