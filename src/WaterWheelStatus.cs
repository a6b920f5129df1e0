using System;

/// <summary>
/// A range of the wheel's power percent, from Min (included) to Max (excluded), and the Percent it gives.
/// </summary>
[Serializable]
public class WaterWheelStatus
{
    public float Min;
    public float Max;
    public float Percent;

    public bool InRange(float percent)
    {
        return percent >= Min && percent < Max;
    }
}
