/*
 * Drives reed energy production. A per-frame timer adds one crop to every reed group each
 * CropSeconds, offline time becomes whole crops added at once, and the crop size grows
 * geometrically with the saved reed level. Unlocking looks up the reed whose ID equals the new
 * level across all groups and grows it under a camera close-up, holding Watch state until the
 * animation ends.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ReedManager : Singleton<ReedManager>
{
    [SerializeField]
    private ReedGroup[] _reedGroups;

    [Header("蘆葦收成")]
    [SerializeField]
    private PlantCropInfo _cropInfo;

    private float _cropTime;

    public int ReedLevel { get; private set; }

    /// <summary>
    /// Groups clamp their stored energy to this; 15 per crop gives 3600.
    /// </summary>
    public int PlantEnergyLimit => CurAddEnergy * 240;

    /// <summary>
    /// Default energy times the per-level ratio raised to level - 1, truncated; level 1 gives the
    /// default itself.
    /// </summary>
    private int CurAddEnergy
    {
        get
        {
            if (ReedLevel <= 0) return 0;

            return (int)(_cropInfo.CropDefaultEnergy * Mathf.Pow(_cropInfo.CropUpEnergyPerStage, ReedLevel - 1));
        }
    }

    protected override void OnInit()
    {
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;

        // Set before the groups' Setup, because their energy setter clamps to PlantEnergyLimit,
        // which depends on this level.
        ReedLevel = DataManager.ReedLevel;
        for (int i = 0, length = _reedGroups.Length; i < length; i++)
        {
            ReedGroup reed = _reedGroups[i];
            reed.Setup();
        }
    }

    private void Update()
    {
        EnergyCounDown(Time.deltaTime);
    }

    private void EnergyCounDown(float deltaTime)
    {
        if (ReedLevel <= 0) return;

        _cropTime += deltaTime;
        if (_cropTime >= _cropInfo.CropSeconds)
        {
            // Reset to zero, so overshoot past CropSeconds in that frame is dropped.
            _cropTime = 0f;
            AddEnergy();
        }
    }

    private void AddEnergy()
    {
        for (int i = 0, length = _reedGroups.Length; i < length; i++)
        {
            _reedGroups[i].AddEnergy(CurAddEnergy);
        }
    }

    public void UnlockReed()
    {
        ReedLevel++;
        DataManager.ReedLevel = ReedLevel;

        int idx;
        // idx comes back as the index of the group holding the reed and picks the camera position
        // and rotation.
        Reed reed = GetReed(ReedLevel, out idx);
        Singleton<CameraManager>.Instance.SetWatch(CameraDefine.POS_REED[idx], CameraDefine.ROT_REED[idx]);
        Singleton<GameManager>.Instance.State = EnumGameState.Watch;
        reed.Grow(() =>
        {
            Singleton<GameManager>.Instance.State = EnumGameState.Garden;
        });
    }

    private Reed GetReed(int id, out int index)
    {
        index = -1;
        for (int i = 0, length = _reedGroups.Length; i < length; i++)
        {
            // index is updated before the search, so on a match it names the group that was
            // searched.
            index = i;
            ReedGroup reedGroup = _reedGroups[i];
            Reed reed = reedGroup.GetReed(id);
            if (reed != null) return reed;
        }
        return null;
    }

    private void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        float overSeonds = Mathf.Min((float)timeSpan.TotalSeconds, Singleton<OfflineSystem>.Instance.PlantOfflineSecondsLimit);
        // Whole crops only: 125 capped seconds with 60-second crops gives 2 crops.
        int cropCount = (int)(overSeonds / _cropInfo.CropSeconds);
        int overEnergy = CurAddEnergy * cropCount;
        for (int i = 0, length = _reedGroups.Length; i < length; i++)
        {
            _reedGroups[i].AddEnergy(overEnergy);
        }
    }
}
