/// <summary>
/// Callback carrying the new temple energy requirement as a float.
/// </summary>
public delegate void TempleEnergyReqChangedHandler (float req);
