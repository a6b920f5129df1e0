/*
 * Keeps the pond's dragonflies in step with the saved dragonfly level. Init spawns one per level,
 * and Unlock adds one with a camera close-up. Crop pays out fish energy from the level's entry in
 * the pond crop table while every spawned dragonfly plays its particle effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragonFlyManager : IPondManager
{
    // value will be generated when we unlockPond
    private List<DragonFly> _dragonflies = new List<DragonFly>();

    public EnumPondType GetPondType()
    {
        return EnumPondType.DragonFly;
    }
    public int Level { get; private set; }
    
    public void Init()
    {
        // Level must be read before CreateDragonFlies, which spawns exactly Level dragonflies.
        Level = DataManager.DragonFlyLevel;
        
        CreateDragonFlies();
    }

    private void CreateDragonFlies()
    {
        // count is Player's dragonfly in pond(item in pond)
        for (int i = 0; i < Level; i++)
        {
            DragonFly dragonFly = CreateDragonfly();
            dragonFly.SetPath(Pond.Instance.GetPondPoints());
        }
    }

    private DragonFly CreateDragonfly()
    {
        PondSpawn spawn = Pond.Instance.GetRandomSpawn();
        GameObject item = spawn.Create(GetPondType());
        // The list keeps every dragonfly spawned here, so Crop can play effects on all of them.
        _dragonflies.Add(item.GetComponent<DragonFly>());
        return item.GetComponent<DragonFly>();
    }

    public void Unlock()
    {
        Level++;
        DataManager.DragonFlyLevel = Level;

        DragonFly dragonfly = CreateDragonfly();

        // 相机移动
        Vector3 pos = dragonfly.transform.position;
        // The watch point sits 400 units above the new dragonfly.
        pos.y += 400f;
        Singleton<CameraManager>.Instance.SetWatch(pos);
        Singleton<GameManager>.Instance.State = EnumGameState.Watch;
        // State stays Watch until the grow animation ends; only then does the dragonfly get its
        // path, so taps cannot send it flying while it grows.
        dragonfly.Grow(() =>
        {
            Singleton<GameManager>.Instance.State = EnumGameState.Pond;
            dragonfly.SetPath(Pond.Instance.GetPondPoints());
        });
    }

    public void Crop()
    {
        // With no dragonflies there is no table entry to read, since CalcCropEnergy indexes Level
        // - 1.
        if (Level <= 0) return;


        // PondCropInfo 是指蜻蜓的收益資訊
        PondCropInfo cropInfo = Pond.Instance.GetCropInfo(GetPondType());

        // 計算蜻蜓下的能量
        int effect = CalcCropEnergy(cropInfo);
        // 表前端本地變數
        Singleton<EnergyManager>.Instance.fishEnergyIncreased[(int)GetPondType()] = effect;
        // 表實質值變數
        Singleton<EnergyManager>.Instance.FishEnergy += effect;

        // 蜻蜓的動畫特效
        foreach (DragonFly dragonfly in _dragonflies)
        {
            dragonfly.playDragonFlyEnergyParticle();
        }
    }


    public void Crop(int times)
    {
        if (Level <= 0) return;

        PondCropInfo cropInfo = Pond.Instance.GetCropInfo(GetPondType());

        // 計算蜻蜓下的能量
        int effect = CalcCropEnergy(cropInfo) * times;

        // The single payout is scaled by times, so an entry of 12 with times 3 adds 36; this
        // overload does not write fishEnergyIncreased.
        Singleton<EnergyManager>.Instance.FishEnergy += effect;

        foreach (DragonFly dragonfly in _dragonflies)
        {
            dragonfly.playDragonFlyEnergyParticle();
        }
    }

    // 收益計算式
    // 計算蜻蜓收益的方法
    private int CalcCropEnergy(PondCropInfo info)
    {
        // Level 1 reads CropEnergys[0], level 2 reads [1], and so on; both callers return early
        // when Level is 0 or less.
        return info.CropEnergys[Level - 1];
    }

}
