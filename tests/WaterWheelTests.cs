/*
 * Tests for the water wheel: which taps add power and how much, how power decays and water energy
 * grows, upgrades that persist across a restart, and the spray's stages. Power is raised only by
 * taps made in the WaterWheel state and off the UI.
 */
using Xunit;

public class WaterWheelTests
{
    [Fact]
    public void OnlyTapsInWaterWheelStateAndOffTheUIAddPowerUpToCapacity()
    {
        GameScene scene = Play.Start();
        // This tap comes before the state is set to WaterWheel, so it adds nothing.
        scene.Tap("wheel");
        Assert.Equal(0f, WaterWheel.Instance.CurPower);

        GameManager.Instance.State = EnumGameState.WaterWheel;
        scene.Tap("wheel");
        scene.Tap("wheel", overUI: true);
        Assert.Equal(20f, WaterWheel.Instance.CurPower);
        // 20% of capacity below 30% power, 10% below 70%, then 5%.
        for (int i = 0; i < 5; i++) scene.Tap("wheel");
        Assert.Equal(75f, WaterWheel.Instance.CurPower);
        // Ten more steps of 5 would reach 125, but power stops at the capacity of 100.
        for (int i = 0; i < 10; i++) scene.Tap("wheel");
        Assert.Equal(100f, WaterWheel.Instance.CurPower);
    }

    [Fact]
    public void PowerFallsWhileWaterEnergyGrowsFasterAtHighPower()
    {
        GameScene scene = Play.Start();
        GameManager.Instance.State = EnumGameState.WaterWheel;
        for (int i = 0; i < 4; i++) scene.Tap("wheel");
        Play.Wait(1f);
        // Four taps give 60, which falls to 57 in one second.
        Assert.Equal(57f, WaterWheel.Instance.CurPower, 0.01f);
        // 1 a second, raised by half between 30% and 70% power.
        Assert.Equal(1.5f, EnergyManager.Instance.WaterEnergy, 0.01f);
        // The slider shows power over capacity: 57 / 100 = 0.57. The speed text may read 57 or 58.
        Assert.Equal(0.57f, scene.PowerSlider.value, 0.01f);
        Assert.Matches("^Speed: 5[78]$", scene.SpeedText.text);
    }

    [Fact]
    public void UpgradesRaiseCapacityAndRateAndAreSaved()
    {
        GameScene scene = Play.Start();
        WaterWheel.Instance.UpgradeCapacity();
        WaterWheel.Instance.UpgradeEnergy();
        // One capacity upgrade takes 100 to 150, and one energy upgrade takes the rate from 1 to
        // 1.5.
        Assert.Equal("150", scene.CapacityText.text);
        Assert.Equal(1.5f, WaterWheel.Instance.WaterEnergyPerSecond);

        scene = Play.Restart();
        Assert.Equal((1, 1), (WaterWheel.Instance.CapacityLevel, WaterWheel.Instance.EnergyLevel));
        Assert.Equal("150", scene.CapacityText.text);
        Assert.Equal(1.5f, WaterWheel.Instance.WaterEnergyPerSecond);
    }

    [Fact]
    public void TheSprayFollowsTheWheelsSpeed()
    {
        GameScene scene = Play.Start();
        GameManager.Instance.State = EnumGameState.WaterWheel;
        scene.Tap("wheel");
        Play.Wait(1f);
        // Stage 2 at a low speed: sizes 5 to 6.
        Assert.True(scene.Spray.isPlaying);
        Assert.Equal((5f, 6f), (scene.Spray.main.startSize.constantMin, scene.Spray.main.startSize.constantMax));

        // Twelve more taps from 20 reach the cap of 100.
        for (int i = 0; i < 12; i++) scene.Tap("wheel");
        Play.Wait(4f);
        // Stage 5 at a high speed: sizes 12 to 20, lifetime up to 12.
        Assert.Equal((12f, 20f), (scene.Spray.main.startSize.constantMin, scene.Spray.main.startSize.constantMax));
        Assert.Equal(12f, scene.Spray.main.startLifetime.constantMax);

        // After two more minutes without taps, the spray has stopped.
        Play.Wait(120f);
        Assert.False(scene.Spray.isPlaying);
    }
}
