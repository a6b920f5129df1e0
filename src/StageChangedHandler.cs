/// <summary>
/// Callback carrying the new stage number as an int.
/// </summary>
public delegate void StageChangedHandler (int stage);
