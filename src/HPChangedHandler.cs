/// <summary>
/// Callback carrying the player's new HP value as a float.
/// </summary>
public delegate void HPChangedHandler (float _playerHP);
