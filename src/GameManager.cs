/// <summary>
/// Holds the game's state, which starts at Main.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public EnumGameState State { get; set; } = EnumGameState.Main;
}
