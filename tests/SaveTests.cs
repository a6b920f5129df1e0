/*
 * Tests for saving on quit and loading on start. One test plays a mixed session, restarts with
 * Play.Restart and checks levels, stores, energies and wheel values. The other rewrites
 * DataManager.OfflineTime before the next start and checks what the time away earns.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ARestartFindsEverythingAsItWas()
    {
        GameScene scene = Play.Start();
        MushroomManager.Instance.UnlockMushroom();
        ReedManager.Instance.UnlockReed();
        Pond.Instance.Unlock(EnumPondType.DragonFly);
        Play.Wait(10f);
        scene.Tap("mushroom1");
        // The wheel only takes taps in the WaterWheel state, as WaterWheelTests shows.
        GameManager.Instance.State = EnumGameState.WaterWheel;
        scene.Tap("wheel");
        WaterWheel.Instance.UpgradeCapacity();
        Play.Wait(1f);
        float water = EnergyManager.Instance.WaterEnergy, power = WaterWheel.Instance.CurPower;

        scene = Play.Restart();
        Assert.Equal((1, 1, 1, 1), (MushroomManager.Instance.MushroomLevel, ReedManager.Instance.ReedLevel, DataManager.DragonFlyLevel, WaterWheel.Instance.CapacityLevel));
        // The 10 plant energy is the mushroom harvest, and the 10 fish energy is the first
        // dragonfly crop.
        Assert.Equal((10, 10), (EnergyManager.Instance.PlantEnergy, EnergyManager.Instance.FishEnergy));
        // The tap emptied the mushroom group. The first reed group keeps its unharvested 10, and
        // the second reed group is still locked at 0.
        Assert.Equal((0, 10, 0), (scene.Mushrooms[0].PlantEnergy, scene.ReedGroups[0].PlantEnergy, scene.ReedGroups[1].PlantEnergy));
        Assert.Equal(water, EnergyManager.Instance.WaterEnergy, 0.1f);
        Assert.Equal(power, WaterWheel.Instance.CurPower, 0.1f);
        Assert.Equal(150f, WaterWheel.Instance.Capacity);
        // Only the first reed is shown after the restart.
        Assert.True(scene.Reeds[0].gameObject.activeSelf && !scene.Reeds[1].gameObject.activeSelf);
        Assert.Single(scene.DragonFlies);
    }

    [Theory]
    // 15 s away: one crop of each, and the wheel still turns; a day away: every limit holds.
    [InlineData(15, 10, 15f, 15f, 10)]
    [InlineData(86400, 2400, 0f, 20f, 7200)]
    public void TimeAwayIsEarnedUpToTheLimits(int secondsAway, int mushroom, float power, float water, int fish)
    {
        GameScene scene = Play.Start();
        Assert.Equal(0f, EnergyManager.Instance.WaterEnergy);
        MushroomManager.Instance.UnlockMushroom();
        Pond.Instance.Unlock(EnumPondType.DragonFly);
        GameManager.Instance.State = EnumGameState.WaterWheel;
        // Power from the taps: 0 to 20 to 40 at 20% of the capacity of 100, then 50 and 60 at 10%.
        for (int i = 0; i < 4; i++) scene.Tap("wheel");
        Assert.Equal(60f, WaterWheel.Instance.CurPower);

        // Quit saves the prefs. OfflineTime is then set back by secondsAway and saved again, so
        // the next start counts that gap.
        Engine.Quit();
        DataManager.OfflineTime = DateTime.UtcNow.AddSeconds(-secondsAway);
        PlayerPrefs.Save();
        scene = Play.Start(fresh: false);
        Assert.Equal(mushroom, scene.Mushrooms[0].PlantEnergy);
        Assert.Equal(power, WaterWheel.Instance.CurPower, 0.1f);
        Assert.Equal(water, EnergyManager.Instance.WaterEnergy, 0.1f);
        Assert.Equal(fish, EnergyManager.Instance.FishEnergy);
    }
}
