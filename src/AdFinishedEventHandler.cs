/// <summary>
/// Callback that receives the AdResult value when an ad finishes.
/// </summary>
public delegate void AdFinishedEventHandler(AdResult result);
