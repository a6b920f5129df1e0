/*
 * Runs the mushroom groups' energy production. A per-frame timer adds one crop of energy to every
 * group each CropSeconds, and an offline time span is turned into whole crops and added in one go.
 * The crop size grows geometrically with the saved mushroom level, and PlantEnergyLimit exposes
 * 240 crops' worth. Unlocking raises and saves the level, then shows the matching group growing
 * while the game sits in Watch state.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class MushroomManager : Singleton<MushroomManager>
{
    [SerializeField]
    private MushroomGroup[] _mushrooms;

    [Header("蘑菇收成")]
    [SerializeField]
    private PlantCropInfo _cropInfo;

    private float _cropTime;

    public int MushroomLevel { get; private set; }

    public PlantCropInfo CropInfo => _cropInfo;

    /// <summary>
    /// For example, a default of 10 with a ratio of 1.5 at level 3 gives 10 * 1.5^2 = 22.5,
    /// truncated to 22.
    /// </summary>
    private int CurAddEnergy
    {
        get
        {
            // Level 0 means nothing is unlocked, so no energy is produced.
            if (MushroomLevel <= 0) return 0;

            // 当前植物能量产量 = 种植默认产量 * 每次升级产量提升比率 ^ (蘑菇等级 - 1)
            return (int)(_cropInfo.CropDefaultEnergy * Mathf.Pow(_cropInfo.CropUpEnergyPerStage, MushroomLevel - 1));
        }
    }

    /// <summary>
    /// With 22 per crop the limit is 22 * 240 = 5280; at level 0 it is 0.
    /// </summary>
    public int PlantEnergyLimit => CurAddEnergy * 240;

    protected override void OnInit()
    {
        // A static event, so offline catch-up arrives through OnOfflineSystemTimeSpanChanged.
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;

        MushroomLevel = DataManager.MushroomLevel;
        for (int i = 0, length = _mushrooms.Length; i < length; i++)
        {
            MushroomGroup mushroom = _mushrooms[i];
            mushroom.Setup();
        }
    }

    public void UnlockMushroom()
    {
        MushroomLevel++;
        DataManager.MushroomLevel = MushroomLevel;

        int idx = MushroomLevel - 1;
        // The group whose ID equals the new level is the one that grows, and idx picks the
        // matching camera entry; if none matches, the level is still raised and saved but nothing
        // is shown.
        MushroomGroup mushroom = GetMushroom(MushroomLevel);
        if (mushroom != null)
        {
            Singleton<CameraManager>.Instance.SetWatch(CameraDefine.POS_MUSHROOM[idx], CameraDefine.ROT_MUSHROOM[idx]);
            Singleton<GameManager>.Instance.State = EnumGameState.Watch;
            mushroom.Grow(() =>
            {
                Singleton<GameManager>.Instance.State = EnumGameState.Garden;
            });
        }
    }

    private MushroomGroup GetMushroom(int id)
    {
        for (int i = 0, length = _mushrooms.Length; i < length; i++)
        {
            MushroomGroup mushroom = _mushrooms[i];
            if (mushroom.ID == id)
            {
                return mushroom;
            }
        }
        return null;
    }

    private void Update()
    {
        EnergyCounDown(Time.deltaTime);
    }

    private void EnergyCounDown(float deltaTime)
    {
        if (MushroomLevel <= 0) return;

        _cropTime += deltaTime;
        if (_cropTime >= _cropInfo.CropSeconds)
        {
            // Reset to zero rather than reduced by CropSeconds, so time beyond the threshold in
            // that frame is dropped.
            _cropTime = 0f;
            AddEnergy();
        }
    }

    private void AddEnergy()
    {
        for (int i = 0, length = _mushrooms.Length; i < length; i++)
        {
            MushroomGroup mushroom = _mushrooms[i];
            mushroom.AddEnergy(CurAddEnergy);
        }
    }

    private void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        // Offline time is capped at the plant limit and only whole crops count: 3700 seconds with
        // 60-second crops gives 61 crops.
        float overSeonds = Mathf.Min((float)timeSpan.TotalSeconds, Singleton<OfflineSystem>.Instance.PlantOfflineSecondsLimit);
        int cropCount = (int)(overSeonds / _cropInfo.CropSeconds);
        int overEnergy = CurAddEnergy * cropCount;
        for (int i = 0, length = _mushrooms.Length; i < length; i++)
        {
            MushroomGroup mushroom = _mushrooms[i];
            mushroom.AddEnergy(overEnergy);
        }
    }
}
