/*
 * Runs sakura energy production. A per-frame timer adds one crop to every sakura group each
 * CropSeconds, and offline time is turned into whole crops added at once. The crop size grows
 * geometrically with the saved sakura level, and PlantEnergyLimit, 240 crops' worth, is the cap
 * each group applies. Unlocking raises and saves the level and grows the group with the matching
 * ID under a camera close-up, holding Watch state until it finishes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class SakuraManager : Singleton<SakuraManager>
{
    [SerializeField]
    private SakuraGroup[] _sakuras;

    [Header("櫻花收成")]
    [SerializeField]
    private PlantCropInfo _cropInfo;

    private float _cropTime;

    public int SakuraLevel { get; private set; }

    /// <summary>
    /// For example, a default of 8 with a ratio of 2 at level 3 gives 8 * 2^2 = 32.
    /// </summary>
    private int CurAddEnergy
    {
        get
        {
            if (SakuraLevel <= 0) return 0;

            // 當前植物能量產量 = 種植默認產量 * 每次升級產量提升比率 ^ (櫻花等級 - 1)
            return (int)(_cropInfo.CropDefaultEnergy * Mathf.Pow(_cropInfo.CropUpEnergyPerStage, SakuraLevel - 1));
        }
    }

    /// <summary>
    /// 32 per crop gives a cap of 7680.
    /// </summary>
    public int PlantEnergyLimit => CurAddEnergy * 240;

    protected override void OnInit()
    {
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;

        // Read before the groups are set up, since their setter clamps to a limit that depends on
        // it.
        SakuraLevel = DataManager.SakuraLevel;
        for (int i = 0, length = _sakuras.Length; i < length; i++)
        {
            SakuraGroup group = _sakuras[i];
            group.Setup();
        }
    }

    public void UnlockSakura()
    {
        SakuraLevel++;
        DataManager.SakuraLevel = SakuraLevel;

        int idx = SakuraLevel - 1;
        // Group IDs are matched to the new level, so the n-th unlock grows the group with ID n and
        // uses camera entry n - 1.
        SakuraGroup group = GetSakura(SakuraLevel);
        if (group != null)
        {
            Singleton<CameraManager>.Instance.SetWatch(CameraDefine.POS_SAKURA[idx], CameraDefine.ROT_SAKURA[idx]);
            Singleton<GameManager>.Instance.State = EnumGameState.Watch;
            group.Grow(() =>
            {
                Singleton<GameManager>.Instance.State = EnumGameState.Garden;
            });
        }
    }

    private SakuraGroup GetSakura(int id)
    {
        for (int i = 0, length = _sakuras.Length; i < length; i++)
        {
            SakuraGroup group = _sakuras[i];
            if (group.ID == id)
            {
                return group;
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
        if (SakuraLevel <= 0) return;

        _cropTime += deltaTime;
        if (_cropTime >= _cropInfo.CropSeconds)
        {
            // Leftover time beyond CropSeconds is dropped on reset.
            _cropTime = 0f;
            AddEnergy();
        }
    }

    private void AddEnergy()
    {
        for (int i = 0, length = _sakuras.Length; i < length; i++)
        {
            _sakuras[i].AddEnergy(CurAddEnergy);
        }
    }

    private void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        float overSeonds = Mathf.Min((float)timeSpan.TotalSeconds, Singleton<OfflineSystem>.Instance.PlantOfflineSecondsLimit);
        // Offline seconds are capped, then floored to whole crops: 7200 capped seconds at
        // 600-second crops gives 12.
        int cropCount = (int)(overSeonds / _cropInfo.CropSeconds);
        int overEnergy = CurAddEnergy * cropCount;
        for (int i = 0, length = _sakuras.Length; i < length; i++)
        {
            _sakuras[i].AddEnergy(overEnergy);
        }
    }
}
