using System;

/// <summary>
/// A plant kind's crop settings: one crop each CropSeconds, CropDefaultEnergy at level 1, and each
/// level multiplies it by CropUpEnergyPerStage.
/// </summary>
[Serializable]
public class PlantCropInfo
{
    public float CropSeconds = 60f;
    public int CropDefaultEnergy = 10;
    public float CropUpEnergyPerStage = 1.5f;
}
