/// <summary>
/// The water wheel's base values and what each upgrade level adds.
/// </summary>
public static class Config
{
    public const float WaterWheelCapacity = 100f;
    public const float WaterWheelWaterEnergyPerSecond = 1f;
    public const float WaterWheelCapacityUpgradeAbilityPerLevel = 50f;
    public const float WaterWheelWaterEnergyUpgradeAbilityPerLevel = 0.5f;
}
