/// <summary>
/// Outcome of an ad, passed to AdFinishedEventHandler: Success, Failure or Unknown.
/// </summary>
public enum AdResult
{
    Success,
    Failure,
    Unknown
}
