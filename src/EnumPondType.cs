/// <summary>
/// The five pond types the game distinguishes, from Koi to DragonFly.
/// </summary>
public enum EnumPondType
{
    Koi,
    Turtle,
    Snails,
    Frog,
    DragonFly
}
