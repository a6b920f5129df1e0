/// <summary>
/// The water wheel's values at a level: Config's base plus what the upgrades to that level add.
/// </summary>
public static class GameTool
{
    public static float GetWaterWheelCapacity(int level)
    {
        return Config.WaterWheelCapacity + level * Config.WaterWheelCapacityUpgradeAbilityPerLevel;
    }

    public static float GetWaterWheelWaterEnergyPerSecond(int level)
    {
        return Config.WaterWheelWaterEnergyPerSecond + level * Config.WaterWheelWaterEnergyUpgradeAbilityPerLevel;
    }
}
