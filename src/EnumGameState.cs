/// <summary>
/// Game screens or modes; WaterWheel state is required before water wheel clicks count.
/// </summary>
public enum EnumGameState
{
    Main,
    Garden,
    Pond,
    WaterWheel,
    Temple,
    InsideTemple,
    StartZenPractice,
    Watch
}
