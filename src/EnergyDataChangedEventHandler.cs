/// <summary>
/// Parameterless callback for energy data changes; handlers read current values themselves.
/// </summary>
public delegate void EnergyDataChangedEventHandler();
