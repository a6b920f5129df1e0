/// <summary>
/// Callback for a game state transition, given previous and new EnumGameState.
/// </summary>
public delegate void GameStateChangedEventHandler(EnumGameState oldState, EnumGameState newState);
