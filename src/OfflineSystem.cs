using System;
using UnityEngine;

/// <summary>
/// Saves the time when the game goes away. At Start, after every manager has subscribed in its OnInit,
/// it raises TimeSpanChanged with the time away, if a time was saved.
/// </summary>
public class OfflineSystem : Singleton<OfflineSystem>
{
    public static event OnOfflineSystemTimeSpanChanged TimeSpanChanged;

    [SerializeField]
    private float _plantOfflineSecondsLimit = 7200f;

    [SerializeField]
    private float _waterWheelOfflineSecondsLimit = 3600f;

    [SerializeField]
    private float _pondOfflineSecondsLimit = 7200f;

    public float PlantOfflineSecondsLimit => _plantOfflineSecondsLimit;
    public float WaterWheelOfflineSecondsLimit => _waterWheelOfflineSecondsLimit;
    public float PondOfflineSecondsLimit => _pondOfflineSecondsLimit;

    private void Start()
    {
        DateTime? offlineTime = DataManager.OfflineTime;
        if (offlineTime.HasValue) TimeSpanChanged?.Invoke(DateTime.UtcNow - offlineTime.Value);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause) DataManager.OfflineTime = DateTime.UtcNow;
    }

    private void OnApplicationQuit()
    {
        DataManager.OfflineTime = DateTime.UtcNow;
    }

    private void OnDestroy()
    {
        // The managers that subscribed go with the scene.
        TimeSpanChanged = null;
    }
}
