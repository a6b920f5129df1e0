using UnityEngine;

/// <summary>
/// The base of every manager. Instance is set in Awake, then OnInit runs.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance { get; private set; }

    /// <summary>
    /// The transform, cached in Awake.
    /// </summary>
    public Transform CacheTF { get; private set; }

    private void Awake()
    {
        Instance = (T)this;
        CacheTF = transform;
        OnInit();
    }

    protected virtual void OnInit()
    {
    }
}
