using UnityEngine;

/// <summary>
/// The player's energies, loaded at start and saved on each change. The arrays are filled by the crop
/// code for the display: plant slots 1 mushrooms, 2 reeds, 3 trees, 4 cherry blossoms; fish slots by
/// EnumPondType.
/// </summary>
public class EnergyManager : Singleton<EnergyManager>
{
    public bool[] plantEnergyCrop = new bool[5];
    public int[] plantEnergyIncreased = new int[5];
    public int[] fishEnergyIncreased = new int[5];

    private int _plantEnergy;
    private int _fishEnergy;
    private float _waterEnergy;

    public int PlantEnergy
    {
        get => _plantEnergy;
        set
        {
            _plantEnergy = value;
            DataManager.PlantEnergy = value;
        }
    }

    public int FishEnergy
    {
        get => _fishEnergy;
        set
        {
            _fishEnergy = value;
            DataManager.FishEnergy = value;
        }
    }

    public float WaterEnergy
    {
        get => _waterEnergy;
        set
        {
            _waterEnergy = value;
            DataManager.WaterEnergy = value;
        }
    }

    protected override void OnInit()
    {
        _plantEnergy = DataManager.PlantEnergy;
        _fishEnergy = DataManager.FishEnergy;
        _waterEnergy = DataManager.WaterEnergy;
    }
}
