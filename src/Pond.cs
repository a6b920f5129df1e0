/*
 * Runs the pond's creature managers on timers. OnInit builds them, subscribes to OfflineSystem's
 * time-span event and gives each manager a zero timer. Update adds each frame's time to that timer
 * and calls Crop once it reaches the CropSeconds of the manager's PondCropInfo. A reported offline
 * span, capped at PondOfflineSecondsLimit, becomes one Crop(times) call per manager. Point groups
 * and spawns are picked at random for callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the pond's managers, crops each one every CropSeconds of its PondCropInfo, and crops the
/// time away in one go.
/// </summary>
public class Pond : Singleton<Pond>
{
    [SerializeField]
    private PondSpawn[] _spawns;

    [SerializeField]
    private PondPointGroup[] _pointGroups;

    [SerializeField]
    private PondCropInfo[] _cropInfos;

    private readonly List<IPondManager> _managers = new List<IPondManager>();
    /// <summary>
    /// _cropTimes[i] is the timer of _managers[i]; OnInit adds them in pairs so the indexes stay
    /// matched.
    /// </summary>
    private readonly List<float> _cropTimes = new List<float>();

    protected override void OnInit()
    {
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;

        _managers.Add(new DragonFlyManager());
        foreach (IPondManager manager in _managers)
        {
            _cropTimes.Add(0f);
            manager.Init();
        }
    }

    public void Unlock(EnumPondType type)
    {
        foreach (IPondManager manager in _managers)
        {
            if (manager.GetPondType() == type) manager.Unlock();
        }
    }

    public PondPointGroup GetPondPoints()
    {
        return _pointGroups[UnityEngine.Random.Range(0, _pointGroups.Length)];
    }

    public PondSpawn GetRandomSpawn()
    {
        return _spawns[UnityEngine.Random.Range(0, _spawns.Length)];
    }

    public PondCropInfo GetCropInfo(EnumPondType type)
    {
        foreach (PondCropInfo info in _cropInfos)
        {
            if (info.PondType == type) return info;
        }
        // Update and the offline handler read CropSeconds straight from this result, so each
        // manager's pond type needs an entry in _cropInfos.
        return null;
    }

    private void Update()
    {
        for (int i = 0; i < _managers.Count; i++)
        {
            _cropTimes[i] += Time.deltaTime;
            if (_cropTimes[i] >= GetCropInfo(_managers[i].GetPondType()).CropSeconds)
            {
                // As with the plants, time past CropSeconds is dropped.
                _cropTimes[i] = 0f;
                _managers[i].Crop();
            }
        }
    }

    private void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        float overSeconds = Mathf.Min((float)timeSpan.TotalSeconds, Singleton<OfflineSystem>.Instance.PondOfflineSecondsLimit);
        foreach (IPondManager manager in _managers)
        {
            // For example, a 3-hour span under a 7200 s limit with CropSeconds 60 gives 7200 / 60
            // = 120; the int cast drops any part of a crop left over.
            int times = (int)(overSeconds / GetCropInfo(manager.GetPondType()).CropSeconds);
            manager.Crop(times);
        }
    }
}
