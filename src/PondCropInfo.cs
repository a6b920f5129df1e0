using System;

/// <summary>
/// A pond kind's crop settings: one crop each CropSeconds, of CropEnergys[level - 1].
/// </summary>
[Serializable]
public class PondCropInfo
{
    public EnumPondType PondType;
    public float CropSeconds = 60f;
    public int[] CropEnergys = { 10, 25, 50 };
}
